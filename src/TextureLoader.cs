/*
 * Loads named textures from the TextureManager singleton into this renderer's material when
 * enabled, and unloads them by name on disable. textureSet marks a loaded state. OnEnable loads
 * only while it is false, and ReleaseMemory unloads only while it is true. SetTextureAndReload
 * swaps the names and reloads, unless the same pair is already loaded. An empty name or "-1" means
 * no texture.
 */
using UnityEngine;

public class TextureLoader : MonoBehaviour
{
    public string textureName = string.Empty;
    public string textureMaskName = string.Empty;
    public Shader useShader = null;
    public string propName = "_MainTex";
    public string propMaskName = "_MaskTex";
    public Color useColor = Color.white;

    /// <summary>
    /// Set only when the main texture loads; a failed mask load does not clear it.
    /// </summary>
    private bool textureSet = false;
    private Texture2D loadedTexture = null;
    private Texture2D loadedMaskTexture = null;
    public bool isAutoLoader = false;

    //This mdethod is used to unload the current texture set IF it is different than inTexture, then calls OnEnable to reload the right textures.
    public void SetTextureAndReload( string inTexture, string inMaskTexture = "" )
    {
        // The same pair is already loaded, so there is no unload and reload.
        if ( textureSet && textureName == inTexture && textureMaskName == inMaskTexture )
        {
            return;
        }
        else
        {
            textureName = inTexture;
            textureMaskName = inMaskTexture;
            // Release uses the loaded textures' own names, so reassigning the name fields first
            // does not affect which textures are unloaded.
            ReleaseMemory();
            OnEnable();
        }
    }

    public void OnDisable()
    {
        ReleaseMemory();
    }

    public void ReleaseMemory()
    {
        if ( textureSet )
        {
            textureSet = false;
            if ( MonoSingleton<TextureManager>.instance != null )
            {
                MonoSingleton<TextureManager>.instance.UnloadTextureWithID( loadedTexture.name );

                if ( loadedMaskTexture != null )
                {
                    MonoSingleton<TextureManager>.instance.UnloadTextureWithID( loadedMaskTexture.name );
                }
            }

            loadedTexture = null;
            loadedMaskTexture = null;
        }
    }

    public void OnEnable()
    {
        if ( textureName == string.Empty || textureName == "-1" )
        {
            return;
        }

        if ( !textureSet )
        {
            if ( MonoSingleton<TextureManager>.instance != null )
            {
                loadedTexture = MonoSingleton<TextureManager>.instance.GetTextureWithID( textureName );

                // The mask is optional and follows the same empty-or-"-1" rule as the main
                // texture.
                if ( textureMaskName != string.Empty && textureMaskName != "-1" )
                {
                    loadedMaskTexture = MonoSingleton<TextureManager>.instance.GetTextureWithID( textureMaskName );
                }
            }

            if ( loadedTexture != null )
            {
                if ( useShader != null )
                {
                    // The shader is replaced before the color and textures are set, so the
                    // properties land on the new shader.
                    renderer.material.shader = useShader;
                }
                renderer.material.SetColor( "_Color", useColor );
                renderer.material.SetTexture( propName, loadedTexture );
                textureSet = true;
            }
            else
            {
                Debug.LogError( "Load texture resource failed: " + textureName, gameObject );
            }

            // A mask that was requested but not loaded is only logged; the main texture stays
            // applied.
            if ( textureMaskName != string.Empty && textureMaskName != "-1" && loadedMaskTexture == null )
            {
                Debug.LogError( "Load mask texture resource failed: " + textureMaskName, this.gameObject );
            }
            else if ( loadedMaskTexture != null )
            {
                renderer.material.SetTexture( propMaskName, loadedMaskTexture );
            }
        }
    }
}

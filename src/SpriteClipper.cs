/*
 * Clips a renderer subtree to the on-screen rectangle of this object's collider. UpdateClipping
 * converts the collider's world bounds into HUD-camera screen pixels and stores them in
 * clipBounds. When forced, or when the rectangle has moved, SetClipRecursively then walks this
 * transform and every descendant. For each one it swaps recognised shaders for their clipping
 * variants and writes clipBounds into the material's _ClipRect. A HUDCamera instance and a
 * collider on this object must exist before UpdateClipping runs.
 */
using UnityEngine;

public class SpriteClipper : MonoBehaviour
{
    /// <summary>
    /// After UpdateClipping this holds (minX, minY, maxX, maxY) in screen pixels, not world units.
    /// </summary>
    public Vector4 clipBounds;
    /// <summary>
    /// The previous rectangle, compared against the new one so that an unforced update can skip the
    /// recursive walk.
    /// </summary>
    private Vector4 oldClipBounds;

    /// <summary>
    /// When set, the vertical range is widened to the fixed 0..5000 band, so only left and right
    /// edges clip.
    /// </summary>
    public bool horizontalOnly;

    public void SetClipRecursively( Transform inTrans )
    {
        if ( inTrans.GetComponent<Renderer>() != null && inTrans.GetComponent<Renderer>().material != null )
        {
            string shaderName = inTrans.GetComponent<Renderer>().material.shader.name;

            // The three listed shaders gain a clipping variant by appending " (Clipping)" to their
            // name. Once swapped, the name no longer matches, so repeated calls do not append
            // twice.
            if ( shaderName == "FENSANOR Mobile/Transparent/Diffuse (Alpha)" || shaderName == "FENSANOR Mobile/Transparent/Diffuse (Alpha) (Vertex Tint)" || shaderName == "FENSANOR Mobile/Transparent/Diffuse (Alpha) (Mask Color Tint)" )
            {
                inTrans.GetComponent<Renderer>().material.shader = Shader.Find( inTrans.GetComponent<Renderer>().material.shader.name + " (Clipping)" );
            }
            else if ( shaderName == "ex2D/Alpha Blended" )
            {
                inTrans.GetComponent<Renderer>().material.shader = Shader.Find( "FENSANOR Mobile/Transparent/Diffuse (Alpha) (Vertex Tint) (Clipping)" );
            }
            else if ( shaderName == "GUI/Text Shader" )
            {
                inTrans.GetComponent<Renderer>().material.shader = Shader.Find( "FENSANOR Mobile/Transparent/Unity Font (Alpha) (Font Color) (Clipping)" );
            }

            // Every renderer with a material receives the rectangle, including ones whose shader
            // was not swapped.
            inTrans.GetComponent<Renderer>().material.SetVector( "_ClipRect", clipBounds );
        }

        // Depth-first recursion into each child, so the whole hierarchy under inTrans is
        // processed.
        foreach ( Transform t in inTrans )
        {
            SetClipRecursively( t );
        }
    }

    public void UpdateClipping( bool inForce = true )
    {
        BoxCollider col = ( BoxCollider )GetComponent<Collider>();

        oldClipBounds = clipBounds;
        // The corners are taken from world bounds and then overwritten with screen coordinates
        // below. For example, a world min x of -2 might project to pixel 120.
        clipBounds = new Vector4( GetComponent<Collider>().bounds.min.x, GetComponent<Collider>().bounds.min.y, GetComponent<Collider>().bounds.max.x, GetComponent<Collider>().bounds.max.y );

        // Assigning to Vector2 keeps only the screen x and y, discarding the depth.
        Vector2 minPt = MonoSingletonNoCreate<HUDCamera>.instance.camera.WorldToScreenPoint( new Vector3( clipBounds.x, clipBounds.y, 0f ) );
        Vector2 maxPt = MonoSingletonNoCreate<HUDCamera>.instance.camera.WorldToScreenPoint( new Vector3( clipBounds.z, clipBounds.w, 0f ) );

        clipBounds.x = minPt.x;
        clipBounds.z = maxPt.x;

        if ( horizontalOnly )
        {
            clipBounds.y = 0;
            clipBounds.w = 5000;
        }
        else
        {
            clipBounds.y = minPt.y;
            clipBounds.w = maxPt.y;
        }

        // inForce defaults to true, so a plain call always reapplies the clipping.
        if ( inForce || ( clipBounds != oldClipBounds ) )
        {
            SetClipRecursively( transform );
        }
    }
}

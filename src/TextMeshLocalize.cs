/*
 * Fills this object's TextMesh from LocalizationData using key, on Start and on every later
 * enable, and turns literal "\n" sequences into line breaks. Sizing then follows one of three
 * paths. With dontResize, it delegates once to a linked TextFitToBox. With no forced size and no
 * langSizes, it shrinks the text until its min corner is inside the BoxCollider and syncs
 * linkedTextMeshes to the smaller size. Otherwise, it applies a fixed or per-language size to the
 * label and its linked meshes. Word wrap to maxWidth runs last.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// This script should be attached to labels and sprites that require localization.
/// </summary>

public class TextMeshLocalize : MonoBehaviour
{
    /// <summary>
    /// Localization key for this widget.
    /// </summary>

    [LocalizedStringAttribute]
    public string key;

    private SystemLanguage mLanguage;
    /// <summary>
    /// OnEnable runs before Start on first activation, so this flag keeps the first localization in
    /// Start.
    /// </summary>
    private bool mStarted = false;

    /// <summary>
    /// Meshes kept at the same characterSize as this label.
    /// </summary>
    public TextMesh[] linkedTextMeshes;
    public float forcedCharacterSize;
    public TextMeshForcedLangSize langSizes;
    public bool wrapText;
    public int maxWidth;
    public bool dontDisableBoxCollider;

    private BoxCollider boxCollider;
    public bool dontResize;
    public TextFitToBox fitToBox;

    /// <summary>
    /// Localize the widget on enable, but only if it has been started already.
    /// </summary>

    void OnEnable()
    {
        if ( mStarted && LocalizationData.instance != null )
        {
            Localize();
        }
    }

    void Awake()
    {
        boxCollider = GetComponent<BoxCollider>();
    }

    /// <summary>
    /// Localize the widget on start.
    /// </summary>

    void Start()
    {
        mStarted = true;

        if ( LocalizationData.instance != null )
        {
            Localize();
        }
    }

    /// <summary>
    /// Force-localize the widget.
    /// </summary>
    public void Localize()
    {
        if ( String.IsNullOrEmpty( key ) )
        {
            return;
        }

        TextMesh lbl = GetComponent<TextMesh>();

        if ( !lbl )
        {
            return;
        }

        lbl.text = LocalizationData.GetString( key );

        // A "-1" result logs the object and parent names so the failing key can be located in the
        // scene.
        if ( lbl.text == "-1" )
        {
            Debug.Log( "Game Object: " + gameObject.name );
            if ( gameObject.transform.parent != null )
            {
                Debug.Log( "Parent: " + gameObject.transform.parent.gameObject.name );
            }
        }

        // Localized strings may carry a backslash-n pair, which is converted here into a real
        // newline.
        lbl.text = lbl.text.Replace( "\\n", "\n" );
        mLanguage = LocalizationData.instance.currentLanguage;

        if ( dontResize )
        {
            // Delegates only once, because alreadyChecked then also makes later
            // TextFitToBox.Localize calls return early.
            if ( fitToBox != null && !fitToBox.alreadyChecked )
            {
                fitToBox.ResetCharacterSize();
                fitToBox.Localize();
                fitToBox.alreadyChecked = true;
            }
            return;
        }

        //If there's no forced character size then check the all fits inside collider
        if ( forcedCharacterSize == 0 && langSizes == null )
        {
            this.checkCharacterSize( lbl );
        }
        else
        {
            // The fixed size is applied first; with langSizes present this can be 0.
            lbl.characterSize = forcedCharacterSize;

            // A per-language entry replaces the fixed size only when the array has at least
            // GetMaxLang() entries.
            if ( langSizes != null && langSizes.forcedLangSizes.Length >= LocalizationData.instance.GetMaxLang() )
            {
                lbl.characterSize = langSizes.forcedLangSizes[LocalizationData.instance.GetLangIndex()];
            }

            foreach ( var textMesh in linkedTextMeshes )
            {
                textMesh.characterSize = lbl.characterSize;
            }
        }

        if ( wrapText )
        {
            // Wrapping comes after sizing because the wrapped width depends on the final
            // characterSize.
            lbl.text = WordWrap.WrapText( lbl.text, lbl, maxWidth, false );
        }
    }

    //This function checks to see if the characters of the text fall inside the box. If they don't it decrements the character size and tries again.
    private void checkCharacterSize( TextMesh lbl )
    {
        if ( boxCollider != null )
        {
            if ( boxCollider.enabled )
            {
                bool checkAgain = true;

                while ( checkAgain )
                {
                    checkAgain = false;

                    Vector3 minCorner = lbl.GetComponent<Renderer>().bounds.min;

                    if ( minCorner != Vector3.zero )
                    {
                        bool contains = boxCollider.bounds.Contains( minCorner );

                        // Example: at size 4 with the corner outside, the size goes 3, 2, 1 and
                        // stops at 1.
                        if ( !contains && lbl.characterSize > 1 )
                        {
                            lbl.characterSize--;
                            checkAgain = true;

                            if ( lbl.characterSize <= 1 )
                            {
                                checkAgain = false;
                            }
                        }
                    }
                }

                // Example: if the label ends at 3, a linked mesh at 4 drops to 3; a linked mesh at
                // 2 pulls the label down to 2 instead.
                foreach ( var textMesh in linkedTextMeshes )
                {
                    if ( textMesh.characterSize < lbl.characterSize )
                    {
                        lbl.characterSize = textMesh.characterSize;
                    }
                    else if ( lbl.characterSize < textMesh.characterSize )
                    {
                        textMesh.characterSize = lbl.characterSize;
                    }
                }


                // Turning the collider off makes later calls skip fitting, since the check
                // requires an enabled collider.
                if ( !dontDisableBoxCollider )
                {
                    boxCollider.enabled = false;
                }
            }
        }
    }
}

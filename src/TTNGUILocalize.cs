using UnityEngine;

/// <summary>
/// This script should be attached to labels and sprites that require localization.
/// </summary>

[AddComponentMenu( "NGUI/UI/Tunnel Town Localize" )]
[RequireComponent( typeof( UIWidget ) )]
public class TTNGUILocalize : MonoBehaviour
{
    /// <summary>
    /// Localization key for this widget.
    /// </summary>

    public string key;

    private SystemLanguage mLanguage;
    private bool mStarted = false;

    /// <summary>
    /// Localize the widget on enable, but only if it has been started already.
    /// </summary>

    void OnEnable()
    {
        // Start does the first pass; this covers later re-enables so a language change shows up.
        if ( mStarted && LocalizationData.instance != null )
        {
            Localize();
        }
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
        LocalizationData loc = LocalizationData.instance;
        UIWidget wd = GetComponent<UIWidget>();
        UILabel lbl = wd as UILabel;
        UISprite sp = wd as UISprite;

        // If we still don't have a key, leave the value as blank
        string val = string.IsNullOrEmpty( key ) ? string.Empty : loc.Get( key );

        if ( lbl != null )
        {
            UIInput inp = NGUITools.FindInParents<UIInput>( lbl.gameObject );

            if ( inp != null && inp.label == lbl )
            {
                // An input's own label shows its default text, so writing lbl.text would be
                // overwritten by the input.
                inp.defaultText = val;
            }
            else
            {
                lbl.text = val;
            }
        }
        else if ( sp != null )
        {
            sp.spriteName = val;
            // The localized value is used as a sprite name, so the sprite resizes to that atlas
            // entry.
            sp.MakePixelPerfect();
        }
        mLanguage = loc.currentLanguage;
    }
}

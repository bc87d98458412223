using System;
using System.Text;
using UnityEngine;

public class TextMeshLocalizeAdvanced : MonoBehaviour
{
    /// <summary>
    /// Localization key for this widget.
    /// </summary>
    [LocalizedStringAttribute]
    public string key;

    /// <summary>
    /// Text to use to format the String.Format, value should specify at what position to render the localized value.
    /// </summary>
    public string format = "{0}";

    /// <summary>
    /// Optional unlocalized paramters
    /// </summary>
    public string[] formatParameters;

    /// <summary>
    /// Optional localized paramters
    /// </summary>
    public string[] localizedParameters;

    private SystemLanguage mLanguage;
    private bool mStarted = false;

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

        if ( lbl )
        {
            // Localized parameters go through LocalizationData.Format only when present. The
            // result is slot {0} of format and formatParameters fill {1} onward; e.g. format "{0}
            // x{1}" with parameter "3".
            string localized =
                localizedParameters.Length == 0 ?
                LocalizationData.GetString( key ) : LocalizationData.Format( key, localizedParameters );

            object[] formatted = new object[ formatParameters.Length + 1 ];

            formatted[0] = localized;

            for ( int i = 0; i < formatParameters.Length; ++i )
            {
                formatted[ i + 1 ] = formatParameters[i];
            }

            lbl.text = String.Format( format, formatted );
        }

        // Empty arrays are required; a null array throws here.
        mLanguage = LocalizationData.instance.currentLanguage;
    }
}

/*
 * First scene controller. On Start it sets both loading labels to the string for the system
 * language and initializes the scene, which marks itself InitFinished at once. Unless the device
 * is below minimum spec, it then either schedules the intro one second later, when the
 * HasSeenIntro key is absent, or loads the Control scene directly.
 */
using UnityEngine;

public class InitIntroSceneControl : BaseSceneControl
{
    public TextMesh[] loadings;
    public string[] loadingText;

    /// <summary>
    /// The enum values are used as indexes into loadingText, so the array order must match: English
    /// 0, French 1, German 2, Spanish 3, Portuguese 4.
    /// </summary>
    private enum loadingStrings
    {
        ENGLISH,
        FRENCH,
        GERMAN,
        SPANISH,
        PORTUGUESE
    }

    void SetLoadingText()
    {
        string text;

        SystemLanguage curLanguage = Application.systemLanguage;
        
        // English is written first as the fallback, so any language without a case below keeps it.
        // This needs at least two labels and five strings.
        loadings[0].text = loadings[1].text = text = loadingText[(int)loadingStrings.ENGLISH];
        Debug.Log("Language: " + Application.systemLanguage);
        switch (curLanguage)
        {
            case SystemLanguage.French:
                {
                    loadings[0].text = loadings[1].text = text = loadingText[(int)loadingStrings.FRENCH];
                    break;
                }
            case SystemLanguage.German:
                {
                    loadings[0].text = loadings[1].text = text = loadingText[(int)loadingStrings.GERMAN];
                    break;
                }
            case SystemLanguage.Portuguese:
                {
                    loadings[0].text = loadings[1].text = text = loadingText[(int)loadingStrings.PORTUGUESE];
                    break;
                }
            case SystemLanguage.Spanish:
                {
                    loadings[0].text = loadings[1].text = text = loadingText[(int)loadingStrings.SPANISH];
                    break;
                }
            default:
                break;
        }

    }

    protected override void Start()
    {
        base.Start();

        SetLoadingText();
        InitScene();
	}

    public override void InitScene()
    {
        base.InitScene();

        SceneControl.SetSceneState(_scene, TTSceneState.InitFinished);

        // Below minimum spec neither the intro nor Control is loaded from here.
        if (!PlatformManager.isBelowMinSpec)
        {
            if (!PlayerPrefs.HasKey("HasSeenIntro"))
            {
                // Invoke looks the method up by name, so renaming loadIntro silently stops the
                // intro from loading.
                Invoke("loadIntro", 1.0f);
            }
            else
            {
                SceneControl.LoadScene(TTScene.Control);
            }
        }
    }

    public void loadIntro()
    {
        SceneControl.LoadScene(TTScene.Intro);
    }

}

/*
 * Static registry and loader for scenes. It keeps each scene's state, which moves through
 * SceneLoaded, InitStarted and InitFinished; the controller registered for each scene; and the
 * current non-additive scene. LoadScene deinitializes the current non-additive scene's controller,
 * marks the target SceneLoaded, then loads it additively (Core and Control), as a single scene, or
 * asynchronously through SceneLoadingControl. State queries compare enum order, so a check passes
 * once a scene has reached or passed that level. It also holds session-wide flags for buddy
 * visits, user switching and server reloads.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneControl : MonoSingletonNoCreate<SceneControl> 
{
    /// <summary>
    /// Only non-additive and async loads update this, so after an additive load it still names the
    /// last full scene, whose DeInitScene runs on the next load.
    /// </summary>
    private static TTScene _currNonAdditiveScene = TTScene.Invalid;
    public static TTScene launchScene = TTScene.Invalid;
    public static bool onConflictScreen = false;
	public static bool gameFullyLoaded = false;
    private static bool _isOnIOSDevice = false;
    private static int _sessionId = 0;
    private static bool _isFirstLaunchOfTT = false;
	public static bool isGoingToMainMenuToSwitchUsers = false;
	public static bool isVisitingBuddy = false;
    public static bool reloadingToLoadStateFromServer = false;

    private static Dictionary<TTScene, TTSceneState> _sceneStates = new Dictionary<TTScene, TTSceneState>();
    private static Dictionary<TTScene, BaseSceneControl> _sceneControls = new Dictionary<TTScene, BaseSceneControl>();

    public static bool isOniOSDevice
    {
        get { return _isOnIOSDevice; }
    }

    public static int sessionId
    {
        get { return _sessionId; }
    }

    public static bool isFirstLaunchOfTT
    {
        get { return _isFirstLaunchOfTT; }
    }
    
    public static bool hadConflictAndChoseServerState = false;

    private void Start()
    {
    }

    public static void VisitBuddy( BVModels.SocialAccount buddy ) {
        MonoSingletonNoCreate<SplashScreen>.instance.Show(false);
		MonoSingleton<DataStateControl>.instance.flushLatestSaveStates( true, false, false, false );
        UserControl.socialAccountOfPlayerBeingVisited = buddy;
        UserControl.bvIdOfUserWhoIsVisitingBuddy = UserControl.bvIdOfCurrentPlayer;
        SceneControl.LoadScene(TTScene.MainMenu, false, false);
        // Main's DeInitScene runs inside LoadScene above, before this flag is set, so its flush
        // check still sees the previous value; save states were already flushed at the top of this
        // method.
        isVisitingBuddy = true;
    }
	
	public static void GoHome() {
        MonoSingletonNoCreate<SplashScreen>.instance.Show(false);
        // The visited account is replaced with an empty one rather than set to null.
        UserControl.socialAccountOfPlayerBeingVisited = new BVModels.SocialAccount();
        SceneControl.LoadScene(TTScene.MainMenu, false, false);
        isVisitingBuddy = false;
	}
	
    public static void SetSceneState(TTScene scene, TTSceneState state)
    {
        // Adds or overwrites, so a later call can move a scene back to a lower state.
        if (!_sceneStates.ContainsKey(scene))
        {
            _sceneStates.Add(scene, state);
        }
        else
        {
            _sceneStates[scene] = state;
        }
    }

    public static void LoadScene(TTScene scene, bool forceNotAdditive = false, bool async = false)
    {
        // The current scene is deinitialized even when the new scene is additive or is the same
        // scene.
        if (_currNonAdditiveScene != TTScene.Invalid)
        {
            // if we are currently in a non additive scene we need to cleanup
            var curSceneControl = GetSceneControl(_currNonAdditiveScene);
            if (curSceneControl != null)
            {
                curSceneControl.DeInitScene();
            }
        }

        string loadSceneName = GetSceneName(scene);
        // For example, LoadScene(Control) loads additively, while LoadScene(Control, true)
        // replaces the current scene.
        bool loadSceneAdditive = !forceNotAdditive && IsSceneAdditive(scene);
        // The state is set before loading begins, so HasSceneLoaded is already true during the
        // load.
        SetSceneState(scene, TTSceneState.SceneLoaded);

        if (async)
        {
            MonoSingletonNoCreate<SceneLoadingControl>.instance.LoadSceneAsync(loadSceneName);
            // The async path always records the scene as current, because this load replaces the
            // open scene.
            _currNonAdditiveScene = scene;
        }
        else
        {
            if (loadSceneAdditive)
            {
                Handheld.ClearShaderCache();
                Application.LoadLevelAdditive(loadSceneName);
            }
            else
            {
                Handheld.ClearShaderCache();
                Application.LoadLevel(loadSceneName);

                _currNonAdditiveScene = scene;
            }
        }
    }

    public static bool HasSceneLoaded(TTScene scene)
    {
        return IsSceneStateMetOrExceeded(scene, TTSceneState.SceneLoaded);
    }

    public static bool HasSceneInitStarted(TTScene scene)
    {
        return IsSceneStateMetOrExceeded(scene, TTSceneState.InitStarted);
    }

    public static bool HasSceneInitFinished(TTScene scene)
    {
        return IsSceneStateMetOrExceeded(scene, TTSceneState.InitFinished);
    }

    private static bool IsSceneStateMetOrExceeded(TTScene scene, TTSceneState state)
    {
        // Relies on the declared order of TTSceneState; a scene with no recorded state fails every
        // check.
        return _sceneStates.ContainsKey(scene) && _sceneStates[scene] >= state;
    }

    public static void LinkSceneControl(TTScene scene, BaseSceneControl sceneControl)
    {
        // A later controller for the same scene replaces the earlier one.
        if (!_sceneControls.ContainsKey(scene))
        {
            _sceneControls.Add(scene, sceneControl);
        }
        else
        {
            _sceneControls[scene] = sceneControl;
        }
    }

    public static BaseSceneControl GetSceneControl(TTScene scene)
    {
        if (_sceneControls.ContainsKey(scene))
        {
            return _sceneControls[scene];
        }
        return null;
    }

    public static bool IsSceneAdditive(TTScene scene)
    {
        // note: if the scene is Core or Control it is an additive scene
        if (scene == TTScene.Core || scene == TTScene.Control)
        {
            return true;
        }
        return false;
    }

    public static void SetSceneAsDestroyed(TTScene scene)
    {
        switch (scene)
        {
            // Only MainMenu and Main go back to None, so they load and initialize again when
            // revisited; other scenes keep their last state.
            case TTScene.MainMenu:
            case TTScene.Main:
                SetSceneState(scene, TTSceneState.None);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Provides the scene name that corresponds with the one in the build settings index
    /// </summary>
    public static string GetSceneName(TTScene scene)
    {
        switch (scene)
        {
            case TTScene.InitIntro:
                return "0_InitIntro";
            case TTScene.Intro:
                return "1_Intro";
            case TTScene.Control:
                return "2_Control";
            case TTScene.Core:
                return "3_Core";
            case TTScene.MainMenu:
                return "4_MainMenu";
            case TTScene.Main:
                return "5_Main";
            default:
                break;
        }
        // Scenes without a case get a name that does not match any listed scene.
        return "Invalid_Scene";
    }

    public static TTScene GetTTScene(System.Type type)
    {
        // Matching is by exact type, so a subclass of these controllers, or any other type, stays
        // Invalid.
        TTScene scene = TTScene.Invalid;
        if (type == typeof(InitIntroSceneControl)) scene = TTScene.InitIntro;
        if (type == typeof(IntroSceneControl)) scene = TTScene.Intro;
        if (type == typeof(ControlSceneControl)) scene = TTScene.Control;
        if (type == typeof(CoreSceneControl)) scene = TTScene.Core;
        if (type == typeof(MainMenuSceneControl)) scene = TTScene.MainMenu;
        if (type == typeof(MainSceneControl)) scene = TTScene.Main;

        return scene;
    }
    
    public static void GenerateSessionId()
    {
        // Unity's integer Range excludes its maximum, so the id falls in 0 to int.MaxValue minus
        // one.
        _sessionId = Random.Range(0, int.MaxValue);
    }
}

/*
 * Main gameplay scene. Init hands off to InitControl and marks the scene InitFinished only when
 * its callback fires. DeInitScene, called by SceneControl.LoadScene when this is the current
 * non-additive scene, flushes save states unless a buddy visit or server reload is under way, then
 * clears user data and resets or deinits the shared systems.
 */
using UnityEngine;

public class MainSceneControl : BaseSceneControl
{
    protected override void Start()
    {
        base.Start();

        InitScene();
    }

    public override void InitScene()
    {
        base.InitScene();

        MonoSingleton<InitControl>.instance.Initialize(OnMainLoaded);
    }

    public override void DeInitScene()
    {
        base.DeInitScene();

		// Save states are flushed only when the player is neither visiting a buddy nor reloading
		// to take the server state.
		if( SceneControl.isVisitingBuddy == false && SceneControl.reloadingToLoadStateFromServer == false ) {
            MonoSingleton<DataStateControl>.instance.flushLatestSaveStates(true, true, false, false);
		}

        UserControl.ClearAllUserData();
        SceneControl.gameFullyLoaded = false;
        MonoSingletonNoCreate<NetworkControl>.instance.Reset();
        MonoSingletonNoCreate<GiftingControl>.instance.Reset();
        MonoSingletonNoCreate<ServerMessagesControl>.instance.Reset();
        MonoSingletonNoCreate<AudioManager>.instance.DeInit();
        MonoSingleton<SequentialPopupManager>.instance.DeInit();
        HUDManager.instance.DeInit();
        MonoSingletonNoCreate<IntervalControl>.instance.DeInit();
    }

    private void OnMainLoaded()
    {
        SceneControl.SetSceneState(_scene, TTSceneState.InitFinished);
    }
}

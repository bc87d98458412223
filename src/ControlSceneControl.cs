using UnityEngine;

/// <summary>
/// The control scene: inits the session's singletons (conf, platform, data, network, social,
/// analytics), which stay for the whole session, then loads the core scene.
/// </summary>
public class ControlSceneControl : BaseSceneControl
{
	protected override void Start()
	{
		base.Start();

		InitScene();
	}

	public override void InitScene()
	{
		base.InitScene();

		KeepForSession(this, monoSingletonInitList);
		SceneControl.GenerateSessionId();

		MonoSingleton<AssetBundleControl>.instance.init(OnChartsReady, OnChartsFailed, !InternetConnectionControl.canAttemptServerCall());
	}

	private void OnChartsFailed()
	{
		Debug.LogWarning("ControlSceneControl: charts could not be updated, using the shipped ones");
		OnChartsReady();
	}

	private void OnChartsReady()
	{
		SceneControl.SetSceneState(_scene, TTSceneState.InitFinished);
		SceneControl.LoadScene(TTScene.Core);
	}

	/// <summary>
	/// The scene's objects are not destroyed when a later scene replaces the loaded ones.
	/// </summary>
	public static void KeepForSession(BaseSceneControl sceneControl, System.Collections.Generic.List<MonoSingletonNoCreateMB> singletons)
	{
		DontDestroyOnLoad(sceneControl.transform.root.gameObject);
		foreach (MonoSingletonNoCreateMB singleton in singletons)
		{
			if (singleton != null)
			{
				DontDestroyOnLoad(singleton.transform.root.gameObject);
			}
		}
	}
}

using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The core scene: HUD, cameras, input and the game's charts. Waits for the control scene, inits
/// its singletons, loads the charts behind the splash screen, then goes to the main menu.
/// </summary>
public class CoreSceneControl : BaseSceneControl
{
	protected override void Start()
	{
		base.Start();

		_dependencies = new TTScene[] { TTScene.Control };
		StartCoroutine(LoadDependencies());
	}

	protected override void OnDependenciesLoaded()
	{
		InitScene();
	}

	public override void InitScene()
	{
		base.InitScene();

		ControlSceneControl.KeepForSession(this, monoSingletonInitList);
		if (MonoSingletonNoCreate<SplashScreen>.instance != null)
		{
			MonoSingletonNoCreate<SplashScreen>.instance.Show(true);
		}
		StartCoroutine(LoadCharts());
	}

	private IEnumerator LoadCharts()
	{
		yield return WaitFor(callBack => MonoSingleton<ItemData>.instance.init(callBack));
		if (BreedData.instance != null)
		{
			yield return WaitFor(callBack => BreedData.instance.init(callBack));
		}
		yield return WaitFor(callBack => MonoSingleton<BugData>.instance.init(callBack));
		if (WorldData.instance != null)
		{
			yield return WaitFor(callBack => WorldData.instance.init(callBack));
		}
		yield return WaitFor(callBack => MonoSingleton<QuestData>.instance.init(callBack));
		PlayerData.instance.LoadCharts();
		yield return WaitFor(callBack => MonoSingleton<UnibillControl>.instance.Initialize(callBack));

		SceneControl.SetSceneState(_scene, TTSceneState.InitFinished);
		SceneControl.LoadScene(TTScene.MainMenu);
	}

	private IEnumerator WaitFor(Action<Action> step)
	{
		bool done = false;
		step(() => done = true);
		while (!done)
		{
			yield return null;
		}
	}
}

// The scene builders: each creates a scene's real objects as the Unity scene holds them, under the
// name SceneControl.GetSceneName gives. 0_InitIntro and 1_Intro are here; 2_Control .. 5_Main are
// built by their own files (partial class Scenes, each implementing its Register...Scene method,
// which registers the builder and its prefabs) and are empty scenes until then.
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		EngineHost.RegisterScene(SceneControl.GetSceneName(TTScene.InitIntro), InitIntro);
		EngineHost.RegisterScene(SceneControl.GetSceneName(TTScene.Intro), Intro);
		foreach (TTScene later in new[] { TTScene.Control, TTScene.Core, TTScene.MainMenu, TTScene.Main })
		{
			string name = SceneControl.GetSceneName(later);
			EngineHost.RegisterScene(name, () => Debug.Log("[Host] " + name + " has no scene builder yet: empty scene"));
		}
		RegisterControlScene();
		RegisterCoreScene();
		RegisterMainMenuScene();
		RegisterMainScene();
	}

	// The builders of 2_Control .. 5_Main, each replacing its empty scene above.
	static partial void RegisterControlScene();
	static partial void RegisterCoreScene();
	static partial void RegisterMainMenuScene();
	static partial void RegisterMainScene();

	/// <summary>0_InitIntro: the loading screen, whose controller picks the intro or the control scene.</summary>
	public static void InitIntro()
	{
		MainCamera();
		GameObject root = new GameObject("InitIntroSceneControl");
		InitIntroSceneControl control = root.AddComponent<InitIntroSceneControl>();
		control.loadings = Placeholders.Children<TextMesh>(root, "Loading", 2);
		// English, French, German, Spanish, Portuguese: the order the controller indexes them in
		// (LocalizationChart's "Loading" row).
		control.loadingText = new[] { "Loading", "Chargement", "Laden", "Cargando", "Carregando" };
		Placeholders.Fill(control);
	}

	/// <summary>1_Intro: the intro sequence, skipped by a tap.</summary>
	public static void Intro()
	{
		MainCamera();
		GameObject root = new GameObject("IntroSceneControl");
		IntroSceneControl control = root.AddComponent<IntroSceneControl>();
		Placeholders.Fill(control);
	}

	public static Camera MainCamera()
	{
		GameObject go = new GameObject("Main Camera");
		go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}
}

// 2_Control: ControlSceneControl and the session's singletons in its monoSingletonInitList, each on
// its own root object (kept for the session by the controller). Loaded non-additively from the intro.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterControlScene()
	{
		EngineHost.RegisterScene(SceneControl.GetSceneName(TTScene.Control), Control);
	}

	/// <summary>A root object named after T holding a T, its null references filled with blanks.</summary>
	public static T Singleton<T>() where T : Component
	{
		return Placeholders.Fill(new GameObject(typeof(T).Name).AddComponent<T>());
	}

	public static void Control()
	{
		GameObject root = new GameObject("ControlSceneControl");
		ControlSceneControl control = root.AddComponent<ControlSceneControl>();

		ConfControl conf = new GameObject("ConfControl").AddComponent<ConfControl>();
		conf.confFile = Resources.Load("conf") as TextAsset;

		AudioManager audio = Singleton<AudioManager>();
		AudioController audioController = Placeholders.Blank<AudioController>(audio.gameObject, "AudioController");
		audioController.AudioCategories = new[]
		{
			AudioCategory(audio.musicCategory, audio.worldMusic, audio.shopMusic),
			AudioCategory(audio.sfxCategory, "Bunny Birth", "Bunny Poked", "Button Slide 2", "Buy", "Gem 1", "Gem Counter", "Gem Dig", "Gem Splash",
				"Items Unlock", "Items Unlock2", "Plants Picked", "Plants Ready", "Portal", "Rollover2", "Rollover4", "Star Counter", "Star Counter2", "Star Used", "Typing",
				"ajj_cameraFlash", "bv_bug_chirp", "bv_bug_squish", "bv_buyButton", "bv_dig", "bv_eat", "bv_furniFallLarge", "bv_furniFallMed", "bv_furniFallSmall",
				"bv_plantSignEnter", "bv_seedsPour", "bv_seedsSelect", "bv_seedsShake", "bv_select", "bv_tabSelect"),
		};

		// The charts it serves: every chart shipped in Resources/Charts, downloaded from the server when
		// its CSVCharts version differs from the saved one, else read from the saved copies.
		AssetBundleControl assetBundles = new GameObject("AssetBundleControl").AddComponent<AssetBundleControl>();
		assetBundles.audioController = audioController;
		assetBundles.csvFiles = System.Array.ConvertAll(System.IO.Directory.GetFiles(System.IO.Path.Combine(EngineHost.resourcesPath, "Charts"), "*.csv"),
			f => System.IO.Path.GetFileNameWithoutExtension(f));
		System.Array.Sort(assetBundles.csvFiles);
		AssetBundles(assetBundles);

		// The splash screen with its progress bar, shown while scenes load and the asset bundles download.
		SplashScreen splash = new GameObject("SplashScreen").AddComponent<SplashScreen>();
		splash.gameObject.layer = LayerMask.NameToLayer("HUDSplash");
		splash.splashRoot = Placeholders.Blank<GameObject>(splash.gameObject, "splashRoot");
		SplashProgressBarControl progress = Placeholders.Blank<SplashProgressBarControl>(splash.splashRoot, "SplashProgressBarControl");
		progress.progressBar = Placeholders.Blank<ProgressBar>(progress.gameObject, "progressBar");
		Placeholders.Fill(progress.progressBar);

		control.monoSingletonInitList = new List<MonoSingletonNoCreateMB>
		{
			conf,
			splash,
			assetBundles,
			Singleton<PlatformManager>(),
			Singleton<DebugManager>(),
			Singleton<SaveLoadManager>(),
			Singleton<SceneLoadingControl>(),
			Singleton<DataStateControl>(),
			Singleton<NetworkControl>(),
			Singleton<IntervalControl>(),
			audio,
			Singleton<BatchManagerControl>(),
			Singleton<FacebookControl>(),
			Singleton<GameCenterControl>(),
			Singleton<BuddyControl>(),
			Singleton<GiftingControl>(),
			Singleton<ServerMessagesControl>(),
		};
		Placeholders.Fill(control);
		AndroidDevices();
	}

	static AudioCategory AudioCategory(string name, params string[] items)
	{
		AudioCategory category = new AudioCategory { Name = name };
		category.AudioItems = System.Array.ConvertAll(items, n => new AudioItem { Name = n, Loop = name == "Music" });
		return category;
	}
}

// The start's logic, callable by Program and by the tests: sets the engine stand-in up, registers
// the scene builders, boots 0_InitIntro and runs the README's commands (frames, wait, tap, hold,
// drag, type, key, show, quit).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

public class Game
{
	public const int ScreenWidth = 1536;
	public const int ScreenHeight = 2048;

	/// <summary>The layer table (index = layer number) that LayerMask.NameToLayer reads.</summary>
	public static readonly string[] Layers =
	{
		"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
		"HUD", "HUDSplash", "HUDHideInViewport", "DenVisit", "", "TouchDisabled", "Touchable"
	};

	public readonly string playerDataPath;
	readonly Dictionary<TTScene, string> _sceneStates = new Dictionary<TTScene, string>();

	public Game(string playerDataPath = null, string language = null, string resourcesPath = null)
	{
		this.playerDataPath = string.IsNullOrEmpty(playerDataPath)
			? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".tt-player-data")
			: playerDataPath;
		SystemLanguage lang = SystemLanguage.English;
		if (!string.IsNullOrEmpty(language)) lang = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), language, true);
		EngineHost.Reset();
		EngineHost.Setup(resourcesPath ?? FindResources(), this.playerDataPath, ScreenWidth, ScreenHeight, lang);
		EngineHost.SetLayers(Layers);
		Scenes.Register();
	}

	/// <summary>The repository's Resources folder, found upwards from the program, the working folder and this source file.</summary>
	public static string FindResources([System.Runtime.CompilerServices.CallerFilePath] string sourceFile = "")
	{
		foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory(), Path.GetDirectoryName(sourceFile) })
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				if (Directory.Exists(Path.Combine(d.FullName, "Resources", "Charts"))) return Path.Combine(d.FullName, "Resources");
		return Path.Combine(Directory.GetCurrentDirectory(), "Resources");
	}

	public void Boot()
	{
		Debug.Log("[Host] Resources " + EngineHost.resourcesPath + (Directory.Exists(EngineHost.resourcesPath) ? "" : " (missing)") + ", player data " + playerDataPath
			+ ", language " + Application.systemLanguage + ", screen " + Screen.width + "x" + Screen.height);
		EngineHost.LoadSceneNow(SceneControl.GetSceneName(TTScene.InitIntro));
		WatchScenes();
	}

	public void Frames(int n)
	{
		for (int i = 0; i < n && !EngineHost.quitRequested; i++)
		{
			EngineHost.Frame();
			WatchScenes();
		}
	}

	public void Wait(float seconds) { Frames(Mathf.CeilToInt(seconds / EngineHost.FrameTime - 1e-4f)); }

	/// <summary>Logs each scene's state as SceneControl records it, when it changes.</summary>
	void WatchScenes()
	{
		foreach (TTScene scene in Enum.GetValues(typeof(TTScene)))
		{
			if (scene == TTScene.Invalid) continue;
			string state = SceneControl.HasSceneInitFinished(scene) ? "InitFinished"
				: SceneControl.HasSceneInitStarted(scene) ? "InitStarted"
				: SceneControl.HasSceneLoaded(scene) ? "SceneLoaded" : "None";
			string old;
			if (!_sceneStates.TryGetValue(scene, out old)) old = "None";
			if (old == state) continue;
			_sceneStates[scene] = state;
			Debug.Log("[Host] " + SceneControl.GetSceneName(scene) + " " + state + " at frame " + Time.frameCount + ", time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + "s");
		}
	}

	public void Run(IEnumerable<string> commands)
	{
		foreach (string c in commands) if (!Command(c)) break;
	}

	/// <summary>Runs one command line; false once the game should stop.</summary>
	public bool Command(string line)
	{
		string[] p = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0) return true;
		CultureInfo ci = CultureInfo.InvariantCulture;
		try
		{
			switch (p[0])
			{
				case "frames": Frames(int.Parse(p[1], ci)); break;
				case "wait": Wait(float.Parse(p[1], ci)); break;
				case "tap": Hold(line.Trim().Substring(4).Trim(), 0f); break; // a name may hold spaces ("Carrot Patch")
				case "hold" when p.Length >= 4: HoldOnto(p[1], float.Parse(p[2], ci), string.Join(" ", p, 3, p.Length - 3)); break;
				case "hold": Hold(p[1], float.Parse(p[2], ci)); break;
				case "drag" when p.Length == 3 || !float.TryParse(p[2], NumberStyles.Float, ci, out _): DragOnto(p[1], string.Join(" ", p, 2, p.Length - 2)); break; // a target may hold spaces
				case "drag": Drag(p[1], float.Parse(p[2], ci), float.Parse(p[3], ci)); break;
				case "type": EngineHost.TypeText(line.Trim().Substring(4).Trim()); Frames(1); break;
				case "key": EngineHost.Key((KeyCode)Enum.Parse(typeof(KeyCode), p[1], true)); Frames(1); break;
				case "show": Console.Out.Write(Show()); break;
				case "get": Console.Out.WriteLine("[Host] " + line.Trim() + ": " + Inspect.Get(p[1], p[2], p[3..])); break;
				case "chart": TestChart(p[1], p[2], p[3]); break;
				case "quit": return false;
				default: Console.Out.WriteLine("[Host] unknown command: " + line); break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is TargetException)
		{
			Console.Out.WriteLine("[Host] bad command: " + line + " (" + e.Message + ")");
		}
		return !EngineHost.quitRequested;
	}

	/// <summary>As the editor runs the chart check tool: ChartTest on an object with its folders and chart, started, then TestChart.</summary>
	public void TestChart(string oldDir, string newDir, string chart)
	{
		ChartTest tool = new GameObject("ChartTest").AddComponent<ChartTest>();
		tool.oldChartDir = oldDir;
		tool.newChartDir = newDir;
		tool.chart = (ChartTest.chartNames)Enum.Parse(typeof(ChartTest.chartNames), chart, true);
		Frames(1);
		tool.TestChart();
	}

	// ------------------------------------------------------------ touches

	/// <summary>The active object with that name, or whose path ends with the a/b/c path given.</summary>
	public static GameObject FindActive(string nameOrPath)
	{
		string[] parts = nameOrPath.Split('/');
		foreach (GameObject g in EngineHost.LiveObjects())
		{
			string last = parts[parts.Length - 1]; // "*_Carrot": a name ending so (an item button's, after its guid)
			if (!g.activeInHierarchy || (last.StartsWith("*") ? !g.name.EndsWith(last.Substring(1)) : g.name != last)) continue;
			Transform t = g.transform;
			bool match = true;
			for (int i = parts.Length - 2; i >= 0 && match; i--)
			{
				t = t.parent;
				match = t != null && t.name == parts[i];
			}
			if (match) return g;
		}
		return null;
	}

	/// <summary>Where the object shows on screen: through the deepest camera that draws its layer.</summary>
	public static Vector2 ScreenPoint(GameObject g)
	{
		Vector3 world = g.transform.position;
		Collider col = g.GetComponent<Collider>();
		if (col != null) world = col.bounds.center;
		Camera best = null;
		foreach (Camera c in Camera.allCameras)
			if ((c.cullingMask & (1 << g.layer)) != 0 && (best == null || c.depth > best.depth)) best = c;
		if (best == null) return new Vector2(ScreenWidth / 2f, ScreenHeight / 2f);
		Vector3 s = best.WorldToScreenPoint(world);
		return new Vector2(s.x, s.y);
	}

	Vector2? Target(string name)
	{
		GameObject g = FindActive(name);
		if (g == null) { Console.Out.WriteLine("[Host] no active object " + name); return null; }
		return ScreenPoint(g);
	}

	public void Hold(string name, float seconds)
	{
		Vector2? at = Target(name);
		if (at == null) return;
		EngineHost.Touch(at.Value, TouchPhase.Began);
		Frames(1);
		if (seconds > 0f) Wait(seconds);
		EngineHost.Touch(at.Value, TouchPhase.Ended);
		Frames(1);
	}

	/// <summary>`drag NAME TARGET`: drags NAME onto where the object TARGET shows on screen, first straight up
	/// or down to its height (as a finger lifts an item off a bar), then across.</summary>
	public void DragOnto(string name, string target)
	{
		Vector2? from = Target(name), to = Target(target);
		if (from != null && to != null) DragPath(0f, from.Value, new Vector2(from.Value.x, to.Value.y), to.Value);
	}

	/// <summary>`hold NAME S TARGET`: touch down on NAME and hold S seconds (as a finger lifts a placed piece), then drag it straight onto TARGET.</summary>
	public void HoldOnto(string name, float seconds, string target)
	{
		Vector2? from = Target(name), to = Target(target);
		if (from != null && to != null) DragPath(seconds, from.Value, to.Value);
	}

	public void Drag(string name, float dx, float dy)
	{
		Vector2? at = Target(name);
		if (at != null) DragPath(0f, at.Value, at.Value + new Vector2(dx, dy));
	}

	/// <summary>A touch down at the first point, held a while, moved along each leg over a few frames, released at the last.</summary>
	void DragPath(float hold, params Vector2[] points)
	{
		const int steps = 6;
		EngineHost.Touch(points[0], TouchPhase.Began);
		Frames(1);
		if (hold > 0f) Wait(hold);
		for (int leg = 1; leg < points.Length; leg++)
			for (int i = 1; i <= steps; i++)
			{
				EngineHost.Touch(Vector2.Lerp(points[leg - 1], points[leg], (float)i / steps), TouchPhase.Moved);
				Frames(1);
			}
		EngineHost.Touch(points[points.Length - 1], TouchPhase.Ended);
		Frames(1);
	}

	// ------------------------------------------------------------ show

	/// <summary>Hooks the scene builders add to describe the HUD and popups; each appends lines.</summary>
	public static readonly List<Action<StringBuilder>> showParts = new List<Action<StringBuilder>>();

	/// <summary>The screen as text: the level, then each active object with a text, then what showParts add.</summary>
	public string Show()
	{
		StringBuilder sb = new StringBuilder();
		sb.Append("level: ").Append(Application.loadedLevelName).Append('\n');
		foreach (GameObject g in EngineHost.LiveObjects())
		{
			if (!g.activeInHierarchy) continue;
			foreach (Component c in g.GetComponents<Component>())
			{
				string text = TextOf(c);
				if (!string.IsNullOrEmpty(text)) sb.Append("  ").Append(PathOf(g)).Append(": ").Append(text.Replace("\n", " / ")).Append('\n');
			}
		}
		foreach (Action<StringBuilder> part in showParts) part(sb);
		return sb.ToString();
	}

	static string TextOf(Component c)
	{
		if (c is TextMesh) return ((TextMesh)c).text;
		PropertyInfo p = c.GetType().GetProperty("text", BindingFlags.Public | BindingFlags.Instance);
		if (p != null && p.PropertyType == typeof(string) && p.GetIndexParameters().Length == 0) return p.GetValue(c) as string;
		FieldInfo f = c.GetType().GetField("text", BindingFlags.Public | BindingFlags.Instance);
		return f != null && f.FieldType == typeof(string) ? f.GetValue(c) as string : null;
	}

	public static string PathOf(GameObject g)
	{
		string path = g.name;
		for (Transform t = g.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
		return path;
	}
}

// Stand-in for UnityEngine.Application, AsyncOperation, Time, Screen, SystemInfo, Debug, PlayerPrefs,
// Resources, TextAsset, ScriptableObject and LayerMask: values the start sets through EngineHost,
// scene loads run by the EngineHost frame loop, Debug lines on standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }

	public static class Application
	{
		public static string persistentDataPath { get; internal set; }
		public static string temporaryCachePath { get; internal set; }
		public static string dataPath { get { return EngineHost.resourcesPath; } }
		public static SystemLanguage systemLanguage { get; internal set; }
		/// <summary>
		/// Settable here and Android by default, unlike Unity, where platform is read-only and
		/// reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// Always false in this stub, whereas Unity reports true while a level is being loaded.
		/// </summary>
		public static bool isLoadingLevel { get { return false; } }
		/// <summary>The last URL passed to OpenURL (no browser here).</summary>
		public static string lastOpenedURL { get; private set; }

		public static void LoadLevel(string name) { EngineHost.RequestLoad(name, false, null); }
		public static void LoadLevelAdditive(string name) { EngineHost.RequestLoad(name, true, null); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			EngineHost.RequestLoad(name, false, op);
			return op;
		}
		/// <summary>
		/// Only logs and sets EngineHost.quitRequested; Unity's Quit shuts down the running player.
		/// </summary>
		public static void Quit() { Debug.Log("[Engine] Application.Quit"); EngineHost.quitRequested = true; }
		public static void OpenURL(string url) { lastOpenedURL = url; Debug.Log("[Engine] OpenURL " + url); }
	}

	public class AsyncOperation : YieldInstruction, IEngineWait
	{
		bool _done;
		public bool isDone { get { return _done; } }
		/// <summary>
		/// Jumps straight from 0 to 1 here, while Unity also reports the values in between during a
		/// load.
		/// </summary>
		public float progress { get { return _done ? 1f : 0f; } }
		public bool allowSceneActivation { get; set; } = true;
		public int priority { get; set; }
		internal void Complete() { _done = true; }
	}

	public static class Time
	{
		public static float time { get { return (float)EngineHost._time; } }
		public static float deltaTime { get { return EngineHost.FrameTime * timeScale; } }
		public static float unscaledDeltaTime { get { return EngineHost.FrameTime; } }
		/// <summary>
		/// The same as deltaTime in this stub; Unity smooths it over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float realtimeSinceStartup { get { return (float)EngineHost._realTime; } }
		public static float unscaledTime { get { return (float)EngineHost._realTime; } }
		public static float timeSinceLevelLoad { get { return (float)(EngineHost._time - EngineHost._levelLoadTime); } }
		public static int frameCount { get { return EngineHost._frameCount; } }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1536;
		public static int height { get; internal set; } = 2048;
		public static float dpi { get; set; } = 264f;
		/// <summary>
		/// A bool in this stub, whereas Unity's Screen.sleepTimeout is an int.
		/// </summary>
		public static bool sleepTimeout { get; set; }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get; set; } = "Stand-in Device";
		public static DeviceType deviceType { get; set; } = DeviceType.Handheld;
		public static string deviceUniqueIdentifier { get; set; } = "standin-device-0001";
		public static string deviceName { get; set; } = "Stand-in";
		public static string graphicsDeviceName { get; set; } = "Stand-in GPU";
		public static string operatingSystem { get; set; } = "Android OS 4.4.2 / API-19";
		public static string processorType { get; set; } = "ARMv7 VFPv3 NEON";
		public static int systemMemorySize { get; set; } = 2048;
	}

	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Debug
	{
		public static bool isDebugBuild { get; set; } = true;

		static void Write(string prefix, object message)
		{
			// Line breaks become a literal " \n " so each message stays on one output line; Unity
			// keeps them as they are.
			string line = prefix + (message == null ? "Null" : message.ToString()).Replace("\r", "").Replace("\n", " \\n ");
			lock (EngineHost.log) EngineHost.log.Add(line);
			if (EngineHost.echoLog) Console.Out.WriteLine(line);
		}
		public static void Log(object message) { Write("", message); }
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogException(Exception e)
		{
			EngineHost.exceptions.Add(e);
			string at = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			Write("Exception: ", e.GetType().Name + ": " + e.Message + " " + at);
		}
		public static void LogException(Exception e, Object context) { LogException(e); }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void Break() { }
	}

	/// <summary>Key/value store kept in a file under Application.persistentDataPath, written on each change.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> _values = new Dictionary<string, object>();
		static string FilePath { get { return Path.Combine(Application.persistentDataPath ?? ".", "PlayerPrefs.txt"); } }

		internal static void Reload()
		{
			_values.Clear();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] p = line.Split('\t');
				if (p.Length < 3) continue;
				string key = Unescape(p[0]), val = Unescape(p[2]);
				if (p[1] == "i") _values[key] = int.Parse(val, System.Globalization.CultureInfo.InvariantCulture);
				else if (p[1] == "f") _values[key] = float.Parse(val, System.Globalization.CultureInfo.InvariantCulture);
				else _values[key] = val;
			}
		}

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in _values)
			{
				string type = kv.Value is int ? "i" : (kv.Value is float ? "f" : "s");
				string val = kv.Value is float ? ((float)kv.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString();
				sb.Append(Escape(kv.Key)).Append('\t').Append(type).Append('\t').Append(Escape(val)).Append('\n');
			}
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
			File.WriteAllText(FilePath, sb.ToString());
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 >= s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		public static bool HasKey(string key) { return _values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (_values.Remove(key)) Save(); }
		public static void DeleteAll() { _values.Clear(); Save(); }
		public static void SetInt(string key, int value) { _values[key] = value; Save(); }
		public static void SetFloat(string key, float value) { _values[key] = value; Save(); }
		public static void SetString(string key, string value) { _values[key] = value ?? ""; Save(); }
		public static int GetInt(string key, int defaultValue = 0) { object v; return _values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { object v; return _values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return _values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
	}

	public class TextAsset : Object
	{
		readonly byte[] _bytes;
		public TextAsset() { _bytes = new byte[0]; }
		public TextAsset(string text) { _bytes = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(byte[] bytes) { _bytes = bytes; }
		public string text
		{
			get
			{
				bool bom = _bytes.Length >= 3 && _bytes[0] == 0xEF && _bytes[1] == 0xBB && _bytes[2] == 0xBF;
				return bom ? Encoding.UTF8.GetString(_bytes, 3, _bytes.Length - 3) : Encoding.UTF8.GetString(_bytes);
			}
		}
		public byte[] bytes { get { return _bytes; } }
		public override string ToString() { return text; }
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject o = (ScriptableObject)Activator.CreateInstance(type, true);
			EngineHost.InitSerializedFields(o, 0);
			return o;
		}
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}

	/// <summary>Resources.Load: an asset the start registered under the path, else a file under the Resources folder
	/// (text as TextAsset, images as Texture2D), else null.</summary>
	public static class Resources
	{
		static readonly string[] TextExtensions = { ".txt", ".csv", ".json", ".xml", ".bytes", ".html", ".htm", ".yaml", ".fnt" };
		static readonly string[] ImageExtensions = { ".png", ".jpg", ".jpeg" };

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			Object o = EngineHost.LoadRegisteredResource(path);
			if (o != null) return type.IsInstanceOfType(o) ? o : null;
			return LoadFile(path, type);
		}

		static Object LoadFile(string path, Type type)
		{
			string dir = Path.Combine(EngineHost.resourcesPath, Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			string stem = Path.GetFileName(path);
			foreach (string file in Directory.GetFiles(dir))
			{
				if (!string.Equals(Path.GetFileNameWithoutExtension(file), stem, StringComparison.OrdinalIgnoreCase)) continue;
				string ext = Path.GetExtension(file).ToLowerInvariant();
				Object o = null;
				if (Array.IndexOf(ImageExtensions, ext) >= 0 && type.IsAssignableFrom(typeof(Texture2D)))
				{
					Texture2D tex = new Texture2D(2, 2);
					tex.LoadImage(File.ReadAllBytes(file));
					o = tex;
				}
				else if (Array.IndexOf(TextExtensions, ext) >= 0) o = new TextAsset(File.ReadAllBytes(file));
				if (o == null || !type.IsInstanceOfType(o)) continue;
				o.name = stem;
				return o;
			}
			return null;
		}

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static T[] LoadAll<T>(string path) where T : Object { return Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o); }
		public static Object[] LoadAll(string path, Type type)
		{
			List<Object> l = new List<Object>();
			string dir = Path.Combine(EngineHost.resourcesPath, path);
			if (Directory.Exists(dir))
				foreach (string file in Directory.GetFiles(dir))
				{
					Object o = Load(Path.Combine(path, Path.GetFileNameWithoutExtension(file)).Replace('\\', '/'), type);
					if (o != null && !l.Contains(o)) l.Add(o);
				}
			else { Object o = Load(path, type); if (o != null) l.Add(o); }
			return l.ToArray();
		}

		public static void UnloadAsset(Object asset) { }
		/// <summary>
		/// Completed before it is returned, unlike Unity, where the unload runs over later frames.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { AsyncOperation op = new AsyncOperation(); op.Complete(); return op; }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int i) { return new LayerMask { value = i }; }
		public static int NameToLayer(string layerName) { return Array.IndexOf(EngineHost._layers, layerName); }
		public static string LayerToName(int layer) { return layer >= 0 && layer < EngineHost._layers.Length ? EngineHost._layers[layer] : ""; }
		public static int GetMask(params string[] layerNames)
		{
			int m = 0;
			foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
			return m;
		}
	}
}

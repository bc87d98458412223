// Stand-in engine core: NOT a Unity type. This is the stand-in's hook for the start (host/) and
// the tests: it holds every live object, runs the frame loop (Start, Update, Invoke, coroutines,
// LateUpdate, end of frame, destroys, scene loads), the scene and resource registries, and feeds
// input. The host calls Setup, RegisterScene, RegisterResource, SetLayers, LoadSceneNow, Frame,
// Touch/Key/TypeText; the engine types (Object, GameObject, MonoBehaviour...) call the rest.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>
		/// Unity's Time.deltaTime follows the real length of each frame; here every frame advances
		/// unscaled time by exactly this step, so 60 frames make one second.
		/// </summary>
		public const float FrameTime = 1f / 60f;

		static readonly List<GameObject> _objects = new List<GameObject>();
		static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> _deferred = new List<MonoBehaviour>();
		static readonly HashSet<GameObject> _dontDestroy = new HashSet<GameObject>();
		static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> _invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, double>> _pendingDestroy = new List<KeyValuePair<Object, double>>();
		static readonly List<LoadRequest> _loads = new List<LoadRequest>();
		static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<Object>> _resourceFactories = new Dictionary<string, Func<Object>>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, Object> _resources = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<(Type, string, int), MethodInfo> _methodCache = new Dictionary<(Type, string, int), MethodInfo>();
		static int _deferDepth;

		internal static double _time, _realTime, _levelLoadTime;
		internal static int _frameCount;

		/// <summary>While above zero, new GameObjects are assets (prefabs): no life cycle until instantiated.</summary>
		public static int assetMode;
		/// <summary>Set by Application.Quit.</summary>
		public static bool quitRequested;
		/// <summary>The Resources folder that Resources.Load reads files from.</summary>
		public static string resourcesPath = "Resources";
		/// <summary>Every line written by Debug (also printed to standard output when echoLog is set).</summary>
		public static readonly List<string> log = new List<string>();
		public static bool echoLog = true;
		/// <summary>Exceptions thrown by the game's scripts (logged and swallowed, as Unity does).</summary>
		public static readonly List<Exception> exceptions = new List<Exception>();
		internal static string[] _layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		// ---------------------------------------------------------------- set-up (the start)

		public static void Setup(string resources, string persistentDataPath, int screenWidth, int screenHeight, SystemLanguage language)
		{
			resourcesPath = resources;
			Directory.CreateDirectory(persistentDataPath);
			Application.persistentDataPath = persistentDataPath;
			Application.temporaryCachePath = Path.Combine(persistentDataPath, "cache");
			Application.systemLanguage = language;
			Screen.width = screenWidth;
			Screen.height = screenHeight;
			PlayerPrefs.Reload();
		}

		public static void RegisterScene(string name, Action builder) { _scenes[name] = builder; }
		public static bool HasScene(string name) { return _scenes.ContainsKey(name); }

		/// <summary>Registers an asset (prefab, ScriptableObject...) for Resources.Load(path); built on first load, in asset mode.</summary>
		public static void RegisterResource(string path, Func<Object> factory) { _resourceFactories[path] = factory; _resources.Remove(path); }

		/// <summary>The layer table: index is the layer number.</summary>
		public static void SetLayers(params string[] names) { _layers = names; }

		public static Object LoadRegisteredResource(string path)
		{
			Object o;
			if (_resources.TryGetValue(path, out o) && o != null) return o;
			Func<Object> f;
			if (!_resourceFactories.TryGetValue(path, out f)) return null;
			assetMode++;
			try { o = f(); } finally { assetMode--; }
			_resources[path] = o;
			return o;
		}

		// ---------------------------------------------------------------- frames

		/// <summary>Loads a scene at once (the first scene, before the first frame).</summary>
		public static void LoadSceneNow(string name) { LoadNow(new LoadRequest { name = name }); }

		public static void Frames(int n) { for (int i = 0; i < n && !quitRequested; i++) Frame(); }
		public static void Seconds(float s) { Frames(Mathf.CeilToInt(s / FrameTime - 1e-4f)); }

		public static void Frame()
		{
			_frameCount++;
			_realTime += FrameTime;
			_time += FrameTime * Time.timeScale;
			Input.BeginFrame();

			foreach (MonoBehaviour b in _behaviours.ToArray())
			{
				if (b._awoken && !b._started && !b._destroyed && b.isActiveAndEnabled)
				{
					b._started = true;
					Call(b, "Start");
				}
			}
			// Unlike Unity, a frame here never sends FixedUpdate or OnGUI; besides Start it runs
			// only Update, Invokes, coroutines, LateUpdate, end-of-frame coroutines, destroys and
			// scene loads.
			RunPass("Update");
			RunInvokes();
			RunCoroutines(false);
			RunPass("LateUpdate");
			RunCoroutines(true);
			// Unity carries out pending Destroy calls after the update loop and before
			// end-of-frame coroutines resume; here they run after those coroutines, so a
			// WaitForEndOfFrame coroutine still finds objects destroyed in the same frame.
			RunDestroys();
			while (_loads.Count > 0)
			{
				LoadRequest r = _loads[0];
				_loads.RemoveAt(0);
				LoadNow(r);
			}
			_behaviours.RemoveAll(b => b._destroyed);
			_objects.RemoveAll(g => g._destroyed);
		}

		/// <summary>The player leaves the app: every live script gets OnApplicationQuit, as Unity sends it before quitting.</summary>
		public static void Quit()
		{
			// When quitting, Unity also disables and destroys every object, sending OnDisable and
			// OnDestroy; this stub sends only OnApplicationQuit and sets quitRequested, which
			// stops Frames.
			foreach (MonoBehaviour b in _behaviours.ToArray())
				if (!b._destroyed) Call(b, "OnApplicationQuit");
			quitRequested = true;
		}

		static void RunPass(string message)
		{
			foreach (MonoBehaviour b in _behaviours.ToArray())
				if (b._started && !b._destroyed && b.isActiveAndEnabled) Call(b, message);
		}

		// ---------------------------------------------------------------- input feed

		/// <summary>Sets the one finger's touch for the next frame (Began, Moved, Stationary, Ended).</summary>
		public static void Touch(Vector2 position, TouchPhase phase) { Input.Feed(position, phase); }
		public static void Key(KeyCode key) { Input.FeedKey(key); }
		/// <summary>The on-screen keyboard's text, then done.</summary>
		public static void TypeText(string text) { TouchScreenKeyboard.Feed(text); }

		// ---------------------------------------------------------------- objects

		internal static void Register(GameObject g) { if (!g._asset) _objects.Add(g); }

		public static List<GameObject> LiveObjects() { return _objects.FindAll(g => !g._destroyed); }
		public static List<GameObject> RootObjects() { return _objects.FindAll(g => !g._destroyed && g.transform._parent == null); }

		internal static List<GameObject> Subtree(GameObject g)
		{
			List<GameObject> l = new List<GameObject>();
			AddSubtree(g.transform, l);
			return l;
		}
		static void AddSubtree(Transform t, List<GameObject> l) { l.Add(t._gameObject); foreach (Transform c in t._children) AddSubtree(c, l); }

		static bool IsAsset(GameObject g) { return g.transform.root._gameObject._asset; }

		internal static Component AddComponent(GameObject g, Type type)
		{
			if (type == null) return null;
			if (typeof(Transform).IsAssignableFrom(type)) return g.transform;
			Component c = (Component)Activator.CreateInstance(type, true);
			c._gameObject = g;
			InitSerializedFields(c, 0);
			g._components.Add(c);
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (t != null && !t.IsAbstract && g.GetComponent(t) == null) AddComponent(g, t);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !IsAsset(g))
			{
				_behaviours.Add(mb);
				if (_deferDepth > 0) _deferred.Add(mb);
				else if (g.activeInHierarchy) Awaken(mb);
			}
			return c;
		}

		static void Awaken(MonoBehaviour mb)
		{
			if (mb._awoken || mb._destroyed) return;
			mb._awoken = true;
			Call(mb, "Awake");
			if (mb._enabled && !mb._destroyed && mb._gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}

		static void Flush()
		{
			if (_deferDepth > 0) return;
			List<MonoBehaviour> l = new List<MonoBehaviour>(_deferred);
			_deferred.Clear();
			foreach (MonoBehaviour mb in l) if (!mb._destroyed && mb._gameObject.activeInHierarchy) Awaken(mb);
		}

		internal static void ChangeActivity(GameObject g, Action change)
		{
			List<GameObject> sub = Subtree(g);
			bool[] was = sub.ConvertAll(x => x.activeInHierarchy).ToArray();
			change();
			if (IsAsset(g)) return;
			for (int i = 0; i < sub.Count; i++)
			{
				bool now = sub[i].activeInHierarchy;
				if (now == was[i]) continue;
				foreach (Component c in sub[i]._components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb._destroyed) continue;
					if (now)
					{
						if (!mb._awoken) { if (_deferDepth == 0) Awaken(mb); else if (!_deferred.Contains(mb)) _deferred.Add(mb); }
						else if (mb._enabled) Call(mb, "OnEnable");
					}
					else
					{
						if (mb._awoken && mb._enabled) Call(mb, "OnDisable");
						StopCoroutines(mb, x => true);
					}
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !mb._awoken || mb._destroyed || !mb._gameObject.activeInHierarchy) return;
			Call(mb, mb._enabled ? "OnEnable" : "OnDisable");
		}

		internal static void DontDestroy(Object o)
		{
			GameObject g = o as GameObject ?? (o is Component ? ((Component)o)._gameObject : null);
			if (g != null) _dontDestroy.Add(g.transform.root._gameObject);
		}

		internal static void QueueDestroy(Object o, float t)
		{
			if (o == null) return;
			_pendingDestroy.Add(new KeyValuePair<Object, double>(o, _time + t));
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, double> p in _pendingDestroy.ToArray())
			{
				if (p.Value > _time + 1e-6) continue;
				_pendingDestroy.Remove(p);
				DestroyNow(p.Key);
			}
		}

		public static void DestroyNow(Object o)
		{
			if (o == null) return;
			GameObject g = o as GameObject;
			if (g != null)
			{
				List<GameObject> sub = Subtree(g);
				foreach (GameObject s in sub)
				{
					bool act = s.activeInHierarchy;
					foreach (Component c in s._components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && act && mb._awoken && mb._enabled && !mb._destroyed) Call(mb, "OnDisable");
					}
				}
				foreach (GameObject s in sub)
					foreach (Component c in s._components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && mb._awoken && !mb._destroyed) Call(mb, "OnDestroy");
					}
				foreach (GameObject s in sub)
				{
					foreach (Component c in s._components) { c._destroyed = true; if (c is MonoBehaviour) Forget((MonoBehaviour)c); }
					s._destroyed = true;
					_dontDestroy.Remove(s);
				}
				if (g.transform._parent != null) g.transform._parent._children.Remove(g.transform);
				g.transform._parent = null;
				return;
			}
			Component comp = o as Component;
			if (comp != null)
			{
				if (comp is Transform) { Debug.LogError("Can't destroy Transform component of '" + comp.name + "'."); return; }
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null)
				{
					if (mb._awoken && mb._enabled && mb._gameObject.activeInHierarchy) Call(mb, "OnDisable");
					if (mb._awoken) Call(mb, "OnDestroy");
					Forget(mb);
				}
				comp._destroyed = true;
				if (comp._gameObject != null) comp._gameObject._components.Remove(comp);
				return;
			}
			o._destroyed = true;
		}

		static void Forget(MonoBehaviour mb)
		{
			StopCoroutines(mb, x => true);
			_invokes.RemoveAll(i => i.owner == (object)mb);
		}

		internal static List<Object> FindObjects(Type type)
		{
			List<Object> l = new List<Object>();
			foreach (GameObject g in _objects)
			{
				if (g._destroyed || !g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) l.Add(g);
				foreach (Component c in g._components) if (!c._destroyed && type.IsInstanceOfType(c)) l.Add(c);
			}
			return l;
		}

		internal static GameObject FindGameObject(string name)
		{
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split(new[] { '/' }, 2);
			foreach (GameObject g in _objects)
			{
				if (g._destroyed || g.name != parts[0] || (rooted && g.transform._parent != null)) continue;
				Transform t = parts.Length > 1 ? g.transform.Find(parts[1]) : g.transform;
				if (t != null && t._gameObject.activeInHierarchy) return t._gameObject;
			}
			return null;
		}

		internal static List<Component> Collect(GameObject g, Type type, bool recursive, bool includeInactive, bool firstOnly)
		{
			List<Component> l = new List<Component>();
			CollectInto(g, type, recursive, includeInactive, firstOnly, l);
			return l;
		}
		static void CollectInto(GameObject g, Type type, bool recursive, bool includeInactive, bool firstOnly, List<Component> l)
		{
			if (recursive && !includeInactive && !g.activeInHierarchy) return;
			foreach (Component c in g._components)
			{
				if (c._destroyed || !type.IsInstanceOfType(c)) continue;
				l.Add(c);
				if (firstOnly) return;
			}
			if (!recursive) return;
			foreach (Transform t in g.transform._children)
			{
				CollectInto(t._gameObject, type, true, includeInactive, firstOnly, l);
				if (firstOnly && l.Count > 0) return;
			}
		}

		public static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name, false) ?? a.GetType("UnityEngine." + name, false);
				if (t != null) return t;
			}
			return null;
		}

		// ---------------------------------------------------------------- messages

		static MethodInfo FindMethod(Type type, string name, int maxParams)
		{
			var key = (type, name, maxParams);
			MethodInfo m;
			if (_methodCache.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= maxParams && !mi.IsGenericMethodDefinition) { m = mi; break; }
			_methodCache[key] = m;
			return m;
		}

		/// <summary>Calls a life-cycle message (no arguments); a Start returning IEnumerator runs as a coroutine.</summary>
		static void Call(MonoBehaviour b, string message)
		{
			MethodInfo m = FindMethod(b.GetType(), message, 0);
			if (m == null || m.GetParameters().Length != 0) return;
			object r = Invoke(b, m, null);
			if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r, message);
		}

		static object Invoke(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
			return null;
		}

		internal static object CallMethod(MonoBehaviour b, string name, object value, bool logMissing)
		{
			MethodInfo m = FindMethod(b.GetType(), name, 1);
			if (m == null)
			{
				if (logMissing) Debug.LogError("Coroutine '" + name + "' couldn't be started!");
				return null;
			}
			return Invoke(b, m, m.GetParameters().Length == 1 ? new[] { value } : null);
		}

		internal static bool SendMessage(GameObject g, string name, object value, SendMessageOptions options, bool broadcast)
		{
			bool any = false;
			foreach (GameObject s in broadcast ? Subtree(g) : new List<GameObject> { g })
			{
				if (!s.activeInHierarchy) continue;
				foreach (Component c in s._components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb._destroyed) continue;
					MethodInfo m = FindMethod(mb.GetType(), name, 1);
					if (m == null) continue;
					any = true;
					Invoke(mb, m, m.GetParameters().Length == 1 ? new[] { value } : null);
				}
			}
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
			return any;
		}

		// ---------------------------------------------------------------- coroutines and Invoke

		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (!b._gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = b, routine = routine, methodName = name };
			c.stack.Push(routine);
			_coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			while (!c.done)
			{
				IEnumerator e = c.stack.Peek();
				bool moved;
				try { moved = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); c.done = true; break; }
				if (c.done) break;
				if (!moved)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) c.done = true;
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				c.wait = y;
				c.resumeFrame = _frameCount;
				if (y is WaitForSeconds) c.waitUntil = _time + ((WaitForSeconds)y).seconds;
				return;
			}
			_coroutines.Remove(c);
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in _coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner._destroyed) { c.done = true; _coroutines.Remove(c); continue; }
				object w = c.wait;
				bool ready;
				if (w is WaitForEndOfFrame) ready = endOfFrame;
				else if (endOfFrame) ready = false;
				else if (w is WaitForSeconds) ready = _time >= c.waitUntil - 1e-6;
				else if (w is Coroutine) ready = ((Coroutine)w).done;
				else if (w is IEngineWait) ready = ((IEngineWait)w).isDone;
				else ready = _frameCount > c.resumeFrame;
				if (ready) Step(c);
			}
		}

		internal static void StopCoroutines(MonoBehaviour b, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in _coroutines.ToArray())
				if (c.owner == (object)b && match(c)) { c.done = true; _coroutines.Remove(c); }
		}

		class InvokeEntry { public MonoBehaviour owner; public string name; public double at; public float repeat; }

		internal static void AddInvoke(MonoBehaviour b, string name, float time, float repeat)
		{
			_invokes.Add(new InvokeEntry { owner = b, name = name, at = _time + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour b, string name) { _invokes.RemoveAll(i => i.owner == (object)b && (name == null || i.name == name)); }
		internal static bool IsInvoking(MonoBehaviour b, string name) { return _invokes.Exists(i => i.owner == (object)b && (name == null || i.name == name)); }

		static void RunInvokes()
		{
			foreach (InvokeEntry i in _invokes.ToArray())
			{
				if (i.at > _time + 1e-6 || !_invokes.Contains(i)) continue;
				if (i.owner._destroyed) { _invokes.Remove(i); continue; }
				if (i.repeat > 0f) i.at += i.repeat; else _invokes.Remove(i);
				MethodInfo m = FindMethod(i.owner.GetType(), i.name, 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.name + " couldn't be called.");
				else Invoke(i.owner, m, null);
			}
		}

		// ---------------------------------------------------------------- scenes

		class LoadRequest { public string name; public bool additive; public AsyncOperation op; }

		internal static void RequestLoad(string name, bool additive, AsyncOperation op)
		{
			_loads.Add(new LoadRequest { name = name, additive = additive, op = op });
		}

		static void LoadNow(LoadRequest r)
		{
			Action builder;
			if (!_scenes.TryGetValue(r.name, out builder))
			{
				Debug.LogError("Level '" + r.name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			// These [Engine] lines belong to this stub; Unity writes nothing to the log when a
			// scene loads.
			Debug.Log("[Engine] Loading level " + r.name + (r.additive ? " (additive)" : "") + " at frame " + _frameCount + ", time " + Time.time.ToString("0.00") + "s");
			if (!r.additive)
			{
				foreach (GameObject g in RootObjects()) if (!_dontDestroy.Contains(g)) DestroyNow(g);
				Application.loadedLevelName = r.name;
				_levelLoadTime = _time;
			}
			int firstNew = _objects.Count;
			_deferDepth++;
			try { builder(); }
			catch (Exception e) { Debug.LogException(e); }
			finally { _deferDepth--; }
			Flush();
			Debug.Log("[Engine] Loaded level " + r.name + ": " + string.Join(", ", _objects.GetRange(firstNew, _objects.Count - firstNew).FindAll(g => !g._destroyed && g.transform._parent == null).ConvertAll(g => g.name)));
			if (r.op != null) r.op.Complete();
		}

		// ---------------------------------------------------------------- serialization rules

		/// <summary>Serialized as Unity would: public or [SerializeField], not static, const, readonly or [NonSerialized].</summary>
		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
			if (!f.IsPublic && f.GetCustomAttributes(typeof(SerializeField), true).Length == 0) return false;
			return IsSerializableType(f.FieldType);
		}

		static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			// Unity does not serialize jagged arrays or containers of arrays or lists; this check
			// accepts them, because an element type that is itself an array or List passes too.
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
			if (t.IsGenericType || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return false;
			return t.IsSerializable || (t.IsValueType && t.Namespace == "UnityEngine");
		}

		static IEnumerable<FieldInfo> ScriptFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		static bool IsEngineType(Type t) { return t.Namespace != null && t.Namespace.StartsWith("UnityEngine"); }

		/// <summary>Unity's defaults for serialized fields left null: strings empty, arrays and lists empty, [Serializable] classes constructed.</summary>
		internal static void InitSerializedFields(object o, int depth)
		{
			// Unity gives up on nested serializable classes at a depth of ten; this stub stops
			// after depth seven, so only eight levels get their defaults.
			if (depth > 7 || IsEngineType(o.GetType())) return;
			foreach (FieldInfo f in ScriptFields(o.GetType()))
			{
				if (!IsSerialized(f)) continue;
				Type t = f.FieldType;
				object v = f.GetValue(o);
				if (v == null)
				{
					if (t == typeof(string)) v = "";
					else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
					else if (t.IsGenericType) v = Activator.CreateInstance(t);
					else if (t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
						v = Activator.CreateInstance(t, true);
					else continue;
					f.SetValue(o, v);
				}
				if (t.IsClass && t != typeof(string) && !t.IsArray && !t.IsGenericType && !typeof(Object).IsAssignableFrom(t))
					InitSerializedFields(v, depth + 1);
			}
		}

		// ---------------------------------------------------------------- Instantiate

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original)._gameObject : null);
			if (src == null)
			{
				Object copy = original.ShallowClone();
				copy._destroyed = false;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			_deferDepth++;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root;
			try
			{
				root = CloneObject(src, null, map);
				foreach (KeyValuePair<Object, Object> p in new List<KeyValuePair<Object, Object>>(map))
					if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map);
				root.name = src.name + "(Clone)";
				root.transform.localPosition = position ?? src.transform.position;
				root.transform.localRotation = rotation ?? src.transform.rotation;
			}
			finally { _deferDepth--; }
			Flush();
			return original is GameObject ? root : map[original];
		}

		static GameObject CloneObject(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name);
			g.layer = src.layer;
			g.tag = src.tag;
			g._activeSelf = src._activeSelf;
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			if (parent != null) { g.transform._parent = parent; parent._children.Add(g.transform); }
			foreach (Component c in src._components)
			{
				if (c is Transform || c._destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy._gameObject = g;
				if (c is Behaviour) ((Behaviour)copy)._enabled = ((Behaviour)c)._enabled;
				g._components.Add(copy);
				map[c] = copy;
				if (copy is MonoBehaviour && !g._asset) { _behaviours.Add((MonoBehaviour)copy); _deferred.Add((MonoBehaviour)copy); }
			}
			foreach (Transform child in src.transform._children) CloneObject(child._gameObject, g.transform, map);
			return g;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			Type type = from.GetType();
			if (IsEngineType(type))
			{
				// Engine components keep their whole state; references into the copy are remapped.
				for (Type t = type; t != typeof(Component) && t != typeof(Behaviour) && t != null; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(from);
						Object ov = v as Object;
						Object mapped;
						if ((object)ov != null && map.TryGetValue(ov, out mapped)) v = mapped;
						f.SetValue(to, v);
					}
				return;
			}
			foreach (FieldInfo f in ScriptFields(type))
				if (IsSerialized(f)) f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			Object ov = v as Object;
			if ((object)ov != null) { Object m; return map.TryGetValue(ov, out m) ? m : v; }
			if (v.GetType().IsValueType) return v;
			if (depth > 7) return null;
			Array a = v as Array;
			if (a != null)
			{
				Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return na;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) nl.Add(CopyValue(e, map, depth + 1));
				return nl;
			}
			object o = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			foreach (FieldInfo f in ScriptFields(t))
				if (IsSerialized(f)) f.SetValue(o, CopyValue(f.GetValue(v), map, depth + 1));
			return o;
		}

		// ---------------------------------------------------------------- tests

		/// <summary>Destroys every object and clears queued work and time, for a fresh start in the same process.</summary>
		public static void Reset()
		{
			foreach (GameObject g in RootObjects()) DestroyNow(g);
			_objects.Clear(); _behaviours.Clear(); _deferred.Clear(); _dontDestroy.Clear(); _coroutines.Clear();
			_invokes.Clear(); _pendingDestroy.Clear(); _loads.Clear(); _scenes.Clear(); _resources.Clear(); _resourceFactories.Clear();
			_time = _realTime = _levelLoadTime = 0; _frameCount = 0; quitRequested = false; Time.timeScale = 1f;
			log.Clear(); exceptions.Clear(); Input.Clear();
		}
	}
}

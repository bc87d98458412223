// Stand-in for UnityEngine.GameObject: a named, tagged, layered object holding a Transform and
// components; active state drives the MonoBehaviour life cycle (see EngineHost).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool _asset;
		Transform _transform;
		public int layer;
		string _tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, null) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			_asset = EngineHost.assetMode > 0;
			_transform = new Transform();
			_transform._gameObject = this;
			_components.Add(_transform);
			EngineHost.Register(this);
			if (components != null) foreach (Type t in components) AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return _transform; } }
		/// <summary>
		/// Any string is stored here, while Unity throws when the tag is not one defined in the
		/// project's tag list.
		/// </summary>
		public string tag { get { return _tag; } set { _tag = value; } }
		public bool CompareTag(string t) { return _tag == t; }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy
		{
			get { return _activeSelf && (_transform._parent == null || _transform._parent._gameObject.activeInHierarchy); }
		}
		/// <summary>Unity's obsolete 'active': reads activeInHierarchy, writes SetActive.</summary>
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value) { EngineHost.ChangeActivity(this, () => _activeSelf = value); }
		public void SetActiveRecursively(bool state)
		{
			EngineHost.ChangeActivity(this, () => { foreach (GameObject g in EngineHost.Subtree(this)) g._activeSelf = state; });
		}

		public Component AddComponent(Type type) { return EngineHost.AddComponent(this, type); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(EngineHost.FindType(className)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in _components) if (!c._destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { Component c = GetComponent(typeof(T)); return c == null ? default(T) : (T)(object)c; }
		public Component GetComponent(string type) { Type t = EngineHost.FindType(type); return t == null ? null : GetComponent(t); }
		public Component[] GetComponents(Type type) { return EngineHost.Collect(this, type, false, true, false).ToArray(); }
		public T[] GetComponents<T>() { return EngineHost.Collect(this, typeof(T), false, true, false).ConvertAll(c => (T)(object)c).ToArray(); }
		public Component GetComponentInChildren(Type type) { List<Component> l = EngineHost.Collect(this, type, true, false, true); return l.Count > 0 ? l[0] : null; }
		public T GetComponentInChildren<T>() { Component c = GetComponentInChildren(typeof(T)); return c == null ? default(T) : (T)(object)c; }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return EngineHost.Collect(this, type, true, includeInactive, false).ToArray(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return EngineHost.Collect(this, typeof(T), true, includeInactive, false).ConvertAll(c => (T)(object)c).ToArray(); }
		public T GetComponentInParent<T>()
		{
			for (Transform t = _transform; t != null; t = t._parent) { T c = t._gameObject.GetComponent<T>(); if (c != null && t._gameObject.activeInHierarchy) return c; }
			return default(T);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { EngineHost.SendMessage(this, methodName, value, options, false); }
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { EngineHost.SendMessage(this, methodName, value, options, true); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			for (Transform t = _transform; t != null; t = t._parent) any |= EngineHost.SendMessage(t._gameObject, methodName, value, SendMessageOptions.DontRequireReceiver, false);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) { return EngineHost.FindGameObject(name); }
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag) { GameObject[] all = FindGameObjectsWithTag(tag); return all.Length > 0 ? all[0] : null; }
		/// <summary>
		/// An undefined tag just gives an empty array in this stub, whereas Unity throws an
		/// exception for it.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return EngineHost.LiveObjects().FindAll(g => g.activeInHierarchy && g._tag == tag).ToArray(); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}

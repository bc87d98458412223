using UnityEngine;

/// <summary>
/// Singleton that is created on demand: instance is the scene's object if one is active, else a new
/// object holding the component. Either way it is inited (InitFromSingleton) before it is returned.
/// </summary>
public abstract class MonoSingleton<T> : MonoSingletonNoCreateMB where T : MonoSingleton<T>
{
	private static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				T found = (T)FindObjectOfType(typeof(T));
				if (found == null)
				{
					found = new GameObject(typeof(T).ToString()).AddComponent<T>();
				}
				found.InitSingleton();
			}
			return _instance;
		}
	}

	protected override void SetSingletonInstance()
	{
		_instance = (T)this;
	}
}

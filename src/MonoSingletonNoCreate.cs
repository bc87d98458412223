using UnityEngine;

/// <summary>
/// Singleton that lives in a scene and is never created on demand: instance is the scene's object
/// (null while none is active). The scene controller inits it through monoSingletonInitList.
/// </summary>
public abstract class MonoSingletonNoCreate<T> : MonoSingletonNoCreateMB where T : MonoSingletonNoCreate<T>
{
	private static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (T)FindObjectOfType(typeof(T));
			}
			return _instance;
		}
	}

	/// <summary>
	/// True while no instance is active or it has not been inited yet.
	/// </summary>
	public static bool NullOrNotInitted()
	{
		return instance == null || !instance._singletonInitialized;
	}

	protected override void SetSingletonInstance()
	{
		_instance = (T)this;
	}
}

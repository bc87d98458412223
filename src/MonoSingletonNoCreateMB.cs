using UnityEngine;

/// <summary>
/// Non-generic base of the game's singletons, so a scene controller can list them in its
/// monoSingletonInitList and init each one in order.
/// </summary>
public abstract class MonoSingletonNoCreateMB : MonoBehaviour
{
	protected bool _singletonInitialized = false;

	/// <summary>
	/// Makes this object the singleton instance and runs InitFromSingleton, once per object.
	/// </summary>
	public void InitSingleton()
	{
		SetSingletonInstance();
		if (!_singletonInitialized)
		{
			_singletonInitialized = true;
			InitFromSingleton();
		}
	}

	protected abstract void SetSingletonInstance();

	public virtual void InitFromSingleton()
	{
	}
}

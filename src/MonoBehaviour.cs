using System.Collections;

/// <summary>
/// The game's own MonoBehaviour: the engine's, plus debug-only logging and a start that waits for
/// a scene to finish initialising. The game's scripts that derive from MonoBehaviour get this one,
/// since a name in the global namespace is found before the ones a using brings in.
/// </summary>
public class MonoBehaviour : UnityEngine.MonoBehaviour
{
	protected void DLog(object message)
	{
		if (UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.Log(message);
		}
	}

	protected void DLogWarning(object message)
	{
		if (UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.LogWarning(message);
		}
	}

	/// <summary>
	/// Calls DelayedStart once the scene has reached InitFinished.
	/// </summary>
	public void StartWhenSceneInitFinished(TTScene scene)
	{
		StartCoroutine(WaitForSceneInitFinished(scene));
	}

	private IEnumerator WaitForSceneInitFinished(TTScene scene)
	{
		while (!SceneControl.HasSceneInitFinished(scene))
		{
			yield return null;
		}
		DelayedStart();
	}

	public virtual void DelayedStart()
	{
	}
}

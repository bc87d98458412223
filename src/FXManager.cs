using System.Collections;
using UnityEngine;

/// <summary>
/// Drops one-shot effects into the world by name.
/// </summary>
public class FXManager : MonoSingleton<FXManager>
{
	public GameObject[] effectPrefabs = new GameObject[0];

	/// <summary>
	/// Creates the named effect after delay seconds, scaled by commonScale; a destroyTime above 0
	/// removes it after that many seconds.
	/// </summary>
	public void CreateDroppedEffect(string inName, float delay = 0f, float destroyTime = 0f, float commonScale = 1f, Vector3 targetPosition = default(Vector3), Quaternion targetRotation = default(Quaternion))
	{
		// An unset rotation is all zeros; it means no rotation.
		if (targetRotation.x == 0f && targetRotation.y == 0f && targetRotation.z == 0f && targetRotation.w == 0f)
		{
			targetRotation = Quaternion.identity;
		}

		GameObject prefab = null;
		foreach (GameObject effect in effectPrefabs)
		{
			if (effect != null && effect.name == inName)
			{
				prefab = effect;
				break;
			}
		}

		if (prefab == null)
		{
			prefab = Resources.Load(inName) as GameObject;
		}

		if (prefab == null)
		{
			Debug.LogWarning("FXManager: no effect named " + inName);
			return;
		}

		if (delay > 0f)
		{
			StartCoroutine(CreateAfterDelay(prefab, delay, destroyTime, commonScale, targetPosition, targetRotation));
		}
		else
		{
			Create(prefab, destroyTime, commonScale, targetPosition, targetRotation);
		}
	}

	private IEnumerator CreateAfterDelay(GameObject inPrefab, float delay, float destroyTime, float commonScale, Vector3 targetPosition, Quaternion targetRotation)
	{
		yield return new WaitForSeconds(delay);
		Create(inPrefab, destroyTime, commonScale, targetPosition, targetRotation);
	}

	private void Create(GameObject inPrefab, float destroyTime, float commonScale, Vector3 targetPosition, Quaternion targetRotation)
	{
		GameObject fx = (GameObject)Instantiate(inPrefab, targetPosition, targetRotation);
		fx.transform.localScale = fx.transform.localScale * commonScale;
		if (destroyTime > 0f)
		{
			Destroy(fx, destroyTime);
		}
	}
}

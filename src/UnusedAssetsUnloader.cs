/*
 * Unloads unused resources after startTime seconds and then every repeatTime seconds, logging each
 * run.
 */
using UnityEngine;

public class UnusedAssetsUnloader : MonoBehaviour {
	public float startTime;
	public float repeatTime = 1800; //Every 30 minutes

	public void Start() {
		// The method is named by a string, so renaming it stops the calls without a compile error.
		InvokeRepeating("UnloadUnusedAssets", startTime, repeatTime);
	}

	private void UnloadUnusedAssets() {
		Debug.Log("Unloading Unused Assets...");
		Resources.UnloadUnusedAssets();
	}
}

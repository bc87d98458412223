/*
 * Each frame, copies the first light's world position (w set to 1) and color, and the first
 * camera's world position, into this object's material as shader parameters; both arrays need at
 * least one element.
 */
using UnityEngine;

public class Avatar_Lights : MonoBehaviour {
	public Camera[] cameras;
	public Light[] lights;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector4 tempVector;

		tempVector = new Vector4 ( lights [0].transform.position.x, lights [0].transform.position.y, lights [0].transform.position.z, 1);
		renderer.material.SetVector ("_Light1_Position", tempVector);
		renderer.material.SetColor ("_Light1_Color", lights [0].color);

		tempVector = new Vector4(cameras[0].transform.position.x, cameras[0].transform.position.y, cameras[0].transform.position.z, 1);
		renderer.material.SetVector("_Camera1_Position", tempVector);
	}
}

/*
 * Restarts the price, quantity, starburst and icon animations together when the object starts.
 */
using UnityEngine;

public class PlayBuyAnimations : MonoBehaviour {

	public GameObject quantity;
	public GameObject starburst;
	public GameObject icon;
	public GameObject price;

	// Use this for initialization
	void Start () {
		// All four are rewound before any plays, so each starts from its first frame in the same
		// call.
		price.GetComponent<Animation> ().Rewind ();
		quantity.GetComponent<Animation> ().Rewind ();
		starburst.GetComponent<Animation> ().Rewind ();
		icon.GetComponent<Animation> ().Rewind ();

		price.GetComponent<Animation> ().Play ();
		quantity.GetComponent<Animation> ().Play ();
		starburst.GetComponent<Animation> ().Play ();
		icon.GetComponent<Animation> ().Play ();
	}
}

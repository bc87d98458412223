/*
 * Controls the slate fade animation on slateFadeObject: hidden and rewound on enable, then
 * restarted by SlateFade.
 */
using UnityEngine;

public class LevelUp_slateFade : MonoBehaviour {

	public GameObject slateFadeObject;

	/// <summary>
	/// Stopping and rewinding here means a later SlateFade starts the clip from its first frame.
	/// </summary>
	void OnEnable(){
		slateFadeObject.SetActive(false);
		slateFadeObject.GetComponent <Animation>().Stop("level_up@slate_fade");
		slateFadeObject.GetComponent <Animation>().Rewind("level_up@slate_fade");
	}
	void SlateFade () {
		slateFadeObject.SetActive (false);
		slateFadeObject.GetComponent <Animation>().Stop("level_up@slate_fade");
		// The object is switched off and on around Stop, so the fade restarts even if it was
		// mid-play.
		slateFadeObject.SetActive (true);
		slateFadeObject.GetComponent <Animation>().Play("level_up@slate_fade");
	}
	
}

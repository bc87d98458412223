/*
 * Plays the star reward popup each time the object is enabled. OnEnable hides the backdrop, stars
 * and effects and resets the modal tween. StarRewardSeq then scales the modal in from (0,0,1),
 * shows the backdrop and plays the label tween. It reveals the center, left and right stars 0.2 s
 * apart. Each star's effect turns on, and its hop clip plays, 0.116 s after the star appears.
 */
using UnityEngine;
using System.Collections;

public class Reward_Stars : MonoBehaviour {

	public TweenScale modalScale;
	public TweenPosition labelTween;
	public GameObject modalBG;

	public GameObject starL;
	public GameObject starC;
	public GameObject starR;
	public GameObject FXC;
	public GameObject FXL;
	public GameObject FXR;
	Vector3 scale = new Vector3 (0,0,1);
	
	void OnEnable(){
		modalBG.SetActive (false);
		// The coroutine waits before doing anything, so the hides below always run first.
		StartCoroutine(StarRewardSeq());
		starL.SetActive(false);
		starC.SetActive(false);
		starR.SetActive(false);
		FXC.SetActive (false);
		FXR.SetActive (false);
		FXL.SetActive (false);
		modalScale.Reset();
	}
	public IEnumerator StarRewardSeq() {
		yield return new WaitForSeconds(0.2f);	
		modalScale.transform.localScale = scale;
		modalScale.Play(true);
		modalBG.SetActive (true);
		labelTween.Reset ();
		labelTween.Play(true);
		yield return new WaitForSeconds(0.2f);
		// Timings from enable: center star at 0.4 s with its hop at 0.516 s, left at 0.716 s, and
		// right at 1.032 s with its hop at 1.148 s.
		starC.SetActive(true);
		yield return new WaitForSeconds(0.116f);
		FXC.SetActive (true);
		starC.GetComponent<Animation> ().Play ("quest_complete@iconhop 2");
		yield return new WaitForSeconds(0.2f);
		starL.SetActive(true);
		yield return new WaitForSeconds(0.116f);
		FXL.SetActive (true);
		starL.GetComponent<Animation> ().Play ("quest_complete@iconhop 2");
		yield return new WaitForSeconds(0.2f);
		starR.SetActive(true);
		yield return new WaitForSeconds(0.116f);
		FXR.SetActive (true);
		starR.GetComponent<Animation> ().Play ("quest_complete@iconhop 2");

	}
}

/*
 * Plays the level-up reveal each time the object is enabled. OnEnable hides the ribbon, window,
 * title, number and slate fade, then starts startseq. The coroutine shows the ribbon, the title
 * after 0.2 s and the number after another 0.2 s, each with its scale tween reset and played. The
 * window tween starts 1.35 s later, about 1.75 s after enabling.
 */
using UnityEngine;
using System.Collections;

public class LevelUp_Initialize : MonoBehaviour {

	public GameObject windowScale;
	public GameObject ribbonAnim;
	public GameObject levelTitle;
	public GameObject levelNumber;
	public GameObject starTab;
	public GameObject tab;
	public TweenScale levelTitleScale;
	public TweenScale levelNumberScale;
	public TweenScale windowScaleTween;
	public GameObject slateAnim;
	public GameObject starSlateAnim;
	public GameObject slateFadeObject;
	
	Vector3 pos = new Vector3( 0,-267.6f, -5);
	Vector3 scale = new Vector3 (0,0,1);
	
	public void OnEnable(){
		ribbonAnim.SetActive(false);
		windowScale.SetActive(false);
		levelTitle.SetActive(false);
		levelNumber.SetActive(false);
		slateFadeObject.SetActive (false);
		// Runs on every enable, so reopening the popup replays the whole sequence from the hidden
		// state.
		StartCoroutine(startseq());
	}
	
	public IEnumerator startseq() {
		ribbonAnim.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		levelTitle.SetActive(true);
		levelTitleScale.Reset();
		levelTitleScale.Play(true);
		yield return new WaitForSeconds(0.2f);
		levelNumber.SetActive(true);
		levelNumberScale.Reset();
		levelNumberScale.Play(true);
		yield return new WaitForSeconds(1.35f);
		windowScale.SetActive(true);
		windowScaleTween.Reset();
		// Set after Reset and before Play, so the window starts collapsed in x and y when its
		// tween begins.
		windowScale.transform.localScale = scale;
		windowScaleTween.Play(true);
	
	}
}

/*
 * Reveals five level-up stars in sequence on Start. Every star and its three scale effects are
 * hidden first, then starseq shows one star per delay seconds. Stars one, three and five also
 * start a scale effect and play the "Star Counter2" sound. Stars one and five also play the icon
 * hop.
 */
using UnityEngine;
using System.Collections;

public class LevelUp_Stars : MonoBehaviour {
	
	public float delay;
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;
	public GameObject star4;
	public GameObject star5;
	public GameObject starScale1;
	public GameObject starScale2;
	public GameObject starScale3;
	public GameObject iconHop;
	
	/// <summary>
	/// Start runs once for the component's lifetime, so disabling and re-enabling the object does
	/// not replay the stars.
	/// </summary>
	public void Start() {
		star1.SetActive(false);
		star2.SetActive(false); 
		star3.SetActive(false); 
		star4.SetActive(false); 
		star5.SetActive(false);
		starScale1.SetActive(false);
		starScale2.SetActive(false);
		starScale3.SetActive(false);
		StartCoroutine(starseq());
	}

	/// <summary>
	/// With delay 0.5, star 2 appears at 0.5 s and star 5 at 2.0 s. The final wait only holds the
	/// coroutine open for one more delay.
	/// </summary>
	public IEnumerator starseq() {
		star1.SetActive(true);
		starScale1.SetActive(true);
		star1.GetComponent<Animation> ().Play ();
		starScale1.GetComponent<Animation> ().Play ();
		AudioManager.PlaySound("Star Counter2");
		iconHop.GetComponent<Animation>().Play("iconHop");
		yield return new WaitForSeconds (delay);

		star2.SetActive(true);
		star2.GetComponent<Animation> ().Play ();
		yield return new WaitForSeconds (delay);
	
		star3.SetActive(true);
		star3.GetComponent<Animation> ().Play ();
		starScale2.SetActive(true);
		starScale2.GetComponent<Animation> ().Play ();
		AudioManager.PlaySound("Star Counter2");
		yield return new WaitForSeconds (delay);
	
		star4.SetActive(true);
		star4.GetComponent<Animation> ().Play ();
		yield return new WaitForSeconds (delay);
	
		iconHop.GetComponent<Animation>().Play("iconHop");
		star5.SetActive(true);
		starScale3.SetActive(true);
		star5.GetComponent<Animation> ().Play ();
		starScale3.GetComponent<Animation> ().Play ();
		AudioManager.PlaySound("Star Counter2");
		// Nothing follows this wait, so it adds no visible step.
		yield return new WaitForSeconds (delay);
		
	}
}

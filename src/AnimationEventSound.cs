/*
 * Plays the sound named in soundName at this object's position whenever PlayStartSound is called,
 * and does nothing while the name is empty.
 */
using UnityEngine;

public class AnimationEventSound : MonoBehaviour {

	public string soundName = string.Empty;
	
	public void PlayStartSound(){

		if(soundName != string.Empty){
			AudioManager.PlaySound(soundName,transform.position);
		}
		
	}
}

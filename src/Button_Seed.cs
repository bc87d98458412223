/*
 * World-UI seed button that registers for touch only on its first Start and opens the seed mode
 * bar when released.
 */
using UnityEngine;

public class Button_Seed : Touchable {

	bool inited;
	
	public void Start(){
		if(!inited){
			TouchRegister( "WorldUI" );
			gameObject.layer = 14;
			inited = true;
		}
	}
	
	public override bool TouchRelease(){
		AudioManager.PlaySound("bv_select");
		HUDManager.instance.ShowPopup("ModeBar_Seed", false, false);
		return true;
	}
	
	
}

/*
 * Base class for buttons inside a Rubberband_Scroller. A press stops the scroller, and a drag that
 * starts on a button is forwarded to the scroller as finger deltas, so the list still scrolls.
 * Start falls back to the grandparent's scroller. OnEnable refreshes the UI and registers for
 * touch; OnDisable unregisters.
 */
using UnityEngine;

public class Button_RubberBandBase : Button {
	
	public Vector2 lastFingerPos;
	public Rubberband_Scroller scroller;
	public int customButtonSize = -1;
	
	public override void Start(){
		if(this.scroller == null){
			if(this.transform.parent != null && this.transform.parent.parent != null){
				this.scroller = this.transform.parent.parent.GetComponent<Rubberband_Scroller>();
			}
		}
	}
	
	public override bool TouchPress(){
		this.scroller.StopMovement();
		base.TouchPress();
		return true;
	}
	
	public override void UpdateUI(){
		
	}
	
	
	public override void OnEnable(){
		this.UpdateUI();
		TouchRegister( this.usesTouchLayerName );
		
	}
	
	public override void OnDisable(){
		TouchUnregister();
	}
	
	
	public override void TouchDragStart(){
		this.lastFingerPos = GetTouchPos(true);
		
		
		if(Zone.instance != null){
			Zone.instance.SelectTouchable(null);
		}
		
		this.pressed = false;
		this.UpdateDisplay();
	}
	
	public override void TouchDrag(){
		Vector2 fingerPos = GetTouchPos(true);
		
		
		if(!scroller.isVertical){
			this.scroller.Drag(fingerPos.x - lastFingerPos.x);
		}else{
			// The vertical delta is last minus current, the reverse of the horizontal delta.
			this.scroller.Drag(lastFingerPos.y - GetTouchPos(true).y);
		}
		this.lastFingerPos = fingerPos;
	}
	
	public override void TouchDragRelease(Vector2 inPos){
		this.scroller.DragRelease();
	}
	
}

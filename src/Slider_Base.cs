using UnityEngine;

/// <summary>
/// A knob dragged along x between minX and maxX (relative to the slider) sets value from 0 to 1.
/// </summary>
public abstract class Slider_Base : Touchable
{
	public Transform knob;
	public float minX = -100f;
	public float maxX = 100f;
	public float value;

	public override void Start()
	{
		base.Start();
		draggable = true;
	}

	// Reads the value the slider shows and puts the knob there.
	public void InitSliderOnSelect()
	{
		value = Mathf.Clamp01(ReadValue());
		SetKnob();
	}

	protected abstract float ReadValue();

	protected abstract void ApplyValue();

	public override bool TouchPress()
	{
		MoveKnobToTouch();
		return true;
	}

	public override void TouchDrag()
	{
		MoveKnobToTouch();
	}

	private void MoveKnobToTouch()
	{
		float x = GetTouchPos(true).x - transform.position.x;
		value = Mathf.Clamp01((x - minX) / (maxX - minX));
		SetKnob();
		ApplyValue();
	}

	private void SetKnob()
	{
		if (knob != null)
		{
			knob.localPosition = new Vector3(Mathf.Lerp(minX, maxX, value), knob.localPosition.y, knob.localPosition.z);
		}
	}
}

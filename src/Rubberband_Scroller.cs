/*
 * Drives a scrolling strip of the buttons under buttonsGroup. RearrangeButtons lays the active
 * buttons end to end and records their total length in contentSize. Drag moves the strip directly.
 * After DragRelease, Update lets the strip coast and then springs it back inside the range from 0
 * to contentSize minus viewSize. Every change ends in ApplyScroll, which moves buttonsGroup itself
 * rather than each button.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scrolling row (or column) of buttons under buttonsGroup. Drags move it, a release lets it glide
/// on and slow down, and past either end it springs back.
/// </summary>
public class Rubberband_Scroller : MonoBehaviour
{
	public Transform buttonsGroup;
	public SpriteClipper spriteClipper;
	public bool isVertical = false;
	public bool draggable = true;
	public bool sortAscending = true;
	public float buttonSize = 150f;
	public float viewSize = 600f;
	public float friction = 5f;
	public float springiness = 10f;

	private float scrollPos;
	private float velocity;
	private float contentSize;
	private bool dragging;

	public void Drag(float inAmount)
	{
		if (!draggable)
		{
			return;
		}
		dragging = true;
		scrollPos += inAmount;
		// Turns this frame's move into units per second, so a 12 unit drag in a 0.02 s frame
		// leaves 600 for coasting. A zero frame time gives 0 instead of dividing by zero.
		velocity = Time.deltaTime > 0f ? inAmount / Time.deltaTime : 0f;
		ApplyScroll();
	}

	public void DragRelease()
	{
		dragging = false;
	}

	public void StopMovement()
	{
		velocity = 0f;
	}

	public void ResetScrolling()
	{
		scrollPos = 0f;
		velocity = 0f;
		dragging = false;
		ApplyScroll();
	}

	/// <summary>
	/// Lays the active buttons out in name order, each customButtonSize or buttonSize apart.
	/// </summary>
	public void RearrangeButtons()
	{
		List<Transform> buttons = new List<Transform>();
		foreach (Transform child in buttonsGroup)
		{
			if (child.gameObject.activeSelf)
			{
				buttons.Add(child);
			}
		}
		// Ordinal comparison of the names sets the order, so "B10" comes before "B2".
		buttons.Sort((a, b) => sortAscending ? string.CompareOrdinal(a.name, b.name) : string.CompareOrdinal(b.name, a.name));

		float pos = 0f;
		foreach (Transform button in buttons)
		{
			Button_RubberBandBase rubberButton = button.GetComponent<Button_RubberBandBase>();
			// A button's own customButtonSize wins only when it is above 0; otherwise the shared
			// buttonSize is used.
			float size = (rubberButton != null && rubberButton.customButtonSize > 0) ? rubberButton.customButtonSize : buttonSize;
			// Vertical strips run downward in negative y, so a positive scrollPos raises the group
			// and shows the later buttons.
			button.localPosition = isVertical ? new Vector3(0f, -pos, button.localPosition.z) : new Vector3(pos, 0f, button.localPosition.z);
			pos += size;
		}
		contentSize = pos;
		ApplyScroll();
	}

	void Update()
	{
		if (dragging)
		{
			return;
		}
		// Six 150 buttons in a 600 view give 900 - 600 = 300. Content no longer than the view
		// gives 0, so it cannot scroll.
		float maxPos = Mathf.Max(0f, contentSize - viewSize);
		if (scrollPos < 0f || scrollPos > maxPos)
		{
			// Past an end: spring back to it.
			float target = scrollPos < 0f ? 0f : maxPos;
			// With springiness 10 and a 0.02 s frame, each frame closes 20% of the gap: -50
			// becomes -40. Velocity is zeroed so coasting cannot fight the spring.
			scrollPos = Mathf.Lerp(scrollPos, target, Mathf.Clamp01(springiness * Time.deltaTime));
			velocity = 0f;
			if (Mathf.Abs(scrollPos - target) < 0.5f)
			{
				scrollPos = target;
			}
		}
		else if (velocity != 0f)
		{
			scrollPos += velocity * Time.deltaTime;
			// With friction 5 and a 0.02 s frame, speed falls 10% each frame (600 becomes 540)
			// until it drops below 1 and stops.
			velocity = Mathf.Lerp(velocity, 0f, Mathf.Clamp01(friction * Time.deltaTime));
			if (Mathf.Abs(velocity) < 1f)
			{
				velocity = 0f;
			}
		}
		ApplyScroll();
	}

	private void ApplyScroll()
	{
		if (buttonsGroup == null)
		{
			return;
		}
		Vector3 p = buttonsGroup.localPosition;
		buttonsGroup.localPosition = isVertical ? new Vector3(p.x, scrollPos, p.z) : new Vector3(-scrollPos, p.y, p.z);
	}
}

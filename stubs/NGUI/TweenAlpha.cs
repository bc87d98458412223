// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget on the same object, else of its renderer's material.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		float a = Mathf.Lerp(from, to, factor);
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
		{
			widget.alpha = a;
			return;
		}
		Renderer rend = GetComponent<Renderer>();
		if (rend != null && rend.material != null)
		{
			Color c = rend.material.color;
			c.a = a;
			rend.material.color = c;
		}
	}
}

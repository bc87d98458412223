using UnityEngine;

/// <summary>
/// Backdrop behind a modal popup: takes every touch that reaches it and fades its sprite in to
/// maxAlpha, or out and away after FadeOut.
/// </summary>
public class TouchBlocker : Touchable
{
	public exSprite sprite;

	public float maxAlpha = 0.4f;

	public float fadeSpeed = 2f;

	private bool fadingOut;

	public void Update()
	{
		if (sprite == null)
		{
			return;
		}

		float target = fadingOut ? 0f : maxAlpha;
		Color color = sprite.color;
		color.a = Mathf.MoveTowards(color.a, target, fadeSpeed * Time.deltaTime);
		sprite.color = color;

		if (fadingOut && color.a <= 0f)
		{
			fadingOut = false;
			TouchUnregister();
			gameObject.SetActive(false);
		}
	}

	public void FadeOut()
	{
		fadingOut = true;
	}

	public override bool TouchPress()
	{
		return true;
	}

	public override bool TouchRelease()
	{
		return true;
	}
}

/*
 * Text that rises and sways, then fades out and destroys itself.
 */
using UnityEngine;

public class FloatingText : MonoBehaviour
{
	public TextMesh spriteFont;

	private float cSinAngle;

	private float floatSpeed = 0.5f;

	private float sinSpeed = 6f;

	private float sinWidth = 0.3f;

	private float alpha = 1f;

	private float fadeOutTimer = 2f;

	private void Update()
	{
		// After 2 seconds, alpha drops by 2 per second, so the fade lasts about half a second
		// before the object is destroyed.
		if (fadeOutTimer <= 0f)
		{
			if (alpha <= 0f)
			{
				Object.Destroy(gameObject);
				return;
			}
			alpha -= 2f * Time.deltaTime;
			base.renderer.material.SetColor("_ColorTint", new Color(1f, 1f, 1f, alpha));
		}
		else
		{
			fadeOutTimer -= Time.deltaTime;
		}
		// The sway angle advances 6 degrees per frame, not per second, so one sway cycle takes 60
		// frames.
		cSinAngle += sinSpeed;
		if (cSinAngle > 360f)
		{
			cSinAngle -= 360f;
		}
		transform.position = new Vector3(transform.position.x + -sinWidth / 2f * Mathf.Sin(cSinAngle * Mathf.Deg2Rad) * Time.deltaTime, transform.position.y + floatSpeed * Time.deltaTime, transform.position.z);
	}
}

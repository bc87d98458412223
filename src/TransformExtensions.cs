/*
 * Edits across a transform's hierarchy; colour and layer changes start at the transform itself and
 * recurse, while shader and animation changes collect every descendant, inactive ones included.
 */
using UnityEngine;

public static class TransformExtensions
{
	// Colours every ex2D sprite under the transform, leaving the subtree of ignore as it is.
	public static void SetAllChildEX2DColors(this Transform trans, Color color, Transform ignore = null)
	{
		// This is checked first, so ignore and its whole subtree keep their colours.
		if (trans == ignore) {
			return;
		}
		foreach (exSpriteBase sprite in trans.GetComponents<exSpriteBase>()) {
			sprite.color = color;
		}
		for (int i = 0; i < trans.childCount; i++) {
			trans.GetChild(i).SetAllChildEX2DColors(color, ignore);
		}
	}

	// Depth first search of the whole hierarchy below the transform.
	public static Transform FindChildByName(this Transform trans, string name)
	{
		for (int i = 0; i < trans.childCount; i++) {
			Transform child = trans.GetChild(i);
			// The search is depth first, so a match under child 0 wins over a matching child 1;
			// the root's own name is never checked.
			if (child.name == name) {
				return child;
			}
			Transform found = child.FindChildByName(name);
			if (found != null) {
				return found;
			}
		}
		return null;
	}

	public static void SetAllChildLayers(this Transform trans, int layer)
	{
		trans.gameObject.layer = layer;
		for (int i = 0; i < trans.childCount; i++) {
			trans.GetChild(i).SetAllChildLayers(layer);
		}
	}

	public static void ReplaceAllChildShaders(this Transform trans, string fromShader, string toShader)
	{
		foreach (Renderer rend in trans.GetComponentsInChildren<Renderer>(true)) {
			if (rend.sharedMaterial != null && rend.sharedMaterial.shader != null && rend.sharedMaterial.shader.name == fromShader) {
				// Reading material gives the renderer its own copy, so other users of the shared
				// material keep their shader.
				rend.material.shader = Shader.Find(toShader);
			}
		}
	}

	public static void ResetAndPlayAllAnimations(this Transform trans)
	{
		foreach (Animation anim in trans.GetComponentsInChildren<Animation>(true)) {
			anim.Rewind();
			anim.Play();
		}
	}
}

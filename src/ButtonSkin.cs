using UnityEngine;

[System.Serializable]
public class ButtonSkin : ScriptableObject
{
	// hold all images here...
	public exAtlas iconAtlas;
	
	public Texture2D normalTex;
	public Texture2D disabledTex;
	public Texture2D pressedTex;
	
	// do the same for text too
	public Color normalLabelColor;
	public Color disabledLabelColor;
	public Color pressedLabelColor;
	
	public Vector3 pressedOffset;

	/// <summary>
	/// Button plays this sound on press unless its own audioTouchRelease is set.
	/// </summary>
	public string pressSound = "bv_buttonSelect";
}

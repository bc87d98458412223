// Stand-in for ex2D's exSprite: a sprite showing one element of an atlas; SetSprite takes the element's size.
using UnityEngine;

public class exSprite : exSpriteBase
{
	public exAtlas atlas;
	public int index = -1;

	public void SetSprite(exAtlas newAtlas, int newIndex, bool useTextureOffset)
	{
		atlas = newAtlas;
		index = newIndex;
		if (atlas != null && index >= 0 && index < atlas.elements.Count)
		{
			width = atlas.elements[index].width;
			height = atlas.elements[index].height;
		}
	}
}

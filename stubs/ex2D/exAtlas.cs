// Stand-in for ex2D's exAtlas: a texture with named elements, looked up by name.
using System.Collections.Generic;
using UnityEngine;

public class exAtlas : ScriptableObject
{
	[System.Serializable]
	public class Element
	{
		public string name = string.Empty;
		public float width;
		public float height;
	}

	public Texture2D texture;
	public List<Element> elements = new List<Element>();

	public int GetIndexByName(string name)
	{
		for (int i = 0; i < elements.Count; i++)
		{
			if (elements[i].name == name)
			{
				return i;
			}
		}
		return -1;
	}
}

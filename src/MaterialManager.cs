/*
 * Resolves materials from "group:name" ids. MaterialManager picks the group whose groupID equals
 * the part before the colon. That group returns its material whose name equals the part after the
 * colon. For example, "walls:brick" finds group "walls", then material "brick". A lookup that
 * finds nothing logs and returns null.
 */
using System;
using UnityEngine;

[Serializable]
public class MaterialGroup
{
	public string groupID;

	public Material[] Materials;

	public Material GetMaterialWithID(string inID)
	{
		char[] separator = new char[]
		{
			':'
		};
		string[] idParts = inID.Split(separator);
		// An id without a colon has only one part, so indexing part 1 throws
		// IndexOutOfRangeException.
		inID = idParts[1];
		Material[] materials = this.Materials;
		for (int i = 0; i < materials.Length; i++)
		{
			Material material = materials[i];
			if (material.name == inID)
			{
				return material;
			}
		}
		
		Debug.Log("ERROR: Unable to find Material for ID: " + inID);
		return null;
	}
}

[Serializable]
public class MaterialManager : MonoSingleton<MaterialManager>
{
	public Shader[] forceLoadShaders;

	public MaterialGroup[] MaterialGroups;

	public MaterialGroup GetMaterialGroupFromID(string inID)
	{
		char[] separator = new char[]
		{
			':'
		};
		string[] idParts = inID.Split(separator);
		string groupID = idParts[0];
		MaterialGroup[] materialGroups = this.MaterialGroups;
		
		for (int i = 0; i < materialGroups.Length; i++)
		{
			MaterialGroup materialGroup = materialGroups[i];
			if (materialGroup.groupID == groupID)
			{
				return materialGroup;
			}
		}
		
		Debug.Log("ERROR: Unable to find Material Group for ID: " + inID);
		return null;
	}

	public Material GetMaterialWithID(string inID)
	{
		// An unknown group yields null here, so the chained call throws NullReferenceException
		// instead of returning null.
		return this.GetMaterialGroupFromID(inID).GetMaterialWithID(inID);
	}
}

/*
 * Keeps a reference-counted cache of textures loaded through Unity's Resources.Load, keyed by
 * resource id. Each successful load raises the count and each unload lowers it, and a texture is
 * unloaded and removed from the cache when its count reaches zero. GetTextureWithID prefers a
 * "_LQ" variant at low quality and falls back to the plain id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LoadedTextureResource
{
	public string id;
	public Texture2D loadedTexture;
	/// <summary>
	/// Number of loads of this id not yet matched by an unload.
	/// </summary>
	public int refCount;
}

[Serializable]
public class TextureManager : MonoSingleton<TextureManager>
{
	public List<LoadedTextureResource> loadedTextures = new List<LoadedTextureResource>();
	
	public Texture2D GetTextureWithID(string inID)
	{
		if ( string.IsNullOrEmpty( inID ) ) {
			return null;
		}
		
		Texture2D result = null;

		// At low quality the "_LQ" id is tried first. If it loads, the cache entry is keyed by
		// that suffixed id, so a later unload must use the same id.
		if (MonoSingletonNoCreate<PlatformManager>.instance.qualityLevel <= PlatformQualityLevel.Low)
		{
			result = LoadTextureWithID(inID + "_LQ");
		}

		if (result == null)
		{
			result = LoadTextureWithID(inID);
		}

		if (result == null)
		{
			Debug.LogError("Failed to load texture resource " + inID);
		}

		return result;
	}
	
	public Texture2D LoadTextureWithID(string inID)
	{
		if (inID == string.Empty) return null;
		
		foreach (LoadedTextureResource loadedTextureResource in this.loadedTextures)
		{
			if (loadedTextureResource.id == inID)
			{
				// A cache hit still counts as a new reference, so every load needs a matching
				// UnloadTextureWithID.
				loadedTextureResource.refCount++;
				return loadedTextureResource.loadedTexture;
			}
		}
		
		Texture2D textureResource = (Texture2D)Resources.Load(inID);
		if (textureResource != null)
		{
			LoadedTextureResource loadedResource = new LoadedTextureResource
			{
				id = inID,
				refCount = 1,
				loadedTexture = textureResource
			};
			this.loadedTextures.Add(loadedResource);
			return loadedResource.loadedTexture;
		}
		return null;
	}
	
	public void UnloadTextureWithID(string inID)
	{
		if (inID == string.Empty) return;
		
		LoadedTextureResource loadedTextureResourceToRemove = null;
		foreach (LoadedTextureResource loadedTextureResource in this.loadedTextures)
		{
			if (loadedTextureResource.id == inID)
			{
				// The count is decremented for each entry with this id. At zero or below, the
				// asset is unloaded and the entry removed after the loop.
				loadedTextureResource.refCount--;
				if (loadedTextureResource.refCount <= 0)
				{
					Resources.UnloadAsset(loadedTextureResource.loadedTexture);
					loadedTextureResourceToRemove = loadedTextureResource;
				}
			}
		}
		if (loadedTextureResourceToRemove != null)
		{
			this.loadedTextures.Remove(loadedTextureResourceToRemove);
		}
	}
}

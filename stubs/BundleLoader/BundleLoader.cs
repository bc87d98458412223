// Stand-in for the asset bundle loader: Download fetches a bundle through WWW and hands back a handle whose state
// turns Success (with the bundle as 'asset') or Failure once the download ends. With caching on, a bundle already
// fetched from a URL in this run is handed out again without downloading.
using System.Collections.Generic;
using UnityEngine;

public enum BundleDownloadState { Downloading, Success, Failure }

public class BundleDownloadHandle
{
	readonly string url;
	readonly WWW www;
	readonly bool fromCache;
	readonly bool useCache;
	BundleDownloadState mState = BundleDownloadState.Downloading;
	AssetBundle mAsset;

	internal BundleDownloadHandle(string url, AssetBundle cached, bool useCache)
	{
		this.url = url;
		this.useCache = useCache;
		if (cached != null)
		{
			fromCache = true;
			mAsset = cached;
			mState = BundleDownloadState.Success;
		}
		else
		{
			www = new WWW(url);
		}
	}

	public bool IsCached()
	{
		return fromCache;
	}

	public BundleDownloadState state
	{
		get
		{
			if (mState == BundleDownloadState.Downloading && www.isDone)
			{
				mAsset = string.IsNullOrEmpty(www.error) ? AssetBundle.LoadFromMemory(www.bytes) : null;
				if (mAsset == null)
				{
					Debug.LogWarning("Bundle download failed: " + url + " " + www.error);
					mState = BundleDownloadState.Failure;
				}
				else
				{
					mState = BundleDownloadState.Success;
					if (useCache)
					{
						BundleLoader.Instance.cache[url] = mAsset;
					}
				}
			}
			return mState;
		}
	}

	public AssetBundle asset
	{
		get { return state == BundleDownloadState.Success ? mAsset : null; }
	}
}

public class BundleLoader
{
	static readonly BundleLoader instance = new BundleLoader();
	internal readonly Dictionary<string, AssetBundle> cache = new Dictionary<string, AssetBundle>();

	public static BundleLoader Instance
	{
		get { return instance; }
	}

	public BundleDownloadHandle Download(string url, bool useCache)
	{
		AssetBundle cached;
		if (!useCache || !cache.TryGetValue(url, out cached) || cached == null)
		{
			cached = null;
		}
		return new BundleDownloadHandle(url, cached, useCache);
	}
}

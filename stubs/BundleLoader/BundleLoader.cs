// Stand-in for the asset bundle loader: Download fetches a bundle through WWW and hands back a handle whose state
// turns Success (with the bundle as 'asset') or Failure once the download ends. With caching on, a downloaded bundle
// is kept on disk (BundleCache under Application.persistentDataPath, by its file name, which holds its version), and a
// later Download of that file, in this run or a later one, loads it from there without downloading.
using System.IO;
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
						Directory.CreateDirectory(Path.GetDirectoryName(BundleLoader.CachePath(url)));
						File.WriteAllBytes(BundleLoader.CachePath(url), www.bytes);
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

	public static BundleLoader Instance
	{
		get { return instance; }
	}

	public BundleDownloadHandle Download(string url, bool useCache)
	{
		return new BundleDownloadHandle(url, useCache ? AssetBundle.LoadFromFile(CachePath(url)) : null, useCache);
	}

	internal static string CachePath(string url)
	{
		return Path.Combine(Application.persistentDataPath, "BundleCache", Path.GetFileName(new System.Uri(url).AbsolutePath));
	}
}

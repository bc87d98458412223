using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The buddy list: the player's Facebook and Game Center friends, each marked with whether they
/// play (the gateway's "gB" answer gives their den's level). Friends lists are kept as the social
/// controls' caches, in PlayerPrefs as their expiry is (DataStateControl.UpdateTimeElapsedPlayerPref),
/// and buddy info is asked again every BI_EXPIRE_TIME seconds.
/// </summary>
public class BuddyControl : MonoSingleton<BuddyControl>
{
	// Seconds between buddy info updates, and before a friends list is fetched again.
	public static int BI_EXPIRE_TIME = 600;
	public static int FULL_LIST_EXPIRE_TIME = 3600;
	// 1 while the server turns profile pictures off.
	public static int SOCIAL_PROFILE_IMAGES_DISABLED = 0;

	public Texture2D defImage;
	public List<BVBuddy> buddyList;

	private List<FacebookPlayerObj> _facebookBuddies = new List<FacebookPlayerObj>();
	private List<GameCenterPlayerObj> _gameCenterBuddies = new List<GameCenterPlayerObj>();

	/// <summary>
	/// The social controls' caches start as the lists kept from the last start.
	/// </summary>
	public override void InitFromSingleton()
	{
		MonoSingletonNoCreate<FacebookControl>.instance.cachedBuddyList = keptCache("FacebookBuddyList");
		MonoSingletonNoCreate<GameCenterControl>.instance.cachedBuddyList = keptCache("GameCenterBuddyList");
	}

	public List<FacebookPlayerObj> facebookBuddies
	{
		set
		{
			_facebookBuddies = value;
			List<CachedSocialBuddy> cache = new List<CachedSocialBuddy>();
			foreach (FacebookPlayerObj player in value)
			{
				cache.Add(new CachedSocialBuddy(player.socialId, player.alias));
			}
			MonoSingletonNoCreate<FacebookControl>.instance.cachedBuddyList = cache;
			keepCache("FacebookBuddyList", cache);
			rebuildBuddyList();
		}
	}

	public List<GameCenterPlayerObj> gameCenterBuddies
	{
		set
		{
			_gameCenterBuddies = value;
			List<CachedSocialBuddy> cache = new List<CachedSocialBuddy>();
			foreach (GameCenterPlayerObj player in value)
			{
				cache.Add(new CachedSocialBuddy(player.socialId, player.alias));
			}
			MonoSingletonNoCreate<GameCenterControl>.instance.cachedBuddyList = cache;
			keepCache("GameCenterBuddyList", cache);
			rebuildBuddyList();
		}
	}

	public void PurgeFacebookCacheList()
	{
		_facebookBuddies = new List<FacebookPlayerObj>();
		keepCache("FacebookBuddyList", new List<CachedSocialBuddy>());
		rebuildBuddyList();
	}

	public void PurgeGameCenterCacheList()
	{
		_gameCenterBuddies = new List<GameCenterPlayerObj>();
		keepCache("GameCenterBuddyList", new List<CachedSocialBuddy>());
		rebuildBuddyList();
	}

	/// <summary>
	/// A cache as PlayerPrefs keeps it: one line a buddy, its social id and alias apart by a tab.
	/// </summary>
	private static void keepCache(string key, List<CachedSocialBuddy> cache)
	{
		List<string> lines = new List<string>();
		foreach (CachedSocialBuddy buddy in cache)
		{
			lines.Add(buddy.socialId + "\t" + buddy.alias);
		}
		PlayerPrefs.SetString(key, string.Join("\n", lines.ToArray()));
		PlayerPrefs.Save();
	}

	private static List<CachedSocialBuddy> keptCache(string key)
	{
		List<CachedSocialBuddy> cache = new List<CachedSocialBuddy>();
		foreach (string line in PlayerPrefs.GetString(key, string.Empty).Split('\n'))
		{
			string[] parts = line.Split('\t');
			if (parts.Length == 2)
			{
				cache.Add(new CachedSocialBuddy(parts[0], parts[1]));
			}
		}
		return cache;
	}

	public void SetBuddyIntervals()
	{
		IntervalControl.removeTimeCallBack(refreshBuddyInfo);
		IntervalControl.registerTimeCallBack(refreshBuddyInfo, BI_EXPIRE_TIME, false);
	}

	private void rebuildBuddyList()
	{
		buddyList = new List<BVBuddy>();
		foreach (FacebookPlayerObj player in _facebookBuddies)
		{
			addBuddy(player);
		}
		foreach (GameCenterPlayerObj player in _gameCenterBuddies)
		{
			addBuddy(player);
		}
		refreshBuddyInfo();
		SocialControl.RefreshBuddyListPopupUI();
	}

	private void addBuddy(SocialPlayerObj player)
	{
		if (string.IsNullOrEmpty(player.socialId))
		{
			return;
		}
		BVBuddy buddy = new BVBuddy();
		buddy.init(player);
		buddyList.Add(buddy);
	}

	private void refreshBuddyInfo(float deltaTime = 0)
	{
		if (buddyList == null || buddyList.Count == 0 || !InternetConnectionControl.canAttemptVolatileServerCall())
		{
			return;
		}
		System.Collections.ArrayList accounts = new System.Collections.ArrayList();
		foreach (BVBuddy buddy in buddyList)
		{
			accounts.Add(buddy.socialAccountType + ":" + buddy.socialId);
		}
		System.Collections.Hashtable dataObj = new System.Collections.Hashtable();
		dataObj["b"] = accounts;
		MonoSingletonNoCreate<NetworkControl>.instance.sendData("gB", dataObj, onBuddyInfo);
	}

	/// <summary>
	/// Reply "b": one {"sAt", "sId", "lvl"} for each buddy who has a den.
	/// </summary>
	private void onBuddyInfo(object dataObject = null, string binary = "")
	{
		Dictionary<string, object> reply = dataObject as Dictionary<string, object>;
		if (reply == null || !reply.ContainsKey("b") || !(reply["b"] is List<object>) || buddyList == null)
		{
			return;
		}
		foreach (object item in (List<object>)reply["b"])
		{
			Dictionary<string, object> info = item as Dictionary<string, object>;
			foreach (BVBuddy buddy in buddyList)
			{
				if (info != null && buddy.socialAccountType == info["sAt"].ToString() && buddy.socialId == info["sId"].ToString())
				{
					buddy.hasBVille = true;
					buddy.level = int.Parse(info["lvl"].ToString());
				}
			}
		}
		SocialControl.RefreshBuddyListPopupUI();
	}
}

/*
 * Holds, in static fields, who is playing and whose den is on screen.
 * SetCurrentUserDataFromSaveFile fills the player fields from a save, and ClearAllUserData empties
 * them. The social account helpers all go through GetSocialAccountByType, a linear search that
 * returns the first account of a type. Visiting is read only from the social id in
 * socialAccountOfPlayerBeingVisited. That field and bvIdOfUserWhoIsVisitingBuddy are left
 * untouched by both reset paths.
 */
using System.Collections.Generic;
using BVModels;

/// <summary>
/// Who is playing (bvId, save alias, social accounts) and whose den is being viewed when visiting
/// a buddy.
/// </summary>
public static class UserControl
{
	public static string bvIdOfCurrentPlayer = string.Empty;
	public static string saveAliasOfCurrentPlayer = string.Empty;
	public static string socialIdOfCurrentPlayer = string.Empty;
	public static string socialAccountTypeOfCurrentPlayer = "lu";
	public static List<SocialAccount> socialAccounts = new List<SocialAccount>();
	public static bool isLoadingExistingSocialAccountFromServer = false;

	/// <summary>
	/// The visitor's own bvId while visiting a buddy, so the main menu can bring them home.
	/// </summary>
	public static string bvIdOfUserWhoIsVisitingBuddy = string.Empty;
	/// <summary>
	/// IsVisitingBuddy looks only at this account's socialId, so a visit ends when that id becomes
	/// empty or the field becomes null.
	/// </summary>
	public static SocialAccount socialAccountOfPlayerBeingVisited = new SocialAccount();

	public static bool IsVisitingBuddy
	{
		get { return socialAccountOfPlayerBeingVisited != null && !string.IsNullOrEmpty(socialAccountOfPlayerBeingVisited.socialId); }
	}

	public static bool IsMyDen
	{
		get { return !IsVisitingBuddy; }
	}

	public static string SaveAliasOfDenBeingViewed
	{
		// While visiting, the alias shown is the visited account's userName, not a save alias.
		get { return IsMyDen ? saveAliasOfCurrentPlayer : socialAccountOfPlayerBeingVisited.userName; }
	}

	/// <summary>
	/// Forgets the current player; who is being visited and who is visiting stay.
	/// </summary>
	public static void ClearAllUserData()
	{
		bvIdOfCurrentPlayer = string.Empty;
		saveAliasOfCurrentPlayer = string.Empty;
		socialIdOfCurrentPlayer = string.Empty;
		socialAccountTypeOfCurrentPlayer = "lu";
		socialAccounts = new List<SocialAccount>();
		isLoadingExistingSocialAccountFromServer = false;
		MonoSingleton<DataStateControl>.instance.ClearLoadedState();
	}

	public static void SetCurrentUserDataFromSaveFile(GlobalStateSaveData saveFile)
	{
		GlobalState globalState = saveFile.globalState;
		bvIdOfCurrentPlayer = globalState.bvId;
		saveAliasOfCurrentPlayer = globalState.saveAlias;
		socialAccountTypeOfCurrentPlayer = string.IsNullOrEmpty(globalState.socialAccountType) ? "lu" : globalState.socialAccountType;
		socialIdOfCurrentPlayer = globalState.socialId;
		// Copies the save's list, so adding accounts here does not change the list held by
		// globalState.
		socialAccounts = new List<SocialAccount>(globalState.socialAccounts);
		MonoSingleton<DataStateControl>.instance.SetLoadedState(globalState);
	}

	public static SocialAccount GetSocialAccountByType(string accountType)
	{
		foreach (SocialAccount account in socialAccounts)
		{
			// Only the first account of a type is ever found, so a second account of the same type
			// that came from a save is never read or updated.
			if (account.accountType == accountType)
			{
				return account;
			}
		}
		return null;
	}

	public static string GetSocialAccountAliasByType(string accountType)
	{
		SocialAccount account = GetSocialAccountByType(accountType);
		return account == null ? string.Empty : account.userName;
	}

	public static bool isSocialAccountTypeLinked(string accountType)
	{
		return GetSocialAccountByType(accountType) != null;
	}

	public static bool VerifySocialAccount(string accountType)
	{
		SocialAccount account = GetSocialAccountByType(accountType);
		return account != null && !string.IsNullOrEmpty(account.socialId);
	}

	public static bool VerifySocialAccount(string accountType, string socialId)
	{
		SocialAccount account = GetSocialAccountByType(accountType);
		// An empty socialId never verifies, even when the stored id is empty too.
		return account != null && !string.IsNullOrEmpty(socialId) && account.socialId == socialId;
	}

	/// <summary>
	/// Adds or replaces the linked account of that type.
	/// </summary>
	public static void SetSocialAccount(string accountType, string socialId, string userName)
	{
		SocialAccount account = GetSocialAccountByType(accountType);
		if (account == null)
		{
			socialAccounts.Add(new SocialAccount(accountType, socialId, userName));
		}
		else
		{
			account.socialId = socialId;
			account.userName = userName;
		}
	}

	public static void UpdateAliasOfSocialAccount(string accountType, string userName, string socialId)
	{
		SocialAccount account = GetSocialAccountByType(accountType);
		// The alias changes only when the id still matches, so an alias arriving for a replaced
		// account is dropped. The parameter order here is userName before socialId, unlike
		// SetSocialAccount.
		if (account != null && account.socialId == socialId)
		{
			account.userName = userName;
		}
	}

	/// <summary>
	/// The server moved the den to a new local-only account: linked accounts are dropped.
	/// </summary>
	public static void SwitchFromSocialToLocalOnlyAccount(string newBvId)
	{
		bvIdOfCurrentPlayer = newBvId;
		socialAccountTypeOfCurrentPlayer = "lu";
		socialIdOfCurrentPlayer = string.Empty;
		// saveAliasOfCurrentPlayer is kept; only the ids and the account list are replaced.
		socialAccounts = new List<SocialAccount>();
		(GlobalDataControl.instance.dataManager as GlobalDataManager).updatePlayerInfo();
	}
}

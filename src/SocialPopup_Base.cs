using UnityEngine;

/// <summary>
/// Base of the popups about a social account: which account ("fb" or "gc"), its alias, id and
/// picture.
/// </summary>
public class SocialPopup_Base : Popup
{
	public string socialAccountType = string.Empty;
	public string socialAccountAlias = string.Empty;
	public string socialAccountId = string.Empty;
	public Texture2D socialAccountProfilePic;

	// The id given to the popup, else the signed-in Facebook player's.
	protected string getFaceBookSocialId()
	{
		if (!string.IsNullOrEmpty(socialAccountId))
		{
			return socialAccountId;
		}
		SocialProfile profile = MonoSingletonNoCreate<FacebookControl>.instance.profile;
		return profile == null ? string.Empty : profile.socialId;
	}

	// The id given to the popup, else the signed-in Game Center player's.
	protected string getGameCenterSocialId()
	{
		if (!string.IsNullOrEmpty(socialAccountId))
		{
			return socialAccountId;
		}
		SocialProfile profile = MonoSingletonNoCreate<GameCenterControl>.instance.profile;
		return profile == null ? string.Empty : profile.socialId;
	}
}

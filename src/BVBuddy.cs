using UnityEngine;

/// <summary>
/// One entry of the buddy list: a Facebook or Game Center friend, whether they have a den in the
/// game (hasBVille) and its level, as the gateway tells.
/// </summary>
public class BVBuddy
{
	public SocialPlayerObj socialPlayer;
	public bool hasBVille;
	public int level = -1;
	public Texture2D profilePic;
	public Button_BuddyItem buddyButton;

	public string socialAccountType { get { return socialPlayer.socialAccountType; } }
	public string socialId { get { return socialPlayer.socialId; } }
	public string alias { get { return socialPlayer.alias ?? string.Empty; } }
	public string displayName { get { return socialPlayer.displayName ?? socialPlayer.alias; } }

	/// <summary>
	/// Buddies with a den sort before those without.
	/// </summary>
	public string sortStr { get { return hasBVille ? "0_" : "1_"; } }

	public BVModels.SocialAccount socialAccount
	{
		get { return new BVModels.SocialAccount(socialAccountType, socialId, alias); }
	}

	public void init(SocialPlayerObj player)
	{
		socialPlayer = player;
	}

	/// <summary>
	/// The picture goes to the buddy's button once its social network has it.
	/// </summary>
	public void RequestProfilePic(BVModels.SocialAccount account)
	{
		if (profilePic != null)
		{
			updateProfilePic(profilePic);
		}
		else if (socialAccountType == SocialAccountType.Facebook)
		{
			MonoSingletonNoCreate<FacebookControl>.instance.LoadBuddyImage(socialId);
		}
		else if (socialAccountType == SocialAccountType.GameCenter)
		{
			MonoSingletonNoCreate<GameCenterControl>.instance.SetBuddyProfileImageIfExists(this);
		}
	}

	public void updateProfilePic(Texture2D texture)
	{
		profilePic = texture;
		if (buddyButton != null)
		{
			buddyButton.ReceiveProfileTexture(socialAccount, texture);
		}
	}
}

/*
 * Confirmation card for logging in, linking or unlinking a Facebook ("fb") or Game Center ("gc")
 * account. SetupPopup stores the account type, alias, ID, picture and popup type in fields
 * inherited from SocialPopup_Base. It must run before Show, because Show calls UpdateUI, which
 * reads those fields. UpdateUI picks the icon, name and ID, asks the platform's control for a
 * profile image, and sets the dialog strings for the popup type. The image arrives later through
 * GotFacebookProfileImage or GotGameCenterProfileImage, which replace the default icon.
 */
using UnityEngine;
using BVModels;

public class Popup_Confirm_Account : SocialPopup_Base
{
	public exSprite spriteUserIcon;
	public exSprite defaultUserIcon;

	public exSprite iconGC7;
	public exSprite iconGC6;
	public exSprite iconFB;

	public TextMesh labelUserName;
	public TextMesh labelDialogText;
	public TextMesh labelIsLoggedIn;

	public ConfirmAccountPopupType popupType = ConfirmAccountPopupType.LoginAccount;
	
	public override void Show()
	{
		base.Show();
		
		UpdateUI();
	}

	public override void UpdateUI()
	{
		string nameToShow = string.Empty;
		// The stored alias is the fallback name; the branches below may override it.
		if (!string.IsNullOrEmpty(socialAccountAlias))
		{
			nameToShow = socialAccountAlias;
		}

		// Account types other than "fb" and "gc" change no icons and request no image.
		if (socialAccountType == "fb")
		{
			iconFB.gameObject.SetActive(true);
			iconGC6.gameObject.SetActive(false);
			iconGC7.gameObject.SetActive(false);

			// Starts from the base class's Facebook ID. Login and link replace the ID and name
			// with the signed-in profile's values when those are non-empty. Unlink replaces both
			// with the linked account's values when such an account exists.
			string idToShow = getFaceBookSocialId();
			// NOTE: Facebook's display name might be null or empty if the user's name is not the same as their facebook username.
			if (popupType == ConfirmAccountPopupType.LoginAccount ||
				popupType == ConfirmAccountPopupType.LinkAccount)
			{
				if (!string.IsNullOrEmpty(MonoSingletonNoCreate<FacebookControl>.instance.profile.socialId))
				{
					idToShow = MonoSingletonNoCreate<FacebookControl>.instance.profile.socialId;
				}
				if (!string.IsNullOrEmpty(MonoSingletonNoCreate<FacebookControl>.instance.profile.name))
				{
					nameToShow = MonoSingletonNoCreate<FacebookControl>.instance.profile.name;
				}
			}
			else if (popupType == ConfirmAccountPopupType.UnLinkAccount)
			{
				SocialAccount account = UserControl.GetSocialAccountByType("fb");
				if (account != null)
				{
					idToShow = account.socialId;
					nameToShow = account.userName;
				}
			}

			// No image is requested when no ID is known, so the default icon stays.
			if (!string.IsNullOrEmpty(idToShow))
			{
				MonoSingletonNoCreate<FacebookControl>.instance.GetSocialAccountProfileImage(GotFacebookProfileImage, idToShow);
			}
		}
		else if (socialAccountType == "gc")
		{
			// Exactly one of the two Game Center icons is shown, chosen by useGC7Icon. The same
			// override rules as for Facebook apply below.
			iconGC7.gameObject.SetActive(MonoSingletonNoCreate<GameCenterControl>.instance.useGC7Icon);
			iconGC6.gameObject.SetActive(!MonoSingletonNoCreate<GameCenterControl>.instance.useGC7Icon);
			iconFB.gameObject.SetActive(false);
			string idToShow = getGameCenterSocialId();
			if (popupType == ConfirmAccountPopupType.LoginAccount ||
				popupType == ConfirmAccountPopupType.LinkAccount)
			{
				if (!string.IsNullOrEmpty(MonoSingletonNoCreate<GameCenterControl>.instance.profile.socialId))
				{
					idToShow = MonoSingletonNoCreate<GameCenterControl>.instance.profile.socialId;
				}
				if (!string.IsNullOrEmpty(MonoSingletonNoCreate<GameCenterControl>.instance.profile.name))
				{
					nameToShow = MonoSingletonNoCreate<GameCenterControl>.instance.profile.name;
				}
			}
			else if (popupType == ConfirmAccountPopupType.UnLinkAccount)
			{
				SocialAccount account = UserControl.GetSocialAccountByType("gc");
				if (account != null)
				{
					idToShow = account.socialId;
					nameToShow = account.userName;
				}
			}

			if (!string.IsNullOrEmpty(idToShow))
			{
				MonoSingletonNoCreate<GameCenterControl>.instance.GetSocialAccountProfileImage(GotGameCenterProfileImage, idToShow);
			}
		}

		//NOTE: Currently user name can just hold upto 18 characters
		labelUserName.text = SocialControl.GetAdjustedSocialAlias(nameToShow, 18);

		// A picture passed to SetupPopup is shown at once. Otherwise the default icon stays until
		// a download callback supplies a texture.
		if (socialAccountProfilePic != null)
		{
			spriteUserIcon.gameObject.SetActive(true);
			defaultUserIcon.gameObject.SetActive(false);
			spriteUserIcon.gameObject.GetComponent<Renderer>().material.mainTexture = socialAccountProfilePic;
		}
		else
		{
			defaultUserIcon.gameObject.SetActive(true);
			spriteUserIcon.gameObject.SetActive(false);
		}

		// Every popup type sets both labels. Link and unlink insert the full account-type name
		// into their format string.
		if (popupType == ConfirmAccountPopupType.LoginAccount)
		{
			labelIsLoggedIn.text = LocalizationData.GetString("4208");
			labelDialogText.text = LocalizationData.GetString("4305");
		}
		else if (popupType == ConfirmAccountPopupType.LinkAccount)
		{
			labelIsLoggedIn.text = LocalizationData.GetString("4208");
			labelDialogText.text = string.Format(LocalizationData.GetString("4306"), SocialAccountType.GetFullName(socialAccountType));
		}
		else if (popupType == ConfirmAccountPopupType.UnLinkAccount)
		{
			labelIsLoggedIn.text = LocalizationData.GetString("4307");
			labelDialogText.text = string.Format(LocalizationData.GetString("4308"), SocialAccountType.GetFullName(socialAccountType));
		}
	}

	/// <summary>
	/// Ignores a null texture, and does nothing if the sprite no longer exists.
	/// </summary>
	void GotFacebookProfileImage (Texture2D texture = null)
	{
		if (texture != null && spriteUserIcon != null)
		{
			defaultUserIcon.gameObject.SetActive(false);
			spriteUserIcon.gameObject.SetActive(true);
			spriteUserIcon.gameObject.GetComponent<Renderer>().material.mainTexture = texture;
		}
	}

	void GotGameCenterProfileImage (Texture2D texture = null)
	{
		if (texture != null && spriteUserIcon != null)
		{
			defaultUserIcon.gameObject.SetActive(false);
			spriteUserIcon.gameObject.SetActive(true);
			spriteUserIcon.gameObject.GetComponent<Renderer>().material.mainTexture = texture;
		}
	}

	public void SetupPopup(string inSocialAccountType, string inSocialAccountAlias, string inSocialAccountId, Texture2D inSocialAccountProfilePic, ConfirmAccountPopupType inPopupType)
	{
		Debug.Log("Set Up Popup: ");
		socialAccountType = inSocialAccountType;
		socialAccountAlias = inSocialAccountAlias;
		socialAccountId = inSocialAccountId;
		socialAccountProfilePic = inSocialAccountProfilePic;
		popupType = inPopupType;
		Debug.Log("Name: " + inSocialAccountAlias);
		Debug.Log("ID: " + inSocialAccountId);
	}
}

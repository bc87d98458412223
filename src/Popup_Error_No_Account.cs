/*
 * Error popup for a social account. Show loads localized string 4170, wraps it to 600 units, then
 * calls UpdateUI. UpdateUI fills the user name and requests a profile picture from Facebook or
 * Game Center, depending on socialAccountType. The picture arrives through a callback that puts it
 * on the icon sprite and activates it.
 */
using UnityEngine;

public class Popup_Error_No_Account : SocialPopup_Base 
{
	public exSprite spriteUserIcon;
    public TextMesh labelUserName;
    public TextMesh labelErrorMessage;

	public override void Show() {
		base.Show();

        labelErrorMessage.text = LocalizationData.GetString("4170");
        labelErrorMessage.text = WordWrap.WrapText(labelErrorMessage.text, labelErrorMessage, 600);
        UpdateUI();
	}
	
	public override void UpdateUI()
    {
        // Only "fb" and "gc" are handled; any other account type leaves the name label and icon
        // untouched.
        if (socialAccountType == "fb") {
            labelUserName.text = SocialControl.GetAdjustedSocialAlias(MonoSingletonNoCreate<FacebookControl>.instance.profile.name);
            string facebookId = getFaceBookSocialId();
            // The image request is skipped when no social id is available, so the icon keeps
            // whatever state it had.
            if (!string.IsNullOrEmpty(facebookId)) {
                MonoSingletonNoCreate<FacebookControl>.instance.GetSocialAccountProfileImage(GotFacebookProfileImage, facebookId);
            }
        } else if (socialAccountType == "gc") {
            labelUserName.text = SocialControl.GetAdjustedSocialAlias(MonoSingletonNoCreate<GameCenterControl>.instance.profile.name);
            string gameCenterId = getGameCenterSocialId();
            if (!string.IsNullOrEmpty(gameCenterId)) {
                MonoSingletonNoCreate<GameCenterControl>.instance.GetSocialAccountProfileImage(GotGameCenterProfileImage, gameCenterId);
            }
        }
	}
    
    /// <summary>
    /// Image callback; a null texture leaves the icon sprite exactly as it was, and the Game Center
    /// callback below behaves the same way.
    /// </summary>
    void GotFacebookProfileImage(Texture2D texture = null) {
	    if (texture != null) {
            spriteUserIcon.gameObject.GetComponent<Renderer>().material.mainTexture = texture;
            spriteUserIcon.gameObject.SetActive(true);
	    }
	}

	void GotGameCenterProfileImage(Texture2D texture = null) {
	    if (texture != null) {
            spriteUserIcon.gameObject.GetComponent<Renderer>().material.mainTexture = texture;
            spriteUserIcon.gameObject.SetActive(true);
	    }
	}
    
    public override void Hide() {
        base.Hide();

    }

    public override void ButtonRelease(string inAction) {
        base.ButtonRelease(inAction);
    }

    public void listenForClose() {

    }

    public override void Exit_Popup() {
        base.Exit_Popup();
    }
}

/*
 * Shows a logout notice for a social account: the localized message gets the account's display
 * name and only the matching icon is turned on.
 */
using System;
using UnityEngine;

public class Popup_Notice_LogOut : SocialPopup_Base
{
	public exSprite iconGC7;

	public exSprite iconGC6;

	public exSprite iconFB;

	public TextMesh labelMessage;

	public override void Show()
	{
		base.Show();
		UpdateUI();
	}

	public override void Hide()
	{
		base.Hide();
	}

	public override void UpdateUI()
	{
		switch (socialAccountType)
		{
		case "fb":
			labelMessage.text = string.Format(LocalizationData.GetString("4202"), "Facebook");
			// Literal backslash-n sequences in the localized text become real line breaks.
			labelMessage.text = labelMessage.text.Replace("\\n", "\n");
			iconGC7.gameObject.SetActive(false);
			iconGC6.gameObject.SetActive(false);
			iconFB.gameObject.SetActive(true);
			break;
		case "gc":
			labelMessage.text = string.Format(LocalizationData.GetString("4202"), "GameCenter");
			labelMessage.text = labelMessage.text.Replace("\\n", "\n");
			// For GameCenter, useGC7Icon picks which of the two icons shows. Any other account
			// type leaves the label and icons as they were.
			iconGC7.gameObject.SetActive(MonoSingletonNoCreate<GameCenterControl>.instance.useGC7Icon);
			iconGC6.gameObject.SetActive(!MonoSingletonNoCreate<GameCenterControl>.instance.useGC7Icon);
			iconFB.gameObject.SetActive(false);
			break;
		}
	}
}

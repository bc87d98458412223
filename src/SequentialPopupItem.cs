using System;
using UnityEngine;

/// <summary>
/// One queued popup: its kind and what it shows, and the quest, gift or value it pays out.
/// </summary>
public class SequentialPopupItem
{
	public int guid = -1;
	public SequentialPopupType seqType;
	public string titleText = string.Empty;
	public string dialogText = string.Empty;
	public string buttonText = string.Empty;
	public string analyticURI = string.Empty;
	public string yesNoOption = string.Empty;
	public int value;
	/// <summary>What a gift pays: the item's value, which the save keeps, so a restored gift pays the same.</summary>
	public int giftCount
	{
		get { return value; }
		set { this.value = value; }
	}
	public QuestDef questDef;
	public GiftDef giftDef;
	public Texture2D iconTexture;
	public ButtonResponder targetResponder;
	public Action okReleasedCallback;
	public bool closeOnOkReleased = true;
	public bool hideButtons;
	public bool saveMe = true;
	public bool hasBeenShown;

	/// <summary>
	/// Gives the item the next popup GUID unless it already has one.
	/// </summary>
	public void Init(bool forceInit)
	{
		if (guid <= 0)
		{
			guid = ++MonoSingletonNoCreate<NetworkControl>.instance.guidControl.lastAssignedPopUpGUID;
		}
	}
}

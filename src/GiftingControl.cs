using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gifts between buddies. Received gifts come as server messages and show as popups once the game
/// is loaded; a buddy can be gifted once until the server's blacklist says otherwise; star awards
/// from the server become star gifts to share.
/// </summary>
public class GiftingControl : MonoSingletonNoCreate<GiftingControl>
{
	private List<Dictionary<string, object>> _receivedGifts = new List<Dictionary<string, object>>();
	private HashSet<string> _permissionsBlackList = new HashSet<string>();

	public void Reset()
	{
		_receivedGifts.Clear();
		_permissionsBlackList.Clear();
	}

	/// <summary>
	/// A gift message: "gT" gift type, "gA" amount, "fAl" the sender's name.
	/// </summary>
	public void addGift(Dictionary<string, object> gift)
	{
		_receivedGifts.Add(gift);
	}

	/// <summary>
	/// Stars the server gives the player to hand on to buddies.
	/// </summary>
	public void addAward(int starGifts)
	{
		SequentialPopupItem item = new SequentialPopupItem();
		item.seqType = SequentialPopupType.StarGiftToShare;
		item.value = starGifts;
		item.giftCount = starGifts;
		item.dialogText = starGifts.ToString();
		MonoSingleton<SequentialPopupManager>.instance.QueuePopupItem(item, false);
	}

	public void processGifts()
	{
		foreach (Dictionary<string, object> gift in _receivedGifts)
		{
			SequentialPopupItem item = new SequentialPopupItem();
			item.seqType = (gift.ContainsKey("gT") && gift["gT"].ToString() == "Gem") ? SequentialPopupType.GemsGiftFromFriend : SequentialPopupType.StarGiftFromFriend;
			item.giftCount = gift.ContainsKey("gA") ? int.Parse(gift["gA"].ToString()) : 1;
			item.dialogText = gift.ContainsKey("fAl") ? gift["fAl"].ToString() : string.Empty;
			MonoSingleton<SequentialPopupManager>.instance.QueuePopupItem(item, false);
		}
		_receivedGifts.Clear();
	}

	/// <summary>
	/// The buddies ("type:id") that can't be gifted now.
	/// </summary>
	public void setGiftingPermissionsBlackList(List<object> blackList)
	{
		_permissionsBlackList.Clear();
		foreach (object account in blackList)
		{
			_permissionsBlackList.Add(account.ToString());
		}
	}

	public bool canGiftToPlayer(string socialAccountType, string socialId)
	{
		return !_permissionsBlackList.Contains(socialAccountType + ":" + socialId);
	}

	public void addToPermissionsBlackList(string socialAccountType, string socialId)
	{
		_permissionsBlackList.Add(socialAccountType + ":" + socialId);
	}

	/// <summary>
	/// Sends star gifts from the player's stock; they come back if the server refuses.
	/// </summary>
	public void sendGift(string socialAccountType, string socialId, GiftTypes giftType, int amount)
	{
		PlayerData.instance.AddStarGifts(-amount);
		Hashtable dataObj = new Hashtable();
		dataObj["tSat"] = socialAccountType;
		dataObj["tSid"] = socialId;
		dataObj["gT"] = giftType.ToString();
		dataObj["gA"] = amount;
		MonoSingletonNoCreate<NetworkControl>.instance.sendData("sG", dataObj, delegate(object dataObject, string binary)
		{
			Dictionary<string, object> reply = dataObject as Dictionary<string, object>;
			if (reply == null || !reply.ContainsKey("s") || !(bool)reply["s"])
			{
				Debug.LogWarning("Gift to " + socialAccountType + ":" + socialId + " was not sent");
				PlayerData.instance.AddStarGifts(amount);
				_permissionsBlackList.Remove(socialAccountType + ":" + socialId);
			}
		});
	}
}

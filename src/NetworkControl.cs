using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Client of the game's gateway (ConfControl.gatewayURL). Each command is a POST with the fields
/// c (command), pId (the current player's bvId, the visitor's during a buddy visit), sesId (this start's SceneControl.sessionId)
/// and d (the command's data as JSON); the reply is a
/// JSON object whose "s" tells success. Messages the server queued for the client come along as
/// "cM" and go to ServerMessagesControl. A reply goes to callBack; when the gateway can't be
/// reached, failCallBack gets {"s": false} (callBack when there is no failCallBack).
/// </summary>
public class NetworkControl : MonoSingletonNoCreate<NetworkControl>
{
	public GUIDControl guidControl = new GUIDControl();

	/// <summary>
	/// Folder of the asset bundle files; a bundle's URL is this plus its file name.
	/// </summary>
	public string assetBundleURL
	{
		get { return ConfControl.assetURL + "/" + ConfControl.versionFolder + "/bundles/"; }
	}

	public void Reset()
	{
		StopAllCoroutines();
		guidControl = new GUIDControl();
	}

	//--- Commands -------------------------------------------------------

	public void requestGUIDBlock(string guidType, int lastAssigned, int count, delegateNetworkData callBack)
	{
		send("gGuid", new Dictionary<string, object>() { { "t", guidType }, { "l", lastAssigned }, { "n", count } }, callBack, null);
	}

	/// <summary>
	/// Reply "r": "sAnE" when no den is linked to the account, "sAaE" with "stST" (the den's
	/// identity, see SocialTTIdentity) when one is.
	/// </summary>
	public void doesSocialAccountExist(string socialAccountType, string socialId, delegateNetworkData callBack, delegateNetworkData failCallBack)
	{
		send("dSAE", new Dictionary<string, object>() { { "sAt", socialAccountType }, { "sId", socialId } }, callBack, failCallBack);
	}

	/// <summary>
	/// Links the current den to the account. A reply with "lpTa" links it here too; "fR": "sALifAe"
	/// tells the account is linked to another den.
	/// </summary>
	public void linkAccountToSocial(string socialAccountType, string socialId, string alias, delegateNetworkData callBack, delegateNetworkData failCallBack)
	{
		delegateNetworkData onReply = delegate(object dataObject, string binary)
		{
			Dictionary<string, object> reply = dataObject as Dictionary<string, object>;
			if (isSuccess(reply) && reply.ContainsKey("lpTa"))
			{
				UserControl.SetSocialAccount(socialAccountType, socialId, alias);
			}
			if (callBack != null)
			{
				callBack(dataObject, binary);
			}
		};
		send("lATS", new Dictionary<string, object>() { { "sAt", socialAccountType }, { "sId", socialId }, { "sAl", alias } }, onReply, failCallBack);
	}

	/// <summary>
	/// Unlinks the account: "sAtUn" names the account type removed; "sAtTloc" with "sAtnLoc" moves
	/// the den to a new local-only bvId.
	/// </summary>
	public void unlinkSocialAccount(string socialAccountType, string socialId, delegateNetworkData callBack, delegateNetworkData failCallBack)
	{
		delegateNetworkData onReply = delegate(object dataObject, string binary)
		{
			Dictionary<string, object> reply = dataObject as Dictionary<string, object>;
			if (isSuccess(reply) && reply.ContainsKey("sAtUn"))
			{
				UserControl.socialAccounts.Remove(UserControl.GetSocialAccountByType(reply["sAtUn"].ToString()));
			}
			if (callBack != null)
			{
				callBack(dataObject, binary);
			}
		};
		send("uSA", new Dictionary<string, object>() { { "sAt", socialAccountType }, { "sId", socialId } }, onReply, failCallBack);
	}

	/// <summary>
	/// Reply "sABi": awards available now, "sAsUnA": seconds until the next one.
	/// </summary>
	public void getScreenshotAwardStatus(delegateNetworkData callBack, delegateNetworkData failCallBack)
	{
		send("gSAS", new Dictionary<string, object>(), callBack, failCallBack);
	}

	/// <summary>
	/// The server grants the award as a client message (share screenshot bonus).
	/// </summary>
	public void getScreenshotAward(delegateNetworkData callBack, delegateNetworkData failCallBack)
	{
		send("gSA", new Dictionary<string, object>(), callBack, failCallBack);
	}

	/// <summary>
	/// Reply "aV": asset name to version.
	/// </summary>
	public void reloadAssetBundles(delegateNetworkData callBack, delegateNetworkData failCallBack)
	{
		send("rAB", new Dictionary<string, object>(), callBack, failCallBack);
	}

	/// <summary>
	/// Stores a saved state of the current player on the server under its name, with the player's level (shown to buddies).
	/// </summary>
	public void saveState(string stateName, string state, int level, delegateNetworkData callBack, delegateNetworkData failCallBack)
	{
		send("sS", new Dictionary<string, object>() { { "n", stateName }, { "st", state }, { "lvl", level } }, callBack, failCallBack);
	}

	/// <summary>
	/// Reply "st": the state last saved under the name, by the current player or by the buddy given; "s" false when there is none.
	/// </summary>
	public void loadState(string stateName, delegateNetworkData callBack, delegateNetworkData failCallBack, BVModels.SocialAccount buddy = null)
	{
		Dictionary<string, object> data = new Dictionary<string, object>() { { "n", stateName } };
		if (buddy != null)
		{
			data["sAt"] = buddy.accountType;
			data["sId"] = buddy.socialId;
		}
		send("lS", data, callBack, failCallBack);
	}

	/// <summary>
	/// Any command with its data; the form batches send with (delegateNetworkSendData).
	/// </summary>
	public void sendData(string command, Hashtable dataObj, delegateNetworkData callBack)
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		if (dataObj != null)
		{
			foreach (DictionaryEntry entry in dataObj)
			{
				data[entry.Key.ToString()] = entry.Value;
			}
		}
		send(command, data, callBack, null);
	}

	//--- Transport ------------------------------------------------------

	private static bool isSuccess(Dictionary<string, object> reply)
	{
		return reply != null && reply.ContainsKey("s") && reply["s"] is bool && (bool)reply["s"];
	}

	private void send(string command, Dictionary<string, object> data, delegateNetworkData callBack, delegateNetworkData failCallBack)
	{
		StartCoroutine(post(command, data, callBack, failCallBack));
	}

	private IEnumerator post(string command, Dictionary<string, object> data, delegateNetworkData callBack, delegateNetworkData failCallBack)
	{
		WWWForm form = new WWWForm();
		form.AddField("c", command);
		form.AddField("pId", UserControl.IsVisitingBuddy ? UserControl.bvIdOfUserWhoIsVisitingBuddy : UserControl.bvIdOfCurrentPlayer);
		form.AddField("sesId", SceneControl.sessionId.ToString());
		form.AddField("d", System.Text.Json.JsonSerializer.Serialize(data));
		Debug.Log("NetworkControl: " + command + " -> " + ConfControl.gatewayURL);
		WWW www = new WWW(ConfControl.gatewayURL, form);
		yield return www;

		Dictionary<string, object> reply = null;
		if (string.IsNullOrEmpty(www.error))
		{
			reply = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
		}
		InternetConnectionControl.setConnected(reply != null);
		if (reply == null)
		{
			Debug.LogWarning("NetworkControl: " + command + " failed: " + (string.IsNullOrEmpty(www.error) ? www.text : www.error));
			Dictionary<string, object> failReply = new Dictionary<string, object>() { { "s", false } };
			delegateNetworkData onFail = (failCallBack != null) ? failCallBack : callBack;
			if (onFail != null)
			{
				onFail(failReply, string.Empty);
			}
			yield break;
		}

		if (reply.ContainsKey("cM") && reply["cM"] is List<object> && MonoSingletonNoCreate<ServerMessagesControl>.instance != null)
		{
			MonoSingletonNoCreate<ServerMessagesControl>.instance.queueClientMessages((List<object>)reply["cM"]);
			MonoSingletonNoCreate<ServerMessagesControl>.instance.RequestParseMessages();
		}
		if (callBack != null)
		{
			callBack(reply, www.text);
		}
	}
}

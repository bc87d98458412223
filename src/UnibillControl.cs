using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Wraps Unibill purchases. It reconciles store prices with local item definitions and grants stars
/// or gems on completion.
/// </summary>
public class UnibillControl : MonoSingleton< UnibillControl >
{
	/// <summary>
	/// Set per purchase in PurchaseProduct and read only by OnReceipt.
	/// </summary>
	private System.Action< bool > _purchaseCallBack;
	public static bool isAttemptingPurchase = false;
	/// <summary>
	/// Static, so readiness is shared. OnBillerReady sets it, and each reported critical error
	/// clears it.
	/// </summary>
	private static bool _unibillerInitailized = false;

	private PurchasableItem[] _items;
	private string[] _receipts;

	public void Initialize(System.Action callBack)
	{
		// Kept across scene loads so the Unibill event handlers stay attached.
		DontDestroyOnLoad(this);
		addListeners();
		// try initializing, but pass null so it will not load any inventory items, we manage those ourselves
		Unibiller.Initialise (null);
		// Runs right away; billing readiness arrives later through OnBillerReady.
		callBack();
	}
		
	private void addListeners()
	{
		Unibiller.onBillerReady += OnBillerReady;
		Unibiller.onTransactionsRestored += OnTransactionsRestored;
		Unibiller.onPurchaseCancelled += OnCancelled;
		Unibiller.onPurchaseFailed += OnFailed;
		Unibiller.onPurchaseComplete += OnPurchased;
	}

	private void removeListeners()
	{
		Unibiller.onBillerReady -= OnBillerReady;
		Unibiller.onTransactionsRestored -= OnTransactionsRestored;
		Unibiller.onPurchaseCancelled -= OnCancelled;
		Unibiller.onPurchaseFailed -= OnFailed;
		Unibiller.onPurchaseComplete -= OnPurchased;
	}

	/// <summary>
	/// Any state other than CRITICAL_ERROR counts as ready and triggers the product price sync.
	/// </summary>
	private void OnBillerReady(UnibillState i_state)
	{
		Debug.Log ("onBillerReady: " + i_state);
		_unibillerInitailized = true;
		if (i_state == UnibillState.CRITICAL_ERROR)
		{
			// Unibiller initialization error. This could indicate that your listed SKUs are incorrect
			// or that you are trying to validate a purchase while offline.
			foreach (UnibillError e in Unibiller.Errors)
			{
				Debug.LogError (e.ToString ());
				_unibillerInitailized = false;
			}
		}
		else
		{
			Initialization();
		}
	}

	private void Initialization()
	{
		_items = Unibiller.AllPurchasableItems;
		productListReceived(_items);
	}

	private void OnTransactionsRestored (bool i_success)
	{
		Debug.Log ("onTransactionsRestored: " + i_success);
		// Prompted by the user; restore is complete.
		// If i_success is true, you may wish to disable
		// your Restore function.
	}
	
	private void OnCancelled (PurchasableItem i_item)
	{
		Debug.Log ("purchase cancelled: " + i_item.name);
		PurchaseCancelledHidePopup();
	}
	
	private void OnFailed (PurchasableItem i_item)
	{
		Debug.Log ("purchase failed : " + i_item.name);
		PurchaseFailedPopup();
	}
	
	// This is called when an attempt to purchase a product has completed.
	private void OnPurchased (PurchasableItem i_item)
	{
		delegateNetworkData networkCallback = new delegateNetworkData(OnReceipt);

		Debug.Log ("UnibillControl: name=" + i_item.name + "  id=" + i_item.Id);

		string receipt = GetLastestReceipt();

		Debug.Log ("UnibilControl: receipt= " + receipt);

		string itemId = "itemId";
		Debug.Log ("UnibillControl: UNKNOWN System");
		itemId = "unknownItemId";

		// Grants by the store item id, which GetItemDefWithAppleID matches against the item
		// definitions.
		OnPurchaseSuccess(i_item.Id, itemId);
	}

	/// <summary>
	/// Handles a server receipt check. Missing keys keep their defaults, so a null response falls
	/// through to the generic failure popup. Every result except "s" shows the failure popup, and
	/// the callback gets true only for "s".
	/// </summary>
	private void OnReceipt(object dataObject = null, string binary="")
	{
		Dictionary< string, object > data = (Dictionary< string, object >)dataObject;

		string result = "failure";
		string productId = "invalid";
		string itemId = "invalid";
		if(data != null)
		{
			if(data.ContainsKey("r") && data["r"] != null)
			{
				result = (string)data["r"];
			}
			if(data.ContainsKey("iapPd") && data["iapPd"] != null)
			{
				productId = (string)data["iapPd"];
			}
			if(data.ContainsKey("iapIid") && data["iapIid"] != null)
			{
				itemId = (string)data["iapIid"];
			}
		}
		Debug.Log("*** ON RECEIPT *** result=" + result + " prodId=" + productId);
		if(result == "s")
		{
			Debug.Log("*** Successful purchase of prodId=" + productId + "  itemId=" + itemId);

			// this success call will show the Successful Purchase popup
			OnPurchaseSuccess(productId, itemId);
		}
		else if(result == "iapE")
		{

			long errorNumber = -1;
			string errorString = "invalid";
			if(data.ContainsKey("eN") && data["eN"] != null)
			{
				// eN must arrive as a boxed long; an int value would make this unboxing cast
				// throw.
				errorNumber = (long)data["eN"];
			}
			if(data.ContainsKey("eS") && data["eS"] != null)
			{
				errorString = (string)data["eS"];
			}
			Debug.Log("*** Http error on purchase of prodId=" + productId + " errNo=" + errorNumber + " errStr=" + errorString);
			PurchaseFailedPopup();
		}
		else if(result == "iapAe")
		{
			long errorCode = -1;
			if(data.ContainsKey("iapEc") && data["iapEc"] != null)
			{
				// Same rule: iapEc must be a boxed long.
				errorCode = (long)data["iapEc"];
			}
			Debug.Log("*** Http error on purchase of prodId=" + productId + " errCode=" + errorCode);
			PurchaseFailedPopup();
		}
		else if(result == "iapNe")
		{
			Debug.Log("*** Potential hacker alert! prodId=" + productId + " belongs to another user!");
			PurchaseFailedPopup();
		}
		else if(result == "iapPs")
		{
			Debug.Log("*** Potential hacker alert! User is trying to re-use an old purchase!");
			PurchaseFailedPopup();
		}
		else
		{
			Debug.Log("Generic failure!");
			PurchaseFailedPopup();
		}

		if(_purchaseCallBack != null)
		{
			_purchaseCallBack(result == "s");
		}
	}

	private void OnPurchaseSuccess(string prodId, string itemId)
	{
		PurchaseGiveToPlayer (prodId);
		PurchaseSuccessfulPopup ();

		LoggingControl.logInAppPurchases (itemId, prodId);
	}

	private string GetLastestReceipt()
	{
		// The newest receipt is the last entry. An unset array gives an empty string.
		return (_receipts == null ? string.Empty : _receipts [_receipts.Length - 1]);
	}

	/// <summary>
	/// Call this function when a player purchases a product
	/// --- This is the staple in our Game
	/// </summary>
	public void PurchaseProduct(string inProductID, System.Action<bool> purchaseCallBack)
	{
		// Not ready: the caller is told false at once and initialization is retried, so the player
		// must start the purchase again.
		if(!_unibillerInitailized)
		{
			// Show the Purchasing! dialog with only an OK button
			Popup_Description popup_desc = (Popup_Description)HUDManager.instance.GetPopupPrefabWithName( "Generic_Dialog" );
			popup_desc.showHideButton = true;
			popup_desc.titleText = LocalizationData.GetString( "4422" );
			popup_desc.dialogText = LocalizationData.GetString( "4423" );
			HUDManager.instance.ShowPopup( "Generic_Dialog" );
			if(purchaseCallBack != null)
			{
				purchaseCallBack(false);
			}
			// try initializing, but pass null so it will not load any inventory items, we manage those ourselves
			Unibiller.Initialise (null);
		}
		else

		{
			// Replaces any earlier callback, so only the latest caller hears from OnReceipt.
			_purchaseCallBack = purchaseCallBack;
			
			// Show the Purchasing! dialog with no buttons as the player has no choice now!
			Popup_Description popup_desc = (Popup_Description)HUDManager.instance.GetPopupPrefabWithName( "Generic_Dialog" );
			popup_desc.showHideButton = false;
			popup_desc.titleText = LocalizationData.GetString( "4424" );
			popup_desc.dialogText = LocalizationData.GetString( "4425" );
			HUDManager.instance.ShowPopup( "Generic_Dialog" );
			// Cleared again by the success, failed and cancelled popup handlers.
			isAttemptingPurchase = true;
			Unibiller.initiatePurchase(inProductID, string.Empty);
		}
	}
	
	// Show the Purchase Successful popup
	private void PurchaseSuccessfulPopup()
	{
		// get a handle to the Description Dialog and set the options
		Popup_Description popup_desc = (Popup_Description)HUDManager.instance.GetPopupPrefabWithName( "Generic_Dialog" );
		popup_desc.showHideButton = true;
		popup_desc.titleText = LocalizationData.GetString( "4424" );
		popup_desc.dialogText = LocalizationData.GetString( "4427" );
		// Reuses the dialog shown by PurchaseProduct and refreshes its text in place.
		popup_desc.UpdateUI();
		isAttemptingPurchase = false;
	}

	// Show the Purchase Failed popup
	private void PurchaseFailedPopup()
	{
		// get a handle to the Description Dialog and set the options
		Popup_Description popup_desc = (Popup_Description)HUDManager.instance.GetPopupPrefabWithName( "Generic_Dialog" );
		popup_desc.showHideButton = true;
		popup_desc.titleText = LocalizationData.GetString( "4426" );

		string vendor = "Google";

		popup_desc.dialogText = LocalizationData.Format("4428",vendor);
		popup_desc.UpdateUI();
		isAttemptingPurchase = false;
	}

	// Show the Purchase Cancelled popup
	private void PurchaseCancelledHidePopup()
	{
		Popup_Description popup_desc = (Popup_Description)HUDManager.instance.GetPopupPrefabWithName( "Generic_Dialog" );
		popup_desc.Hide ();
		popup_desc.UpdateUI();
		isAttemptingPurchase = false;
	}

	// Attempt toGive the Player the proper amount of reward for the product purchased
	private void PurchaseGiveToPlayer( string inProductID )
	{
		// The store product id is looked up directly. With no matching definition nothing is
		// granted and only an error is logged.
		InventoryItemDef def = MonoSingleton< ItemData >.instance.GetItemDefWithAppleID( inProductID );
		if( def != null )
		{
			// Stars and gems are checked separately, so one product may grant both. Each grant is
			// logged with the balance after adding.
			if(def.starGiveStars > 0)
			{
				PlayerData.instance.AddStars( def.starGiveStars );
				
				LoggingControl.logCurrencyAction(LogCurrencyType.Stars,
				             			         def.starGiveStars,
				             			         PlayerData.instance.stars,
				             			         LogCurrencySourceType.RealMoney,
				             			         LogCurrencySourceId.None,
				             			         def.defID);
			}
			
			if(def.starGiveGems > 0)
			{
				PlayerData.instance.AddGems( def.starGiveGems );
				
				LoggingControl.logCurrencyAction(LogCurrencyType.Gems,
				             			         def.starGiveGems,
				             			         PlayerData.instance.gems,
				             			         LogCurrencySourceType.RealMoney,
				             			         LogCurrencySourceId.None,
				             			         def.defID);
			}
		}
		else
		{
			Debug.LogError( "MAJOR: Player paid money for product ID: " + inProductID + " and got nothing in return as there was no matching item definition" );
		}
	}
	
	private void productListReceived( PurchasableItem[] productList )
	{
		Debug.Log("*** Products received from Apple: numReceived=" + productList.Length);
		// A copy, so removing unmatched entries below leaves starStoreDefs untouched.
		List<InventoryItemDef> tempList = new List<InventoryItemDef>(MonoSingleton<ItemData>.instance.starStoreDefs);
		
		for(int i = 0;i < tempList.Count;i++)
		{
			InventoryItemDef unavailableDef = tempList[i];
			bool inventoryItemFoundForThisItemId = false;
			foreach( PurchasableItem item in productList )
			{
				if(unavailableDef.starAppleID == item.Id)
				{
					inventoryItemFoundForThisItemId = true;
					// A comma followed by one or two final digits is a decimal comma: "1,99 €"
					// becomes "1.99 €", while "1,299" keeps its comma.
					Regex decimalCommaRegex = new Regex(",(\\d{1,2})(?!\\d)");
					// Matches the number with optional thousands groups and decimals, e.g.
					// "1,299.00" in "$1,299.00".
					Regex priceNumberRegex = new Regex(@"(?:\d{1,3},)*\d+(?:\.\d+)?");
					// replace the diff way of encoding the price on each different phone into one standard (2 decimal at the end...)
					// gets rid of all commas...
					string normalizedPrice = decimalCommaRegex.Replace(item.localizedPriceString, ".$1");
					// gets rid of all the currency digits and decimal places...
					string currencyCode = priceNumberRegex.Replace(normalizedPrice, string.Empty);
					// this will only capture the very first number in the match, which is what we want as there will only be one set of digits, the rest of the matches will be empty
					string cost = priceNumberRegex.Match(normalizedPrice).ToString();
					// The currency text is whatever remains once the number is removed, e.g. "1.99
					// €" leaves " €". If no number is found, cost is empty and float.Parse throws.
					float iapPrice = float.Parse(cost);


					Debug.LogError("** currency:   noWeirdCommas=" + normalizedPrice + "  currencyCode=" + currencyCode + "  float=" + iapPrice + "  fullString=" + item.localizedPriceString);
 					//check to see if the price has changed on through iTunes connect
					if(System.Math.Abs(unavailableDef.starRealMoneyCost - iapPrice) > 0.01)
					{
						// Prices within 0.01 of the stored one are left as they are, which absorbs
						// float rounding.
						Debug.Log("*** Updating price for " + item.Id + " from " + unavailableDef.starRealMoneyCost + " to " + iapPrice);
						//if so update the price and local list
						unavailableDef.starRealMoneyCost = iapPrice;
					}

					unavailableDef.starRealMoneyCurrencyCodePlusCost = cost;
					unavailableDef.starCurrencyCode = currencyCode;
					break;
				}
			}
			//else no inventory item found for this iTunesConnect item so remove it from the display list...
			if(!inventoryItemFoundForThisItemId)
			{
				tempList.RemoveAt(i);
				// Steps back because RemoveAt shifts the next entry into index i.
				i--;
			}
		}
	}
}

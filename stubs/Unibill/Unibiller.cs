// Stand-in for Unibill (the in-app purchase plugin): Unibiller, PurchasableItem, UnibillState, UnibillError.
// No store is reached and nothing is ever paid: every purchase is answered as failed (unpaid; an
// unknown item also notes the error). Only a test may approve a purchase, through TestApproveNextPurchase.
// The items are those the game lists to Initialise, else the lines "id=price" of the text resource
// "unibillInventory" (Unibill's own inventory file), else none.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

public enum UnibillError { BILLER_NOT_READY, UNIBILL_INITIALISE_FAILED, UNIBILL_UNKNOWN_PRODUCTID }

public class PurchasableItem
{
	public string Id { get; private set; }
	public string name { get; private set; }
	public string localizedPriceString { get; private set; }

	public PurchasableItem(string id, string localizedPriceString)
	{
		Id = id;
		name = id;
		this.localizedPriceString = localizedPriceString;
	}
}

public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<bool> onTransactionsRestored;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<PurchasableItem> onPurchaseComplete;

	static PurchasableItem[] _items = new PurchasableItem[0];
	static readonly List<UnibillError> _errors = new List<UnibillError>();
	static int _approvedPurchases;

	public static PurchasableItem[] AllPurchasableItems { get { return _items; } }
	public static UnibillError[] Errors { get { return _errors.ToArray(); } }

	/// <summary>For tests only (internal, seen by the Tests assembly alone): the next purchase completes as paid.</summary>
	internal static void TestApproveNextPurchase()
	{
		_approvedPurchases++;
	}

	public static void Initialise(List<PurchasableItem> items = null)
	{
		_errors.Clear();
		if (items == null)
		{
			items = new List<PurchasableItem>();
			TextAsset inventory = Resources.Load("unibillInventory") as TextAsset;
			if (inventory != null)
			{
				foreach (string line in inventory.text.Split('\n'))
				{
					string[] parts = line.Trim().Split('=');
					if (parts.Length == 2) items.Add(new PurchasableItem(parts[0].Trim(), parts[1].Trim()));
				}
			}
		}
		_items = items.ToArray();
		if (onBillerReady != null) onBillerReady(UnibillState.SUCCESS);
	}

	public static void initiatePurchase(string productId, string developerPayload = "")
	{
		PurchasableItem item = Array.Find(_items, i => i.Id == productId);
		if (_approvedPurchases > 0)
		{
			_approvedPurchases--;
			if (onPurchaseComplete != null) onPurchaseComplete(item ?? new PurchasableItem(productId, string.Empty));
		}
		else
		{
			if (item == null) _errors.Add(UnibillError.UNIBILL_UNKNOWN_PRODUCTID);
			if (onPurchaseFailed != null) onPurchaseFailed(item ?? new PurchasableItem(productId, string.Empty));
		}
	}
}

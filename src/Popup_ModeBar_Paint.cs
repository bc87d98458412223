/*
 * Shows the decorate mode bar with furniture, wall, floor and pipe buttons. Show finds default
 * wall, floor and pipe item defs once and locks the wall, floor and pipe buttons while the
 * tutorial forbids them. Hide unlocks them again. The "Show:ModeBar_*" actions are tracked in
 * analytics and forwarded to HUDManager.
 */
using System;
using UnityEngine;

public class Popup_ModeBar_Paint : Popup
{
	[NonSerialized]
	public InventoryItemDef wallItemDef;

	[NonSerialized]
	public InventoryItemDef floorItemDef;

	[NonSerialized]
	public InventoryItemDef pipeItemDef;

	public Button furnitureButton;

	public Button wallButton;

	public Button floorButton;

	public Button pipeButton;

	public Button closeButton;

	private string currentMode = "Wall";

	public static Popup_ModeBar_Paint instance = null;

	public void Awake()
	{
		instance = this;
	}

	public override void UpdateUI()
	{
		switch (currentMode)
		{
		case "Furniture":
			break;
		case "Wall":
			break;
		case "Floor":
			break;
		case "Pipe":
			break;
		}
	}

	public override void Show()
	{
		base.Show();
		// The lookup runs only while at least one default is missing. Each slot takes the first
		// decoration def of its type whose name starts with "0", the else-if chain lets one def
		// fill at most one slot, and the loop stops once all three are set.
		if (wallItemDef == null || floorItemDef == null || pipeItemDef == null)
		{
			foreach (InventoryItemDef decorationDef in MonoSingleton<ItemData>.instance.decorationDefs)
			{
				if (wallItemDef == null && decorationDef.itemType == InventoryType.Decoration && decorationDef.decorationType == DecorationType.Wallpaper && decorationDef.name.StartsWith("0"))
				{
					wallItemDef = decorationDef;
				}
				else if (floorItemDef == null && decorationDef.itemType == InventoryType.Decoration && decorationDef.decorationType == DecorationType.Floor && decorationDef.name.StartsWith("0"))
				{
					floorItemDef = decorationDef;
				}
				else if (pipeItemDef == null && decorationDef.itemType == InventoryType.Decoration && decorationDef.decorationType == DecorationType.Pipe && decorationDef.name.StartsWith("0"))
				{
					pipeItemDef = decorationDef;
				}
				if (wallItemDef != null && floorItemDef != null && pipeItemDef != null)
				{
					break;
				}
			}
		}
		// During the tutorial the three paint buttons are disabled and the close button is hidden;
		// Hide restores them unconditionally.
		if (!MonoSingleton<TutorialManager>.instance.CanUseFloorsWallsAndPipes())
		{
			wallButton.Disable(false);
			floorButton.Disable(false);
			pipeButton.Disable(false);
			closeButton.setVisible(false);
		}
		UpdateUI();
	}

	public override void Hide()
	{
		wallButton.Enable(false);
		floorButton.Enable(false);
		pipeButton.Enable(false);
		closeButton.setVisible(true);
		base.Hide();
	}

	public override void ButtonRelease(string inAction)
	{
		switch (inAction)
		{
		// Close plays a slide sound, hides the bar and pops its analytics modal.
		case "Close":
			AudioManager.PlaySound("Button Slide 2");
			Hide();
			AnalyticsControl.popModal();
			break;
		case "Show:ModeBar_Furniture":
		case "Show:ModeBar_Wallpaper":
		case "Show:ModeBar_Floors":
		case "Show:ModeBar_Pipes":
			// Each sub-bar gets its own analytics modal pushed before HUDManager opens it.
			AnalyticsControl.pushModal();
			AnalyticsControl.trackModal(getAnalyticURI(inAction), false);
			HUDManager.instance.ButtonRelease(inAction);
			break;
		}
		base.ButtonRelease(inAction);
	}

	public override void Exit_Popup()
	{
		base.Exit_Popup();
		Zone.instance.SetInteractMode(InteractMode.Normal);
	}

	/// <summary>
	/// Maps a show action to its analytics path; any other action is logged and tracked as
	/// "/unknown".
	/// </summary>
	private string getAnalyticURI(string inAction)
	{
		switch (inAction)
		{
		case "Show:ModeBar_Furniture":
			return "/decorate#furniture";
		case "Show:ModeBar_Wallpaper":
			return "/decorate#walls";
		case "Show:ModeBar_Floors":
			return "/decorate#floors";
		case "Show:ModeBar_Pipes":
			return "/decorate#pipes";
		default:
			Debug.Log("*** unknown inAction=" + inAction);
			return "/unknown";
		}
	}
}

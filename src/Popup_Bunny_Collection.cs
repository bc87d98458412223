/*
 * Bunny collection popup: on Start it builds one scroller button per bunny definition in ItemData
 * and then shows itself. On low-quality platforms, Show makes the modal background fully opaque
 * and turns the underground camera off once that background reaches full alpha. Exit_Popup undoes
 * both.
 */
using UnityEngine;
using System.Collections;

public class Popup_Bunny_Collection : Popup
{
	/// <summary>
	/// Set in Awake. OnDestroy clears it only when the application is not closing.
	/// </summary>
	public static Popup_Bunny_Collection instance = null;
	
	public GameObject buttonTemplate;
	public Rubberband_Scroller scroller;

	// Overrides

	public override void Start()
	{
		RefreshBunnyButtons();
		Show();
		base.Start();
	}

	void Awake()
	{
		instance = this;
	}
	
	public override void OnDestroy()
	{
		if (DataStateControl.applicationClosing == false)
		{
			instance = null;
			base.OnDestroy();
		}
	}

	public override void Show()
	{
		base.Show();
		if (MonoSingletonNoCreate<PlatformManager>.instance.qualityLevel <= PlatformQualityLevel.Low)
		{
			HUDManager.instance.modalPopupBG.maxAlpha = 1f;
			StartCoroutine(DisableCamera());
		}
	}
	
	/// <summary>
	/// Polls once per frame until the background alpha is exactly 1, then disables the camera.
	/// Exit_Popup stops this wait if the popup closes first.
	/// </summary>
	IEnumerator DisableCamera()
	{
		while (HUDManager.instance.modalPopupBG.sprite.color.a != 1f)
			yield return null;
		MonoSingletonNoCreate<Camera_Underground>.instance.camera.enabled = false;
	}
	
	public override void Exit_Popup()
	{
		if (MonoSingletonNoCreate<PlatformManager>.instance.qualityLevel <= PlatformQualityLevel.Low)
		{
			StopAllCoroutines();
			HUDManager.instance.modalPopupBG.maxAlpha = 0.4f;
			MonoSingletonNoCreate<Camera_Underground>.instance.camera.enabled = true;
		}
	}
	
	/// <summary>
	/// Each button gets its item def, the species def looked up by bunnySpeciesID, the scroller,
	/// and the species store name as its object name. RearrangeButtons runs once, after all buttons
	/// are parented.
	/// </summary>
	public void RefreshBunnyButtons()
	{
		scroller.ResetScrolling();
		foreach (InventoryItemDef itemDef in MonoSingleton<ItemData>.instance.bunnyDefs)
		{
			GameObject newButtonObject = Instantiate(buttonTemplate) as GameObject;
			newButtonObject.transform.parent = scroller.buttonsGroup;
			
			Button_BunnyCollection buttonScript = newButtonObject.GetComponent<Button_BunnyCollection>();
			buttonScript.itemDef = itemDef;
			buttonScript.speciesDef = BreedData.instance.GetSpeciesDefWithID(itemDef.bunnySpeciesID);
			newButtonObject.name = buttonScript.speciesDef.storeName;
			buttonScript.scroller = scroller;
			buttonScript.UpdateUI();
		}
		scroller.RearrangeButtons();
	}
}

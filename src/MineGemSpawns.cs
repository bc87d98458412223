/*
 * Lets the player tap a mine's gem lode to collect the gems it has stored. The object registers
 * for touches when enabled and unregisters when disabled. Releasing a touch calls CollectGems,
 * which credits the parent furniture's whole gems to the player, logs the gain and plays sound and
 * effects. It then flies a copy of each visible gem model toward the HUD gem icon and hides the
 * original.
 */
using UnityEngine;
using System.Collections.Generic;


public class MineGemSpawns : Touchable
{
	public GameObject prefabGemFlying;
	public Transform transformGemCenter;
	public Furniture parentFurniture;
	/// <summary>
	/// Read by index 0 through 7 in CollectGems, so it must hold at least eight entries; an active
	/// entry marks a gem still shown on the lode.
	/// </summary>
	public List<Animation> gemSpawns = new List<Animation>();
	
	public MineGemSpawns()
	{
	}
	
	void OnEnable()
	{
		TouchRegister("WorldUI");
		gameObject.layer = 14;
	}
	
	void OnDisable()
	{
		TouchUnregister();
	}
	
	public override bool TouchRelease()
	{
		CollectGems();
		return true;
	}
	
	public void CollectGems()
	{
		// Completes the gem-collect tutorial quest only while the tutorial is not yet marked
		// complete, so this happens on the first collection.
		if (!MonoSingleton<TutorialManager>.instance.IsGemCollectTutorialComplete())
			MonoSingleton<QuestData>.instance.GetQuestDefWithDefID(QuestDefIds.TUT_GEM_COLLECT).CompleteQuest();
		
		var flyTime = 0.5f;
		var delayTime = 0.03f;
		
		AnalyticsControl.trackEvent("/collectGems");
		
		AudioManager.PlaySound("Gem Splash");
		var undergroundCam = MonoSingletonNoCreate<Camera_Underground>.instance.cam;
		var hudCamera = MonoSingletonNoCreate<HUDCamera>.instance;
		Vector2 gemScreenPos = hudCamera.camera.WorldToScreenPoint(transformGemCenter.position);
		Vector3 gemWorldPos = undergroundCam.ScreenToWorldPoint(new Vector3(gemScreenPos.x, gemScreenPos.y, -undergroundCam.transform.position.z));
		PlayerData.instance.AddGemsWithText((int)parentFurniture.currentGems, new Vector3(transformGemCenter.position.x, transformGemCenter.position.y, 3f), true, flyTime);
		LoggingControl.logCurrencyAction(LogCurrencyType.Gems, (int)parentFurniture.currentGems, PlayerData.instance.gems, LogCurrencySourceType.GemLode, LogCurrencySourceId.None, parentFurniture.itemDef.defID);
		// Subtracts only the whole part that was credited above, so if currentGems holds a
		// fraction it stays for later; e.g. 7.6 credits 7 gems and leaves 0.6.
		parentFurniture.currentGems -= (int)parentFurniture.currentGems;
		MonoSingleton<FXManager>.instance.CreateDroppedEffect("Coin_Explode", 0, 0, 3, transformGemCenter.position, Quaternion.identity);
		MonoSingleton<FXManager>.instance.CreateDroppedEffect("GemCollect_Blue", 0, 0, 3, transformGemCenter.position, Quaternion.identity);
		
		// Maps the HUD gem icon to screen space through the HUD camera, then back into the
		// underground camera's world, so the flying gems head for the icon's spot on screen.
		gemScreenPos = hudCamera.camera.WorldToScreenPoint(MonoSingleton<HUD_TopBar>.instance.iconGems.transform.position);
		gemWorldPos = undergroundCam.ScreenToWorldPoint(new Vector3(gemScreenPos.x, gemScreenPos.y, -undergroundCam.transform.position.z));
		
		// Gem i starts i * 0.03 s late; e.g. gem 3 waits 0.09 s, flies for 0.5 s and is destroyed
		// at 0.59 s, just as its flight ends.
		for (int i = 0; i < 8; ++i)
		{
			if (gemSpawns[i].gameObject.active)
			{
				GameObject go = (GameObject)Instantiate(prefabGemFlying, gemSpawns[i].transform.position, Quaternion.identity);
				gemSpawns[i].gameObject.SetActive(false);
				iTween.MoveTo(go.gameObject, iTween.Hash("delay", i * delayTime, "x", gemWorldPos.x, "y", gemWorldPos.y, "z", gemWorldPos.z, "time", flyTime, "easetype", "linear"));
				iTween.ScaleTo(go.gameObject, iTween.Hash("delay", i * delayTime, "x", 0.1f, "y", 0.1f, "z", 0.1f, "time", flyTime, "easetype", "linear"));
				Destroy(go, 0.5f + (i * delayTime));
			}
		}
	}
}

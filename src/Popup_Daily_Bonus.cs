/*
 * Shows a row of daily reward entries. On each show it builds any missing entry widgets from the
 * template inside the grid and lays them out. It then marks each entry Today, Tomorrow, Complete
 * or NotToday relative to currentDailyItem. Closing the popup grants only the reward at
 * currentDailyItem.
 */
using UnityEngine;
using System.Collections.Generic;

public class Popup_Daily_Bonus : Popup {

    public TextureLoader iconLoader;
    public GameObject dailyBonusItemTemplate;
    public TextMesh labelCount;
    public UIGrid gridDailyBonusItems;
	
	/// <summary>
	/// Zero-based index into bonusRewards of today's reward. Both UpdateUI and Exit_Popup index
	/// with it, so it must stay below bonusRewards.Count.
	/// </summary>
	public int currentDailyItem = 0;
	
	public List<Popup_Daily_Bonus_Reward_Item> bonusRewards = new List<Popup_Daily_Bonus_Reward_Item>();
	// Use this for initialization
	public override void Start () {
		base.Start();
	}
	
	public override void Show(){
		base.Show();
        MonoSingletonNoCreate<AudioManager>.instance.SetMusicDuckTime(4.5f);
		
        for (int i = 0; i < bonusRewards.Count; i++) {
            Popup_Daily_Bonus_Reward_Item item = bonusRewards[i];
            // Widgets are created only for entries that lack one, so showing the popup again
            // reuses earlier widgets instead of duplicating them. Each new widget is named by its
            // index.
            if (item.template == null) {
                GameObject go = (GameObject)GameObject.Instantiate(dailyBonusItemTemplate);
                go.transform.parent = gridDailyBonusItems.transform;
                go.transform.localPosition = Vector3.zero;
                go.SetActive(true);
                go.name = i.ToString();
                item.template = go.GetComponent<Button_Daily_Bonus_Item>();
            }
        }
		
		gridDailyBonusItems.Reposition();
        
		UpdateUI();
	}

    public override void Exit_Popup(){
        bonusRewards[currentDailyItem].GiveReward();
    }
	
	public override void UpdateUI(){
	    for (int i = 0; i < bonusRewards.Count; i++) {
		  Popup_Daily_Bonus_Reward_Item item = bonusRewards[i];
		  item.UpdateUI();
		  if(i == currentDailyItem){
		      item.UpdateTextureLoader(iconLoader);
		      item.UpdateCountLabel(labelCount);
		      item.SetState(Popup_Daily_Bonus_Reward_Item_State.Today);
		  }
		  else if(i == 0 && currentDailyItem == bonusRewards.Count - 1){
		      item.SetState(Popup_Daily_Bonus_Reward_Item_State.Tomorrow);
		  }
		  else if(i < currentDailyItem && currentDailyItem != bonusRewards.Count - 1){
		      item.SetState(Popup_Daily_Bonus_Reward_Item_State.Complete);
		  }
		  else if(i == currentDailyItem + 1){
		      item.SetState(Popup_Daily_Bonus_Reward_Item_State.Tomorrow);
		  }
		  else {
		      item.SetState(Popup_Daily_Bonus_Reward_Item_State.NotToday);
		  }
        }
	}
}

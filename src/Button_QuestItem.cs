/*
 * Quest log row that displays a QuestDef's name, wrapped description, rewards, collect state and
 * up to four requirement slots, and handles the Collect and debug-complete actions. After either
 * action it refreshes the active quests and then the quest log popup's buttons, so the rows are
 * rebuilt from the updated data. Every label in UpdateUI reads questDef, so it must be assigned
 * before the row is enabled.
 */
using UnityEngine;

public class Button_QuestItem : Button_RubberBandBase {

	public QuestDef questDef;
	public TextMesh labelName;
	public TextMesh labelDescription;
	
	public TextMesh labelXPNum;
	public TextMesh labelGemNum;
	
	
	public GameObject iconGems;
	public GameObject iconStars;
	
	public TextureLoader iconQuestTypeLoader;
	
	public GameObject[] groupReqs;
	public TextureLoader[] iconReqs;
	public TextMesh[] countReqs;
	public GameObject[] checkReqs;
	
	public Button buttonCollect;
	public GameObject buttonDebugComplete;
	
	/////////////////
	// Button Events
	
	public override void ButtonRelease(string inAction){
		
		// Any action, matched or not, still reaches base.ButtonRelease after the switch.
		switch(inAction){
			case "DEBUG:COMPLETE":
				// Debug completion only works once the whole tutorial is done, the same condition
				// under which UpdateUI leaves the debug button visible.
				if(TutorialManager.instance.IsEntireTutorialCompleted()){
					this.questDef.CompleteQuest();
					QuestData.instance.RefreshActiveQuests();
					Popup_Quest_Items qLog = (Popup_Quest_Items)HUDManager.instance.GetPopupPrefabWithName("Quest_Log");
					qLog.RefreshQuestButtons();
				}
				break;
			case "Collect":
				// The order matters: the reward is collected first, then the active quests are
				// refreshed, and only then are the log's buttons rebuilt from the refreshed list.
				this.questDef.CollectReward();
				QuestData.instance.RefreshActiveQuests();
				Popup_Quest_Items qLog2 = (Popup_Quest_Items)HUDManager.instance.GetPopupPrefabWithName("Quest_Log");
				qLog2.RefreshQuestButtons();
				break;
		}
		base.ButtonRelease(inAction);
	}
	
	
	/////////////////

	
	public override void UpdateUI(){
		
		
		if(this.buttonDebugComplete != null){
			if(!TutorialManager.instance.IsEntireTutorialCompleted()){
				// This only hides the button; nothing here turns it back on.
				this.buttonDebugComplete.SetActiveRecursively(false);
			}
			
		}
		
		this.labelName.text = this.questDef.questName;
		this.labelDescription.text = WordWrap.WrapText(this.questDef.questDescription, this.labelDescription, 1500, false);
		this.labelXPNum.text = this.questDef.giveExp.ToString();
		
		// Stars take priority over gems and share labelGemNum. For example, giveStars 1200 shows
		// the star icon with the number formatted with group separators, and gems are ignored.
		if(this.questDef.giveStars > 0){
			this.iconStars.SetActive(true);
			this.iconGems.SetActive(false);
			this.labelGemNum.text = this.questDef.giveStars.ToString("N0");
		}else{
			this.iconStars.SetActive(false);
			this.iconGems.SetActive(true);
			this.labelGemNum.text = this.questDef.giveGems.ToString("N0");
		}
		
		// Collect is enabled only for a quest that is completed and not yet collected.
		if(this.questDef.isCompleted && !this.questDef.isCollected){
			this.buttonCollect.Enable(true);
		}else{
			this.buttonCollect.Disable(true);
		}
		
		// The quest-type icon is loaded only when isSubQuest is "-1"; otherwise the loader keeps
		// its current texture.
		if(this.questDef.isSubQuest == "-1"){
			this.iconQuestTypeLoader.SetTextureAndReload(this.questDef.iconName, string.Empty);
		}
		
				
		//---------
		
		for(int i2 = 0; i2 < 4; i2++){
			// All four slots are hidden first so that no data from a previously shown quest stays
			// visible. Both loops require each of the four slot arrays to hold at least four
			// entries.
			this.groupReqs[i2].SetActiveRecursively(false);
		}
				
		for(int i = 0; i < 4; i++){
			int icounter = i;
			if(i < this.questDef.requiredSubQuests.Length){
				// A "-1" requirement is skipped only when it is the first entry.
				if(!(i == 0 && this.questDef.requiredSubQuests[0] == "-1")){
					
					QuestDef reqQuest = QuestData.instance.GetQuestDefWithDefID(this.questDef.requiredSubQuests[i]);
					// A slot appears only for a found requirement with useFanfare, and the slot
					// index follows the requirement index. With requirements [A, B] where A lacks
					// fanfare, slot 0 stays hidden and slot 1 shows B.
					if(reqQuest != null && reqQuest.useFanfare){
						this.groupReqs[icounter].SetActiveRecursively(true);
						
						// The count uses the larger of progress and progressByGUID.Count. For
						// example, progress 2 with 3 GUIDs and requiredQuantity 5 shows "3/5".
						this.countReqs[icounter].text = Mathf.Max(reqQuest.progress, reqQuest.progressByGUID.Count) + "/" + reqQuest.requiredQuantity;
						
						
						
						if(reqQuest.isCompleted){
							this.checkReqs[icounter].SetActiveRecursively(true);
						}else{
							this.checkReqs[icounter].SetActiveRecursively(false);
						}
												
						// Icons whose name contains "furniture" get the mask-tint shader, an
						// "_alpha" mask and a color from the color ID; all other icons are white
						// and unmasked.
						if(reqQuest.iconName.Contains("furniture")){
							if(reqQuest.iconFurnitureColorID != "-1"){
								FurnitureColorDef colorDef = ItemData.instance.GetFurnitureColorDefWithID(reqQuest.iconFurnitureColorID);
								this.iconReqs[icounter].useColor = colorDef.color;
							}else{
								this.iconReqs[icounter].useColor = Color.white;
							}
							this.iconReqs[icounter].useShader = Shader.Find("FENSANOR Mobile/Transparent/Diffuse (Alpha) (Mask Color Tint) (Clipping)");
							this.iconReqs[icounter].SetTextureAndReload(reqQuest.iconName, reqQuest.iconName +"_alpha");
						}else{
							this.iconReqs[icounter].useShader = Shader.Find("FENSANOR Mobile/Transparent/Diffuse (Alpha) (Vertex Tint) (Clipping)");
							this.iconReqs[icounter].useColor = Color.white;
							this.iconReqs[icounter].SetTextureAndReload(reqQuest.iconName, string.Empty);
						}
						
						// iconScale is multiplied by 64 on every axis; an iconScale of 1.5 gives
						// 96.
						this.iconReqs[icounter].transform.localScale = new Vector3( reqQuest.iconScale*64, reqQuest.iconScale*64, reqQuest.iconScale*64);
					}//null check reqQuest
					
					
					
				}//not x == 0 && is -1
			}//i < required length
		}//end for each
		
		//----
	}//update ui
}//class

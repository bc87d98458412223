/*
 * Shows the reward summary for a finished quest, filled from questDef, which must be set before
 * Show. Show tracks an analytics modal, ducks the music for 4.5 seconds and then fills the icon,
 * title, reward and XP labels.
 */
using UnityEngine;





public class Popup_Quest_Complete : Popup

{

    public QuestDef questDef;

    public TextureLoader iconLoader;

    public TextMesh labelGems;

    public TextMesh labelXP;

    public GameObject iconGems;

    public GameObject iconStars;

    

    public override void Start()

    {

        base.Start();

    }

    

    public override void Show()

    {

        AnalyticsControl.trackModal("/popup#goalComplete/"+questDef.defName,false);
        base.Show();



        MonoSingletonNoCreate<AudioManager>.instance.SetMusicDuckTime(4.5f);

        

        UpdateUI();

    }

    

    public override void UpdateUI()

    {

        iconLoader.SetTextureAndReload(questDef.iconName, string.Empty);

        titleLabel.text = questDef.questName;

        // Stars take precedence: a quest giving any stars shows the star icon and star count and
        // hides the gem amount; only a quest giving no stars shows gems.
        if (questDef.giveStars > 0)
        {
            iconStars.SetActive(true);

            iconGems.SetActive(false);

            labelGems.text = questDef.giveStars.ToString();

        }
        else
        {
            iconStars.SetActive(false);

            iconGems.SetActive(true);

            labelGems.text = questDef.giveGems.ToString();

        }
        

        labelXP.text = questDef.giveExp.ToString();

    }

}

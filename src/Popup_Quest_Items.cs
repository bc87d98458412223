/*
 * Quest log popup that lists top-level quests that are active, or completed but not yet collected.
 * Show sets up low-quality mode (an opaque background, then the underground camera turned off),
 * hides any tutorial arrow, stops the throb and rebuilds the list. RefreshQuestButtons despawns
 * the old pooled buttons and spawns one for each qualifying quest, with names built from state,
 * priority, icon and title. EnableThrob and DisableThrob drive the scale tween on the quest log
 * button, and Exit_Popup restores the background and camera in low-quality mode.
 */
using UnityEngine;

using System.Collections;

using System.Collections.Generic;



public class Popup_Quest_Items : Popup
{
    public GameObject buttonTemplate;
    public GameObject buttonSeparatorTemplate;
    public Rubberband_Scroller scroller;
    public TweenScale m_tweenScaleMain;
    /// <summary>
    /// Once "More" sets this, the More button stays hidden; nothing in this class clears it again.
    /// </summary>
    public bool showAll;
    public Button buttonMore;
    public TutorialArrow arrow;
    
    public override void Show()
    {
        base.Show();

        // In low-quality mode the background can become fully opaque, and the camera is turned off
        // only once it is; Exit_Popup restores an alpha of 0.4 and turns the camera back on.
        if(MonoSingletonNoCreate<PlatformManager>.instance.qualityLevel <= PlatformQualityLevel.Low)
        {
            HUDManager.instance.modalPopupBG.maxAlpha = 1f;
            StartCoroutine(DisableCamera());
        }

        if(arrow != null)
        {
            arrow.gameObject.SetActive(false);
            // The reference is dropped after hiding, so later calls to HideArrow do nothing.
            arrow = null;
        }

        DisableThrob();

        UpdateUI();
    }

    public void HideArrow()
    {
        if(arrow != null)
        {
            arrow.gameObject.SetActive(false);
            arrow = null;
        }
    }

    public void EnableThrob()
    {
        // DISABLE THROBBING IF A POPUP IS OPEN.
        if(shown)
        {
            DisableThrob();
            return;
        }

        // The throb is also stopped while the quest log button is disabled.
        if(HUDManager.instance.leftButtons.questLogBtn.disabled)
        {
            DisableThrob();
            return;
        }

        // The tween restarts from its beginning; tablets pulse from scale 1 to 1.2, and other
        // devices from 1.25 to 1.45.
        m_tweenScaleMain.Reset();
        m_tweenScaleMain.Play(true);
        m_tweenScaleMain.enabled = true;
        
        if(MonoSingletonNoCreate<PlatformManager>.instance.isTablet)
        {
            m_tweenScaleMain.from = new Vector3(1f,1f,1f);
            m_tweenScaleMain.to = new Vector3(1.2f,1.2f,1.2f);
        }
        else
        {
            m_tweenScaleMain.from = new Vector3(1.25f,1.25f,1.25f);
            m_tweenScaleMain.to = new Vector3(1.45f,1.45f,1.45f);
        }

    }
    
    /// <summary>
    /// Setting from and to to the same resting scale (1 on tablets, 1.25 elsewhere) keeps the
    /// button at that size even if the tween is enabled again.
    /// </summary>
    public void DisableThrob()
    {
        m_tweenScaleMain.enabled = false;

        if(MonoSingletonNoCreate<PlatformManager>.instance.isTablet)
        {
            m_tweenScaleMain.from = new Vector3(1f,1f,1f);
            m_tweenScaleMain.to = new Vector3(1f,1f,1f);
        }
        else
        {
            m_tweenScaleMain.from = new Vector3(1.25f,1.25f,1.25f);
            m_tweenScaleMain.to = new Vector3(1.25f,1.25f,1.25f);
        }
    }
    
    public override void UpdateUI()
    {
        if(showAll)
        {
            buttonMore.gameObject.SetActive(false);
        }

        // QuestData refreshes its active quests before the buttons read each quest's flags.
        MonoSingleton<QuestData>.instance.RefreshActiveQuests();
        RefreshQuestButtons();
    }
    
    public override void ButtonRelease(string inAction)
    {
        switch(inAction)
        {
        case "More":
            showAll = true;
            UpdateUI();
            break;
        }
        base.ButtonRelease(inAction);
    }

    IEnumerator DisableCamera()
    {
        // This checks every frame for an alpha of exactly 1; if the popup closes first,
        // StopAllCoroutines in Exit_Popup ends the wait.
        while (HUDManager.instance.modalPopupBG.sprite.color.a != 1f)
        // waiting until the background is fully opaque before turning the camera off
        {
            yield return null;
        }
        MonoSingletonNoCreate<Camera_Underground>.instance.camera.enabled = false;
    }

    /// <summary>
    /// Does not call the base exit; outside low-quality mode it does nothing.
    /// </summary>
    public override void Exit_Popup ()
    {
        if(MonoSingletonNoCreate<PlatformManager>.instance.qualityLevel <= PlatformQualityLevel.Low)
        {
            StopAllCoroutines();
            HUDManager.instance.modalPopupBG.maxAlpha = 0.4f;
            MonoSingletonNoCreate<Camera_Underground>.instance.camera.enabled = true;
        }
    }

    public void RefreshQuestButtons()
    {
        List<Transform> listOfTransformsToRemove = new List<Transform>();
        foreach(Transform t in scroller.buttonsGroup)
        {
            listOfTransformsToRemove.Add(t);
        }
        
        foreach(Transform t in listOfTransformsToRemove)
        {
            Button_QuestItem itemButtonScript = t.GetComponent<Button_QuestItem>();
            if(itemButtonScript != null)
            {
                itemButtonScript.TouchUnregisterAndDespawn("Button_QuestItem");
            }
            else
            {
                Debug.LogError(t.name + " has no Button_QuestItem component");
            }
        }

        Dictionary<string,List<Button>> buttonCategories = new Dictionary<string, List<Button>>();

        scroller.ResetScrolling();
        int remainingActiveQuests=0;
        int completedQuests=0;
        bool foundService=false;
        bool foundMonkey=false;
        foreach(QuestDef qd in MonoSingleton<QuestData>.instance.questDefs)
        {
            // Only quests whose isSubQuest is "-1" and that use fanfare are candidates.
            if(qd.isSubQuest == "-1" && qd.useFanfare)
            {
                if( qd.isActiveQuest || (qd.isCompleted && ! qd.isCollected) )
                {
                    GameObject item = PoolManager.Pools [ "Button_QuestItem" ].Spawn(this.buttonTemplate.transform).gameObject;

                    item.transform.parent = scroller.buttonsGroup;

                    Button_QuestItem buttonScript = item.GetComponent<Button_QuestItem>();
                    buttonScript.questDef = qd;
                    buttonScript.scroller = scroller;
                    
                    buttonScript.UpdateUI();

                    string pre = string.Empty;
                    if( qd.isCompleted && ! qd.isCollected )
                        pre = "0000";
                    else
                    {

                    }

                    // Priority is padded to four digits. Example: a collectable quest with
                    // priority 7, icon "gem" and name "Dig" becomes "00000007gem_Dig", and the
                    // same quest while active becomes "0007gem_Dig".
                    item.name = pre + string.Format("{0:0000}",qd.priority) + qd.iconName + "_" + qd.questName;
                    remainingActiveQuests++;
                }
            }
        }
        
        scroller.RearrangeButtons();
    }

    public void RefreshPopupButtons()
    {

    }
}

/*
 * Builds a scrolling list with one button per bug pattern and exposes the live popup through a
 * static instance. Awake sets the instance. OnDestroy clears it, except while the application is
 * closing. Start fills the list first and then calls Show. Show handles the low-quality camera
 * switch the same way the other popups do and removes any tutorial arrow, and Exit_Popup restores
 * the camera and background.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Popup_Bugs : Popup
{
    public GameObject buttonTemplate;
    public Rubberband_Scroller scroller;
    public TutorialArrow arrow;

    public override void Start()
    {
        RefreshBugButtons();
        Show();

        base.Start();
    }
    /// <summary>
    /// Hides the base class's instance, so Popup_Bugs.instance refers to this type.
    /// </summary>
    public static new Popup_Bugs instance = null;

    void Awake()
    {
        instance = this;
    }

    public override void OnDestroy()
    {
        // While the application is closing, neither the instance nor base.OnDestroy is touched.
        if (!DataStateControl.applicationClosing)
        {
            instance = null;
            base.OnDestroy();
        }
    }

 


    public override void Show()
    {
        base.Show();
        if (PlatformManager.instance.qualityLevel <= PlatformQualityLevel.Low)
        {
            HUDManager.instance.modalPopupBG.maxAlpha = 1f;
            StartCoroutine(DisableCamera());
        }

        if (arrow != null)
        {
            // Each Show destroys the tutorial arrow if it is still assigned.
            Destroy(arrow.gameObject);
        }
    }

    private IEnumerator DisableCamera()
    {
        while (HUDManager.instance.modalPopupBG.sprite.color.a != 1f)
        {
            yield return null;
        }

        MonoSingletonNoCreate<Camera_Underground>.instance.camera.enabled = false;
    }

    public override void Exit_Popup()
    {
        if (PlatformManager.instance.qualityLevel <= PlatformQualityLevel.Low)
        {
            // Stops a DisableCamera that is still waiting before the camera is turned back on.
            StopAllCoroutines();
            HUDManager.instance.modalPopupBG.maxAlpha = 0.4f;
            MonoSingletonNoCreate<Camera_Underground>.instance.camera.enabled = true;
        }
    }


    public void RefreshBugButtons()
    {
        scroller.ResetScrolling();


        foreach (BugPatternDef bug in BugData.instance.patternDefs)
        {
            // Each button is a new instance of the template; it is given its pattern ID and the
            // shared scroller before UpdateUI.
            GameObject bugButton = (GameObject)Instantiate(buttonTemplate);
            bugButton.name = bug.patternName;
            bugButton.transform.parent = scroller.buttonsGroup;
            Button_BugItem button = bugButton.GetComponent<Button_BugItem>();
            button.patternID = bug.patternID;
            button.scroller = scroller;
            
            button.UpdateUI();
        }

            // Layout runs once, after every pattern has a button.
            scroller.RearrangeButtons();
    }


    
}

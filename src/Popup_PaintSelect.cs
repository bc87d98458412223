/*
 * Builds a scrollable list of decoration choice buttons for one category chosen by the popup's
 * managerOption string. Show turns that string into a title and a DecorationType, then
 * RefreshPaintButtons returns the old buttons to the "Button_PaintSelectItem" pool and spawns one
 * pooled button for each matching decoration def. Each button is given this popup as its responder
 * and the shared scroller, and Exit_Popup switches back to the paint mode bar.
 */
using UnityEngine;


using System.Collections.Generic;



public class Popup_PaintSelect : Popup

{

    public GameObject buttonTemplate;

    public Rubberband_Scroller scroller;

    

    private DecorationType decorationType;

    

    /// <summary>
    /// Show runs before base.Start, so the list is built as soon as the popup starts.
    /// </summary>
    public override void Start()

    {

        Show();

        

        base.Start();

    }

    

    public override void Show()

    {



        base.Show();

        

        // Any other option string leaves both the title and decorationType as they were, so the
        // previous category (or the enum default on first use) is listed.
        switch (managerOption)

        {

        case "Wallpaper":

            titleLabel.text = LocalizationData.GetString("4271");//Wallpapers

            decorationType = DecorationType.Wallpaper;

            break;

        case "Floor":

            titleLabel.text = LocalizationData.GetString("4243");//Flooring

            decorationType = DecorationType.Floor;

            break;

        

        case "Pipe":

            titleLabel.text = LocalizationData.GetString("4206");//Pipe Covers

            decorationType = DecorationType.Pipe;

            break;

        }

        

        RefreshPaintButtons();

    }

    

    public void RefreshPaintButtons()

    {

        scroller.ResetScrolling();

        

        // The children are copied into a list first, so despawning does not change the child
        // collection while it is being enumerated.
        List<Transform> listOfTransformsToRemove = new List<Transform>();

        foreach(Transform t in scroller.buttonsGroup)

        {

            listOfTransformsToRemove.Add(t);

        }

        

        foreach(Transform t in listOfTransformsToRemove)

        {

            Button_PaintSelectItem itemButtonScript = t.GetComponent<Button_PaintSelectItem>();

            if(itemButtonScript != null)

            {

                itemButtonScript.TouchUnregisterAndDespawn("Button_PaintSelectItem");

                

            }

            else

            {

                Debug.LogError(t.name + " has no Button_PaintSelectItem component");

            }

        }

        

        foreach(InventoryItemDef itemDef in MonoSingleton<ItemData>.instance.decorationDefs)

            {

                // Only defs that are decorations and whose decorationType equals the category
                // chosen in Show get a button.
                if((itemDef.itemType == InventoryType.Decoration) && (itemDef.decorationType == this.decorationType))

                {

                    GameObject item = PoolManager.Pools [ "Button_PaintSelectItem" ].Spawn(this.buttonTemplate.transform).gameObject;

                    // The name starts with the level required to buy the item, e.g. a def named
                    // "Brick" needing level 5 becomes "5_Brick".
                    item.name = itemDef.storeRequiredLevelToBuy + "_" + itemDef.name;

                    // Parenting under buttonsGroup is what lets the next refresh find and despawn
                    // this button.
                    item.transform.parent = scroller.buttonsGroup;



                    Button_PaintSelectItem buttonScript = item.GetComponent<Button_PaintSelectItem>();

                    buttonScript.itemDef = itemDef;

                    buttonScript.parent_Responder = this;

                    buttonScript.scroller = scroller;

                    

                    buttonScript.UpdateUI();

                }

            }

        scroller.RearrangeButtons();

    }

    

    /// <summary>
    /// Closing shows the paint mode bar instead of running the base exit.
    /// </summary>
    public override void Exit_Popup()

    {

        HUDManager.instance.ShowPopup("ModeBar_Paint", false, false);

    }

}

/*
 * Lists the bunnies in the player's own den as buttons in a scroller and moves the underground
 * camera to a bunny when its button is tapped. On the "Show:ModeBar_Bunnies" command,
 * ButtonRelease rebuilds bunnyList, keyed by guid, from the children of the spawned-bunnies object
 * and from the bunnies on furniture interact nodes. It then spawns a pooled button for each entry,
 * prefixes the button's name with a state code, rearranges the scroller and shows the popup.
 * CheckCollision and OnButtonTapped read the same dictionary, and Exit_Popup destroys the buttons
 * and empties it on close.
 */
using UnityEngine;
using System.Collections.Generic;

public class Popup_ActiveBunnies : Popup {
    public GameObject buttonTemplate;
    public Rubberband_Scroller scroller;
    public GameObject activeBunniesInScene;
    public GameObject buttons;
    public Button close;

    /// <summary>
    /// Filled only by ButtonRelease; it stays null until the popup is first opened.
    /// </summary>
    private Dictionary<int, FSMBunny> bunnyList;

    public static Popup_ActiveBunnies instance = null;

    public Popup_ActiveBunnies()
    {
    }

    private void Awake() {
        instance = this;
    }

    // Use this for initialization
    private void Start() {
        this.titleLabel.text = "Active Bunnies";
    }

    /// <summary>
    /// While the application is closing, neither the static reference nor the base teardown is
    /// touched.
    /// </summary>
    public override void OnDestroy() {
        if (!DataStateControl.applicationClosing)
        {
            instance = null;
            base.OnDestroy();
        }
    }

    public override void Exit_Popup() {
        // On low quality settings, a close stops coroutines, sets the modal background's maxAlpha
        // back to 0.4 and re-enables the underground camera.
        if (MonoSingletonNoCreate<PlatformManager>.instance.qualityLevel <= PlatformQualityLevel.Low) {
            this.StopAllCoroutines();
            HUDManager.instance.modalPopupBG.maxAlpha = 0.4f;
            MonoSingletonNoCreate<Camera_Underground>.instance.camera.enabled = true;
        }
        for (int i = 0; i < buttons.transform.childCount; i++) {
            Transform child = buttons.transform.GetChild(i);
            // Object.Destroy is deferred to the end of the frame, so childCount and the indices
            // stay valid during this loop.
            Object.Destroy(child.gameObject);
        }
        this.bunnyList.Clear();
    }

    public override void ButtonRelease( string inAction ) {
        // Until the tutorial is finished, and outside the player's own den, every command is
        // ignored, including the base handling.
        if (!MonoSingleton<TutorialManager>.instance.IsEntireTutorialCompleted() || !UserControl.IsMyDen) {
            return;
        }
        if (activeBunniesInScene == null) {
            // The tagged object is looked up only while the cached reference is null.
            activeBunniesInScene = GameObject.FindGameObjectWithTag("SpawnedBunnies");
        }
        if (activeBunniesInScene != null && inAction == "Show:ModeBar_Bunnies") {
            if(bunnyList == null)
            {
                this.bunnyList = new Dictionary<int, FSMBunny>();
            }
            else
            {
                this.bunnyList.Clear();
            }
            FSMBunny bunny;
            //Loop through bunnies in scene
            for (int i = 0; i < activeBunniesInScene.transform.childCount; i++) {
                bunny = activeBunniesInScene.transform.GetChild(i).GetComponent<FSMBunny>();
                // Dictionary.Add needs each guid to appear once across both passes; a repeated
                // guid throws.
                AddToList(bunny);
            }
            //Loop through furniture and check for bunnies in there
            GameObject[] furnitureObjects = GameObject.FindGameObjectsWithTag("Furniture");
            foreach (GameObject furnitureObject in furnitureObjects) {
                Furniture furnitureComponent = furnitureObject.GetComponent<Furniture>();
                foreach (FurnitureInteractNode node in furnitureComponent.interactNodes) {
                    if (node.currentInteractingBunny != null) {
                        AddToList(node.currentInteractingBunny);
                    }
                }
            }
            //Loop through Dictionary to add buttons
            foreach (KeyValuePair<int, FSMBunny> entry in this.bunnyList) {
                bunny = entry.Value;
                if (bunny != null) {
                    InventoryItem invItem = new InventoryItem();
                    invItem.Init(bunny.guid);
                    invItem.itemDef = bunny.itemDef;
                    invItem.bunnyName = bunny.gameObject.name;
                    invItem.bunnyEnergy = bunny.energy;
                    invItem.bunnyExperience = bunny.experience;
                    Button_Inventory button = AddButtonWithItemDef(bunny.itemDef, bunny.guid, bunny.name);
                    button.inventoryItem = invItem;
                    button.ownedNumber = 1;
                    button.labelLevel.text = bunny.level.ToString();
                    // The name prefix encodes the bunny's state: 0 idle, 1 hungry, 2 resting, 3
                    // mining, 4 other furniture, 5 dance floor. For example, a mining bunny named
                    // "Bo" becomes "3_Bo".
                    string buttonTypePrepender = "0_";
                    button.canDim = false;
                    // Hungry means not on furniture with energy at or below 1.
                    if (bunny.currentInteractFurniture == null && bunny.energy <= 1f) {
                        button.showHungry = true;
                        buttonTypePrepender = "1_";
                    } else if (bunny.currentInteractFurniture != null) {
                        // Checks run in order, so a mine wins even when the bunny also gains
                        // energy there, and resting wins over a dance floor.
                        if (bunny.currentInteractFurniture.isAMine) {
                            button.showMining = true;
                            buttonTypePrepender = "3_";
                        } else if (bunny.interactEnergyPerMinute > 0f) {
                            button.showResting = true;
                            buttonTypePrepender = "2_";
                        } else if (bunny.currentInteractFurniture.gameObject.GetComponent<DanceFloor> () != null) {
                            button.showDanceFloor = true;
                            buttonTypePrepender = "5_";
                        } else {
                            button.showFurniture = true;
                            buttonTypePrepender = "4_";
                        }
                    } else {
                        button.name = "0_" + button.name;
                    }
                    button.name = buttonTypePrepender + button.name;
                }
            }
            scroller.RearrangeButtons();
            Show();
        }
        // The base class still runs for every command, so built-in commands and subscribers work
        // as usual.
        base.ButtonRelease( inAction );
    }

    public override void Show() {
        base.Show ();
    }
    
    public void AddToList(FSMBunny bunny) {
        bunnyList.Add(bunny.guid, bunny);
    }

    /// <summary>
    /// Spawns from the "Button_Inventory" pool using the template and parents the button under the
    /// scroller's buttonsGroup; guid is not used.
    /// </summary>
    private Button_Inventory AddButtonWithItemDef( InventoryItemDef inItemDef, int guid = -1, string name = "" ) {
        GameObject buttonObject = null;
        Button_Inventory button = null;
        if ( buttonObject == null ) {
            buttonObject = PoolManager.Pools["Button_Inventory"].Spawn(this.buttonTemplate.transform).gameObject;
            buttonObject.name = name;
            button = buttonObject.GetComponent<Button_Inventory>();
            button.itemDef = inItemDef;
            button.ownedNumber = 0;
            button.draggable = false;
            button.activeBunny=true;
            button.scroller = this.scroller;
        }
        buttonObject.transform.parent = this.scroller.buttonsGroup;

        return button;
    }

    public void CheckCollision(Vector2 pos) {
        for (int i = 0; i < buttons.transform.childCount; i++) {
            Transform child = buttons.transform.GetChild(i);
            Button_Inventory button = child.gameObject.GetComponent<Button_Inventory>();
            // Only x and y come from pos; the point is tested at a fixed depth of -252.
            if (button.boxCollider.bounds.Contains(new Vector3(pos.x, pos.y, -252))) {
                this.OnButtonTapped(button.inventoryItem.guid);
            }
        }
    }

    /// <summary>
    /// The guid must be a key in bunnyList. The camera keeps z at minus zoomDistance, and the popup
    /// is closed through the close button's own release path.
    /// </summary>
    public void OnButtonTapped(int guid) {
        FSMBunny bunny = bunnyList[guid];
        Transform bunnyTransform = bunny.gameObject.transform;
        MonoSingletonNoCreate<Camera_Underground>.instance.SetGameControlledPosition(new Vector3(bunnyTransform.position.x, bunnyTransform.position.y, -MonoSingletonNoCreate<Camera_Underground>.instance.zoomDistance), false, true, 5f);
        this.close.TouchRelease();
    }
}

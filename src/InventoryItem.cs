using System;
using UnityEngine;

/// <summary>
/// An object that a user owns
/// </summary>
[Serializable]
public class InventoryItem
{
    // definition for this item
    public InventoryItemDef itemDef = null;

    // the number of this item a user owns - usually 1 for most items, more than 1 for stackable items
    // for example, a user might purchase 4 gems at once, which increment ownedNumber to 4
    // ownedNumber is ignored for bunnies
    public int ownedNumber = 0;

    // the guid for this item
    public int guid = 0;

    // bunny data

    // this bunny is named currently (if it is a bunny)
    public string bunnyName = string.Empty;

    // energy from 0 to 100 percent
    public float bunnyEnergy = 100.0f;

    // how much experience the bunny has got
    public int bunnyExperience = 0;

    // if this instance has already been initialized (to avoid conflicting guids)
    private bool inited = false;

    /// <summary>
    /// Initializes the inventoryItem with a guid (to keep track of the bunny)
    /// </summary>
    public void Init(int inGuid = -1)
    {
        // Init acts only on its first call; any later call, even with a different inGuid, leaves
        // guid as it is.
        if (!inited)
        {
            inited = true;
            // A supplied guid of 1 or more wins even over one already set; 0, negatives and the
            // default -1 fall through. E.g. Init(7) on guid 3 gives 7, Init() on guid 3 keeps 3,
            // Init() on guid 0 requests a new one.
            if (inGuid >= 1)
            {
                // guid was supplied from other client side - use it (save time from perform comunication with server)
                guid = inGuid;
            }
            else if (guid < 1)  // if it has no specified guid (0 is an invalid, temporary guid) 
            {
                // request a guid from the network controller
                guid = MonoSingletonNoCreate<NetworkControl>.instance.guidControl.requestGUID("normal");
            }
        }
    }
}

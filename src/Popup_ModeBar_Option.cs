/*
 * Serializable settings for one mode bar entry: names, inventory and decoration types, interact
 * mode, icon scale and offset, and show and hide positions.
 */
using UnityEngine;
[System.Serializable]
public class Popup_ModeBar_Option
{
    public string name;
    public string title;
    public InventoryType inventoryType;
    public DecorationType decorationType;
    public string emptyStoreCategory;
    public bool isDrilldown;
    public InteractMode interactMode;
    public float iconScale = 0.5f;
    public Vector3 iconOffset = Vector3.zero;
    public Vector2 showPosition = new Vector2(0, 82);
    public Vector2 hidePosition = new Vector2(0, -75);
}

/*
 * Plain dialog that, on each show, sets the hide button active or inactive per showHideButton and
 * copies dialogText into the label.
 */
using UnityEngine;

public class Popup_Generic_Dialog : Popup
{

    public GameObject hideButton;
    public string dialogText;
    public TextMesh labelDialogText;
    public bool showHideButton = true;

    // Use this for initialization
    public override void Start() {
        base.Start();

    }

    public override void Show() {
        base.Show();

        UpdateUI();
    }

    public override void UpdateUI() {
        if (!showHideButton)
        {
            hideButton.SetActiveRecursively(false);
        }
        else
        {
            hideButton.SetActiveRecursively(true);
        }

        // The text is assigned as given, with no wrapping or resizing, so it must be set before
        // Show or before another UpdateUI call.
        labelDialogText.text = dialogText;
    }
}

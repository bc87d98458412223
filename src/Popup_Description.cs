using UnityEngine;

/**
 * Pop up that shows a description text and a Hide button.
 */
public class Popup_Description : Popup
{
    /// <summary>
    /// UpdateUI skips empty text, so a value left from an earlier show stays on the label.
    /// </summary>
    public string dialogText;  //Set this BEFORE calling popup.Show()
    public string titleText;   //Set this BEFORE calling popup.Show()
    public int wordWrapWidth;
    public GameObject hideButton;
    public TextMesh labelDialogText;
    public bool showHideButton = true;

    // Use this for initialization
	public override void Start () {
        base.Start();
	}
	
	public override void Show(){
		base.Show();

		UpdateUI();
	}

    public override void ButtonRelease(string inAction){
        base.ButtonRelease(inAction);
    }
	
    /** @brief This is the good old SetText */
    public void SetText(string inText) {
        dialogText = inText;
        UpdateUI();
    }

	public override void UpdateUI(){
        if (!showHideButton) {
            hideButton.SetActiveRecursively(false);
        } else {
            hideButton.SetActiveRecursively(true);
        }

		if (dialogText != string.Empty) {
			// Apply dialog text
            labelDialogText.text = WordWrap.WrapText(dialogText, labelDialogText, wordWrapWidth);
			// The popup is resized to the wrapped label, so the text must be set before the
			// resize.
			gameObject.GetComponent<ResizeToLabel>().UpdateSize();
		}
        if (titleText != string.Empty) {
            // Apply title text
            titleLabel.text = titleText;
            if (fitTitleToBox != null) {
                fitTitleToBox.Localize();
            }
        }
    }
    
    /** @brief This is necessary to set the show label back to true
      * 
      * If you don't want the show label when calling the show() again, you need to set the showLabel to true yourself */
    public override void Exit_Popup() {
        // Reset to defaults on hide
        showHideButton = true;
        base.Exit_Popup();
    }
}

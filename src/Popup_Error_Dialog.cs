using UnityEngine;

/**
 * Pop up for giving error messages to user
 */
public class Popup_Error_Dialog : Popup
{
    public string dialogText;
    public TextMesh labelDialogText;

    // Use this for initialization
	public override void Start () {
        base.Start();
	}
	
	public override void Show(){
		base.Show();
		
		UpdateUI();
	}

	public override void UpdateUI(){
		// Text is wrapped to a fixed width of 1800.
		labelDialogText.text = WordWrap.WrapText(dialogText, labelDialogText, 1800);
	}
}

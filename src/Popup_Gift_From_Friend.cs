/*
 * Friend gift notice that shows either a star or a gem icon per isStars, plus dialogText wrapped
 * to 500 units. Start calls Show before base.Start.
 */
using UnityEngine;

public class Popup_Gift_From_Friend : Popup
{
    public exSprite iconUserImage;

    public TextMesh labelDialogText;
    public GameObject iconStar;
    public GameObject iconGem;
    public string dialogText = string.Empty;
    public bool isStars = true;
    
	public override void Start () {
	    Show();
        base.Start();
	}

	
	public override void Show() {
		base.Show();

        UpdateUI();
	}
	
	public override void ButtonRelease(string inAction) {
		base.ButtonRelease(inAction);
	}
    
    public override void UpdateUI() {
        if (isStars) {
            iconStar.SetActive(true);
            iconGem.SetActive(false);
        } else {
            iconStar.SetActive(false);
            iconGem.SetActive(true);
        }
        labelDialogText.text = WordWrap.WrapText(dialogText, labelDialogText, 500);
        // Resizing runs after wrapping so the popup fits the final text, and it needs a
        // ResizeToLabel component on the same object.
        gameObject.GetComponent<ResizeToLabel>().UpdateSize();
	}
}

/*
 * Feedback popup with no content or actions of its own. Start shows it at once, so it appears as
 * soon as the component starts, and all buttons go to the base Popup.
 */
using UnityEngine;

public class Popup_Feedback : Popup
{
    // Use this for initialization
    public override void Start() {
        base.Start();

        Show();
    }

    public override void Show() {
        base.Show();
        
        UpdateUI();
    }

    public override void ButtonRelease(string inAction) {
        base.ButtonRelease(inAction);
    }
    
    public override void UpdateUI() { }
    
    public override void Exit_Popup() {
        base.Exit_Popup();
    }
}

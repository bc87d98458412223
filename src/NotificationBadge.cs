/*
 * Sets the badge label's text, then sets the icon width to twice the label's rendered width plus
 * the remaining margin.
 */
using UnityEngine;

public class NotificationBadge : MonoBehaviour 
{
    public TextMesh label;
    public exSpriteBorder icon;
    
    private float defaultLabelWidth = 12f;
    
    public void setText(string text)
    {
        label.text = text;
        resizeMe();
    }
    
    private void resizeMe()
    {
        float extra = icon.width - (label.GetComponent<Renderer>().bounds.size.x * 2f);
        icon.width = (label.GetComponent<Renderer>().bounds.size.x * 2f) + extra;
    }
}

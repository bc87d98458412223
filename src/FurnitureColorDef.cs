/*
 * Reads one furniture colour row, taking its name, ID and integer H, S and V columns, and turns
 * them into an opaque Unity Color.
 */
using UnityEngine;

[System.Serializable()]
public class FurnitureColorDef : CSVReaderItemBase
{
    public string defName = "-1";
    public long longDefID = -1;
    public string defID = "-1";
    public float h;
    public float s;
    public float v;
    public Color color;
    public override void LoadEntry()
    {
        this.defName = this.LoadString("DefName");
        this.defID = this.LoadString("DefID");
        this.h = (float)this.LoadInt("H");
        this.s = (float)this.LoadInt("S");
        this.v = (float)this.LoadInt("V");
        int red, green, blue;
        // Hue is passed unscaled, while S and V go from 0–255 to 0–1, so S = 128 becomes about
        // 0.502; the integer RGB results are then scaled back to 0–1.
        ColorUtils.HsvToRgb(this.h, this.s/255f, this.v/255f, out red, out green, out blue);
        this.color = new Color((float)red / 255f, (float)green / 255f, (float)blue / 255f, 1f);
    }
}

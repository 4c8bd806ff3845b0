/*
 * Fades the map image's tint toward white, 0.6 gray or 0.4 gray, chosen by Enbl. Each frame it
 * closes a speed*deltaTime share of the gap, and the component removes itself five seconds after
 * Enbl.
 */
using UnityEngine;
using UnityEngine.UI;

public class DayStatusChange_Scripts : MonoBehaviour
{
    public Color Nowcolor;
    public Image MapTx;
    public Color[] ColorStat = new Color[3];
    public float speed = 1.2f;

    public void Enbl(int Colorstatid = 0)
    {
        ColorStat[0] = Color.white;
        ColorStat[1] = new Color(0.6f, 0.6f, 0.6f, 1);
        ColorStat[2] = new Color(0.4f, 0.4f, 0.4f, 1);
        MapTx = GameObject.FindGameObjectWithTag("Maptextures").GetComponent<Image>();
        Nowcolor = ColorStat[Colorstatid];
        enabled = true;
        Destroy(this, 5f);
    }

    void Update ()
    {
        MapTx.color = Color.Lerp(MapTx.color, Nowcolor, speed * Time.deltaTime);
    }
}

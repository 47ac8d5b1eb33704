// Stand-ins for three plug-ins that can't be had: the analytics front (LANRIDORFlurry), the ad
// banner (GBNHZshow) and the colour-picker asset (uCPf.ColorPicker).
using UnityEngine;

// The analytics plug-in's front: each event is logged to the console.
public class LANRIDORFlurry : MonoBehaviour
{
    public void pSetEventKeyVal(string key, string value) => Debug.Log("Analytics event: " + key + " = " + value);
    public void pSetEventStr(string text) => Debug.Log("Analytics event: " + text);
}

// The ad banner shown on pause: the type only, nothing is shown.
public class GBNHZshow : MonoBehaviour { }

namespace uCPf
{
    // The colour-picker asset's component: the colour it shows.
    public class ColorPicker : MonoBehaviour
    {
        public Color color;
    }
}

// Stand-in for the GBNHZ ad service: ad requests are recorded and logged, no ad is played.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Records each placement an ad was asked for.
/// </summary>
public class GBNHZshow
{
    private static GBNHZshow _instance;

    public static GBNHZshow Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GBNHZshow();
            }
            return _instance;
        }
    }

    public List<string> shown = new List<string>();

    public void Show(string placement)
    {
        shown.Add(placement);
        Debug.Log("Ad asked for at " + placement + " (none played)");
    }
}

// Stand-in for the LANRIDOR Flurry analytics SDK: events are kept in memory and logged, nothing is
// sent.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Records analytics events as "name:value".
/// </summary>
public class LANRIDORFlurry
{
    private static LANRIDORFlurry _instance;

    public static LANRIDORFlurry Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LANRIDORFlurry();
            }
            return _instance;
        }
    }

    public List<string> events = new List<string>();

    public void pSetEventKeyVal(string eventName, string value)
    {
        string e = eventName + ":" + value;
        events.Add(e);
        Debug.Log("Analytics event " + e);
    }
}

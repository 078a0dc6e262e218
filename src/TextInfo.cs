/*
 * Serializable name-value text pair; GetValue returns the value on an exact name match and an
 * empty string otherwise.
 */
using UnityEngine;

[System.Serializable]
public class TextInfo 
{
    [SerializeField]
    public string name;

    public string value; 

    public TextInfo()
    {

    }

    public string GetValue(string nameT)
    {
        if (nameT == name)
            return value;
        return string.Empty;
    }
}

/*
 * Reads and writes a set of save cells as XML, with the array written as a Saves element holding
 * Save items.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.IO;

[System.Serializable]
public class SaveContainer
{ 
    [XmlArray("Saves"), XmlArrayItem("Save")]
    public SaveCell[] campainSaver;
    
    public void Save(string path)
    {
        var serializer = new XmlSerializer(typeof(SaveContainer));
        // FileMode.Create overwrites any existing file.
        using (var stream = new FileStream(path, FileMode.Create))
            serializer.Serialize(stream, this);
    }
    
    public static SaveContainer Load(string path)
    {
        var serializer = new XmlSerializer(typeof(SaveContainer));
        // FileMode.Open requires the file to exist and throws otherwise; SaveManager.LoadData
        // catches that.
        using (var stream = new FileStream(path, FileMode.Open))
            return serializer.Deserialize(stream) as SaveContainer;
    }

    public static SaveContainer LoadFromText(string text)
    {
        var serializer = new XmlSerializer(typeof(SaveContainer));
        return serializer.Deserialize(new StringReader(text)) as SaveContainer;
    }
}

/*
 * Helpers that write an object to PlayerPrefs as an XML string and read it back. SaveData
 * serializes using its own type argument and returns the input unchanged. LoadData uses the
 * class's T and returns null when the result is not a T.
 */
using UnityEngine;
using System.Xml.Serialization;

public static class GenericXMLSerializer<T> where T : class {
    public static TData SaveData<TData>(TData prefDataParam, string prefKeyParam) {
        var nodeSerializer = new XmlSerializer(typeof(TData));
        System.IO.StringWriter writer = new System.IO.StringWriter();
        nodeSerializer.Serialize(writer, prefDataParam);
        PlayerPrefs.SetString(prefKeyParam, writer.ToString());
        return prefDataParam;
    }
    public static T LoadData(string prefKeyParam) {
        var nodeSerializer = new XmlSerializer(typeof(T));

        var text = PlayerPrefs.GetString(prefKeyParam);
        System.IO.StringReader reader = new System.IO.StringReader(text);
        return nodeSerializer.Deserialize(reader) as T;
    }
}

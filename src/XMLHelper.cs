/*
 * Reads and writes objects as XML with XmlSerializer, either from a file path or from a Unity
 * Resources text asset. Each method catches every exception and logs it through Debug.LogError
 * with the method name and path. It then returns null, or returns silently when saving, so a
 * caller can detect failure only by a null result.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// XML save and load of plain objects. Loading gives null when the file is missing or unreadable.
/// </summary>
public static class XMLHelper
{
    public static object DeSerializerObject(string path, Type type)
    {
        // A missing file returns null without a log entry, while a parse failure is logged.
        if (!File.Exists(path))
        {
            return null;
        }
        try
        {
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                XmlSerializer serializer = new XmlSerializer(type);
                return serializer.Deserialize(fs);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("DeSerializerObject " + path + " : " + e.Message);
            return null;
        }
    }

    public static void SerializerObject(string path, object obj)
    {
        try
        {
            string dir = Path.GetDirectoryName(path);
            // Path.GetDirectoryName returns an empty string for a bare file name, so no folder is
            // created in that case.
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                // The runtime type of obj sets the XML layout. A null obj throws here, and the
                // catch only logs it.
                XmlSerializer serializer = new XmlSerializer(obj.GetType());
                serializer.Serialize(fs, obj);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("SerializerObject " + path + " : " + e.Message);
        }
    }

    /// <summary>
    /// Reads a TextAsset from Resources.
    /// </summary>
    public static object DeSerializerObjectFromAssert(string path, Type type)
    {
        // A missing asset, or one that is not a TextAsset, gives null without a log entry.
        TextAsset text = Resources.Load(path) as TextAsset;
        if (text == null)
        {
            return null;
        }
        try
        {
            using (StringReader reader = new StringReader(text.text))
            {
                XmlSerializer serializer = new XmlSerializer(type);
                return serializer.Deserialize(reader);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("DeSerializerObjectFromAssert " + path + " : " + e.Message);
            return null;
        }
    }
}

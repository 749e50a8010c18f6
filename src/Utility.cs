/*
 * Thin static wrappers over Unity and .NET calls, each passing its arguments straight through.
 */
using System.Xml.Serialization;
using System.IO;
using UnityEngine;

public class Utility
{
    public static Transform FindChild(Component parent, string path)
    {
        return parent.transform.Find(path);
    }

    public static bool IsNullOrEmpty(string str)
    {
        return string.IsNullOrEmpty(str);
    }
}

public class HallResHelper
{
    public static TextAsset LoadTexgAsset(string path)
    {
        // The cast throws if the resource exists but is not a TextAsset. A missing resource gives
        // null.
        return (TextAsset)Resources.Load(path);
    }
}

public class XMlDesSer
{
    /// <summary>
    /// The result is typed as object, so callers cast it to T themselves. Malformed XML makes
    /// Deserialize throw.
    /// </summary>
    public static object XmlDeserialize<T>(string xml)
    {
        using (StringReader reader = new StringReader(xml))
        {
            return new XmlSerializer(typeof(T)).Deserialize(reader);
        }
    }
}

/*
 * Holds one JSON-defined point of a gate path, with its id, cj, num, sort and x, y, z position,
 * and decodes arrays of them.
 */
using UnityEngine;

public class GatePath : EEJsonObjectInterface
{

    public int id;
    public string cj;
    public int num;
    public int sort;
    public float x;
    public float y;
    public float z;
    public bool fromJson(EEJson json)
    {
        json.getValue("id", out id);
        json.getValue("cj", out cj);
        json.getValue("num", out num);
        json.getValue("sort", out sort);
        json.getValue("x", out x);
        json.getValue("y", out y);
        json.getValue("z", out z);
        return true;
    }

    public static GatePath[] GetArray(EEJson json, string key)
    {
        EEJson lJson = null;
        json.getValue(key, out lJson);
        return GetArray(lJson);
    }

    /// <summary>
    /// Builds one GatePath per element, in order. A null input gives null; fromJson always returns
    /// true.
    /// </summary>
    public static GatePath[] GetArray(EEJson json)
    {
        if (json == null)
        {
            return null;
        }
        GatePath[] lobjs = new GatePath[json.Count()];
        for (int index = 0; index < lobjs.Length; index++)
        {
            lobjs[index] = new GatePath();
            lobjs[index].fromJson(json.getAt(index));
        }
        return lobjs;

    }
}

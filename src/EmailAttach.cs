/*
 * Holds one mail attachment read from EEJson: an integer attachType and a raw EEJson value.
 * GetArray builds one instance for each element of a JSON array.
 */
using UnityEngine;

public class EmailAttach : EEJsonObjectInterface
{
    public int attachType;
    public EEJson value;
    
    public EmailAttach()
    {

    }

    /// <summary>
    /// Returns null in every case, and so does getHero; neither reads attachType or value.
    /// </summary>
    public Goods getItem()
    {
        return null;
    }

    public HeroObject getHero()
    {
        return null;
    }
    public bool fromJson(EEJson json)
    {
        json.getValue("attachType", out attachType);
        json.getValue("value", out value);
        return true;
    }

    public static EmailAttach[] GetArray(EEJson json, string key)
    {
        EEJson temp = null;

        json.getValue(key, out temp);

        // A missing key leaves temp null, so the result is null rather than an empty array.
        return GetArray(temp);
    }

    public static EmailAttach[] GetArray(EEJson json)
    {
        if (json == null)
        {
            return null;
        }

        EmailAttach[] array = new EmailAttach[json.Count()];
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = new EmailAttach();
            array[i].fromJson(json.getAt(i));
        }

        return array;
    }
}

/*
 * Reads "title" and "content" from JSON into public fields, and fromJson always returns true.
 */
using UnityEngine;

public class DuelRules : EEJsonObjectInterface
{
    public string title;
    public string content;

    public bool fromJson(EEJson json)
    {
        json.getValue("title", out title);
        json.getValue("content", out content);

        return true;
    }
}

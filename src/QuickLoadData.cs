/*
 * Reads id and notes from a JSON record into its properties and always reports success.
 */
using UnityEngine;

public class QuickLoadData : EEJsonObjectInterface {
    public int id { get; set; }
    public string notes { get; set; }

    public bool fromJson(EEJson json) {
        int outInt = 0;

        json.getValue("id", out outInt);
        id = outInt;

        string outStr = string.Empty;
        json.getValue("notes", out outStr);
        notes = outStr;

        return true;
    }
}

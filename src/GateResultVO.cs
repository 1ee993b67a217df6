/*
 * Holds a stage result read from JSON: exp, gold and stone values, their s-prefixed counterparts,
 * and a reward box.
 */
using UnityEngine;

public class GateResultVO : EEJsonObjectInterface
{

    public int exp;
    public int sexp;
    public int gold;
    public int sgold;
    public int stone;
    public int sstone;
    public BoxCO box;

    public bool fromJson(EEJson json)
    {
        json.getValue("exp", out exp);
        json.getValue("sexp", out sexp);
        json.getValue("gold", out gold);
        json.getValue("sgold", out sgold);
        json.getValue("stone", out stone);
        json.getValue("sstone", out sstone);
        // box stays null when the key is missing or its value is null or empty.
        box = BoxCO.GetBoxFromJson(json, "box");

        return true;
    }
}

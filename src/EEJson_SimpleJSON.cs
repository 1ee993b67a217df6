/*
 * Wraps one SimpleJSON node behind the EEJson interface. Keyed reads look up the child with
 * getNode, take its scalar text through scalarText and parse it with the invariant culture, so a
 * decimal point is always a dot whatever the machine's locale. Keyed writes go through setNode,
 * and the value setters change mData in place. Nested reads, through getValue for EEJson and
 * through getAt, wrap the child node in a new wrapper rather than copying it.
 */
using System.Globalization;
using SimpleJSON;


/// <summary>
/// EEJson over a SimpleJSON node. Scalars are read through their text, so a number and a numeric
/// string (12 and "12"), or a bool and "true", read the same; a read is true only when the key is
/// there, is not null and converts. Typed writes keep their JSON type: setValue("c", 100001) writes
/// "c":100001.
/// </summary>
public class EEJson_SimpleJSON : EEJson
{
    /// <summary>
    /// The wrapped node. When it is null, every read fails with 0, false or string.Empty, Count is
    /// 0, getAt gives null, and every write does nothing.
    /// </summary>
    public JSONNode mData;

    public override object getData() { return mData; }
    public override bool isValid() { return mData != null; }
    public override bool hasKey(string keyName) { return getNode(keyName) != null; }

    public override bool getValue(string keyName, out int v) { return toInt(getNode(keyName), out v); }
    public override bool getValue(string keyName, out float v) { return toFloat(getNode(keyName), out v); }
    public override bool getValue(string keyName, out double v) { return toDouble(getNode(keyName), out v); }
    public override bool getValue(string keyName, out long v) { return toLong(getNode(keyName), out v); }
    public override bool getValue(string keyName, out string v) { return toString(getNode(keyName), out v); }
    public override bool getValue(string keyName, out bool v) { return toBool(getNode(keyName), out v); }

    public override bool getValue(string keyName, out EEJson v)
    {
        // The wrapper holds the same node object, so a setValue through v changes this tree as
        // well.
        v = wrap(getNode(keyName));
        return v != null;
    }


    public override void setValue(string keyName, int v)     { setNode(keyName, new JSONData(v)); }
    public override void setValue(string keyName, float v)   { setNode(keyName, new JSONData(v)); }
    public override void setValue(string keyName, double v)  { setNode(keyName, new JSONData(v)); }
    public override void setValue(string keyName, long v)    { setNode(keyName, new JSONData(v)); }
    public override void setValue(string keyName, string v)  { setNode(keyName, new JSONData(v)); }
    public override void setValue(string keyName, bool v)    { setNode(keyName, new JSONData(v)); }

    public override void setValue(string keyName, EEJson v)
    {
        EEJson_SimpleJSON json = v as EEJson_SimpleJSON;
        // A null v, or an EEJson of another implementation, passes a null node to setNode.
        setNode(keyName, json == null ? null : json.mData);
    }

    /// <summary>
    /// These getters ignore whether the conversion worked. A value of "abc" gives 0 from getInt,
    /// and a missing mData gives 0 or false.
    /// </summary>
    public override int getInt()     { int v; toInt(mData, out v); return v; }
    public override double getDouble() { double v; toDouble(mData, out v); return v; }
    public override float getFloat() { float v; toFloat(mData, out v); return v; }
    public override long getLong()   { long v; toLong(mData, out v); return v; }
    public override bool getBool()   { bool v; toBool(mData, out v); return v; }
    /// <summary>
    /// A string or number gives its text; an object or array gives its JSON, so only an empty
    /// string gives string.Empty.
    /// </summary>
    public override string getString() { string v; toString(mData, out v); return v; }

    /// <summary>
    /// Each setter rewrites the node's own value through SimpleJSON's As setters, so the change
    /// shows wherever this node is referenced.
    /// </summary>
    public override void setInt(int v) { if (mData != null) mData.AsInt = v; }
    public override void setDouble(double v) { if (mData != null) mData.AsDouble = v; }
    public override void setFloat(float v) { if (mData != null) mData.AsFloat = v; }
    public override void setLong(long v) { if (mData != null) mData.AsLong = v; }
    public override void setBool(bool v) { if (mData != null) mData.AsBool = v; }
    public override void setString(string v) { if (mData != null) mData.Value = v; }

    public override int  Count() { return mData == null ? 0 : mData.Count; }
    public override EEJson getAt(int index) { return mData == null ? null : wrap(mData[index]); }

    /// <summary>
    /// With no node, the base class output is used.
    /// </summary>
    public override string ToJson() { return mData == null ? base.ToJson() : mData.ToString(); }


    private JSONNode getNode(string keyName)
    {
        return mData == null ? null : mData[keyName];
    }

    private void setNode(string keyName, JSONNode node)
    {
        if (mData != null)
        {
            mData[keyName] = node;
        }
    }

    private static EEJson wrap(JSONNode node)
    {
        return node == null ? null : new EEJson_SimpleJSON() { mData = node };
    }

    /// <summary>
    /// The text a scalar converts from; null for a missing key, an object or an array.
    /// </summary>
    private static string scalarText(JSONNode node)
    {
        return node is JSONData ? node.Value : null;
    }

    private static bool toInt(JSONNode node, out int v)
    {
        v = 0;
        string s = scalarText(node);
        // NumberStyles.Integer allows a sign and surrounding spaces but no decimal point, so
        // "12.5" fails and v is 0. "3000000000" overflows int and fails here, yet toLong reads it.
        return s != null && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v);
    }

    private static bool toLong(JSONNode node, out long v)
    {
        v = 0;
        string s = scalarText(node);
        return s != null && long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v);
    }

    private static bool toFloat(JSONNode node, out float v)
    {
        v = 0;
        string s = scalarText(node);
        // NumberStyles.Float takes a decimal point and an exponent, so "1e3" reads as 1000, but
        // "1,000" fails because thousands separators are not allowed.
        return s != null && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v);
    }

    private static bool toDouble(JSONNode node, out double v)
    {
        v = 0;
        string s = scalarText(node);
        return s != null && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v);
    }

    /// <summary>
    /// true/false in any case, or a whole number where 0 is false.
    /// </summary>
    private static bool toBool(JSONNode node, out bool v)
    {
        v = false;
        string s = scalarText(node);
        if (s == null)
        {
            return false;
        }
        // On failure bool.TryParse leaves v false, so the numeric fallback below starts from
        // false.
        if (bool.TryParse(s, out v))
        {
            return true;
        }
        long n;
        // Whole numbers only: "2" and "-1" give true and "0" gives false, but "1.0" fails and
        // returns false.
        if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
        {
            v = n != 0;
            return true;
        }
        return false;
    }

    private static bool toString(JSONNode node, out string v)
    {
        if (node == null)
        {
            v = string.Empty;
            return false;
        }
        // An object or array gives its JSON text and still returns true.
        v = node is JSONData ? node.Value : node.ToString();
        return true;
    }
}

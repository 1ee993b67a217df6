/*
 * A JSON wrapper used for server messages. EEJson is a base class whose virtual members return
 * empty defaults (0, false, empty string, null, "{ }") and whose setters do nothing. EEJsonCreator
 * returns EEJson_SimpleJSON instances wrapping a SimpleJSON node, either a new empty object or a
 * parsed string. Callers work only through EEJson, so any member the wrapper does not override
 * falls back to these defaults.
 */
using SimpleJSON;


public static class EEJsonCreator
{
    public static EEJson createJson()
    {
        return new EEJson_SimpleJSON() { mData = new JSONClass() };
    }

    public static EEJson parse(string strJson)
    {
        return new EEJson_SimpleJSON() { mData = JSONNode.Parse(strJson) };
    }
}


public class EEJson
{
    public virtual object getData() { return null; }
    public virtual bool isValid() { return false; }
    public virtual bool hasKey(string keyName) { return false; }

    /// <summary>
    /// Each out overload reports success through its bool and assigns v even on failure, so callers
    /// can read it either way.
    /// </summary>
    public virtual bool getValue(string keyName, out int v) { v = 0; return false; }
    public virtual bool getValue(string keyName, out float v) { v = 0; return false; }
    public virtual bool getValue(string keyName, out double v) { v = 0; return false; }
    public virtual bool getValue(string keyName, out long v) { v = 0; return false; }
    public virtual bool getValue(string keyName, out string v) { v = string.Empty; return false; }
    public virtual bool getValue(string keyName, out bool v) { v = false; return false; }
    public virtual bool getValue(string keyName, out EEJson v) { v = null; return false; }


    public virtual void setValue(string keyName, int v)     { }
    public virtual void setValue(string keyName, float v)   { }
    public virtual void setValue(string keyName, double v)  { }
    public virtual void setValue(string keyName, long v)    { }
    public virtual void setValue(string keyName, string v)  { }
    public virtual void setValue(string keyName, bool v)    { }
    public virtual void setValue(string keyName, EEJson v)  { }

    /// <summary>
    /// Keyless variants act on the current node's own value rather than on a named member.
    /// </summary>
    public virtual int getInt()     { return 0; }
    public virtual double getDouble() { return 0; }
    public virtual float getFloat() { return 0; }
    public virtual long getLong()   { return 0; }
    public virtual bool getBool()   { return false; }
    public virtual string getString() { return string.Empty; }

    public virtual void setInt(int v) { }
    public virtual void setDouble(double v) { }
    public virtual void setFloat(float v) { }
    public virtual void setLong(long v) { }
    public virtual void setBool(bool v) { }
    public virtual void setString(string v) { }

    /// <summary>
    /// Count and getAt give array access; the base reports an empty array.
    /// </summary>
    public virtual int  Count() { return 0; }
    public virtual EEJson getAt(int index) { return null; }

    public virtual string ToJson() { return "{ }"; }
    /// <summary>
    /// Key helpers wrap getValue and turn a failed lookup into a default, so a missing key and a
    /// stored 0 look the same, e.g. getInt("result") returns 0 in both cases.
    /// </summary>
    public virtual int getInt(string keyName) { int v; if (getValue(keyName, out v)) return v; else return 0; }
    public virtual double getDouble(string keyName) { double v; if (getValue(keyName, out v)) return v; else return 0; }
    public virtual float getFloat(string keyName) { float v; if (getValue(keyName, out v)) return v; else return 0; }
    public virtual long getLong(string keyName) { long v; if (getValue(keyName, out v)) return v; else return 0; }
    public virtual bool getBool(string keyName) { bool v; if (getValue(keyName, out v)) return v; else return false; }
    public virtual string getString(string keyName) { string v; if (getValue(keyName, out v)) return v; else return string.Empty; }
    /// <summary>
    /// getJson returns null on failure, unlike the other helpers, so check it before use.
    /// </summary>
    public virtual EEJson getJson(string keyName) { EEJson v; if (getValue(keyName, out v)) return v; else return null; }
}

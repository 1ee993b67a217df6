/*
 * Abstract base for one server exchange that keeps the outgoing EEJson and defaults Type to
 * httpType.game and IsJson to true. It parses the reply into Json when ResultData is assigned.
 * Subclasses read Json in SetData, so ResultData must be set before SetData, C or IsResultTrue
 * run, because Json stays null until then.
 */
using System;

public abstract class DataBase
{
    private int id;
    private httpType type;
    protected string data;

    private EEJson sendJson;

    private string resultData;
    private EEJson _json;

    private int c;

    byte[] resultBytes;
    bool isJson;

    public bool isReloadMsgRoot;

    public abstract void SetData();

    public DataBase(EEJson data)
    {
        type = httpType.game;
        isJson = true;
        SendJson = data;
    }

    public int Id
    {
        get { return id; }
        set { id = value; }
    }
    public httpType Type
    {
        get { return type; }
        set { type = value; }
    }
    public string Data
    {
        get { return SendJson.ToJson(); }
    }
    public EEJson SendJson
    {
        get { return sendJson; }
        set { sendJson = value; }
    }

    public string ResultData
    {
        get { return resultData; }
        set { resultData = value; _json = EEJsonCreator.parse(resultData); }
    }
    public EEJson Json
    {
        get { return _json; }
    }
    public int C
    {
        get
        {
            // A cached 0 counts as unread, so a reply whose "c" is 0 or absent is looked up again
            // on each access.
            if (c == 0)
            {
                Json.getValue("c", out c);
            }
            return c;
        }
    }
    public byte[] ResultBytes
    {
        get { return resultBytes; }
        set { resultBytes = value; }
    }
    public bool IsJson
    {
        get { return isJson; }
        set { isJson = value; }
    }

    public bool IsResultTrue()
    {
        int rs = 0;
        // True only when "rs" is present and equals 1.
        return Json.getValue("rs", out rs) && rs == 1;
    }
}

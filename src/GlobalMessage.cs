/*
 * Messages are parsed in two steps. fromJson copies raw strings out of EEJson, and SetData must
 * run afterwards to build the derived fields. MsgItem turns its RGB text into a Color and a hex
 * string, splits its image specs into ImgInfo slots, and resolves its market ids to Store entries
 * in GameData. MsgValue finds its MsgItem in GameData.MsgData by k_m. It then rewrites the ids
 * inside k_v into display names, chosen by the type code in k_t at the same position. ImgInfo
 * parses one pipe-separated image spec.
 */
using UnityEngine;

public class MsgItem : EEJsonObjectInterface{
    
    public int type;
    public MsgType Type;
    public string id;
    public string value;
    public string color;
    public string marketId;
    public string leftTopImg;
    public string leftEndImg;
    public string rightTopImg;
    public string rightEndImg;
    public string tempImg;
    public string msgPoint;
    public Vector3 point;
    public Color ColorTemp;
    public ImgInfo[] imgs;
    public System.Collections.Generic.List<Store> stores = null;
    public string ColorTempString;
    /// <summary>
    /// Reads color and marketId without null checks, so fromJson must have filled them. color is
    /// "R,G,B" with channels 0 to 255. For example, "255,128,0" gives Color(1, 0.502, 0) and
    /// ColorTempString "FF8000".
    /// </summary>
    public void SetData()
    {
        this.Type = (MsgType)type;
        string[] rgb = color.Split(',');
        ColorTemp = new Color(float.Parse(rgb[0]) / 255f, float.Parse(rgb[1]) / 255f, float.Parse(rgb[2]) / 255f);
        // int.ToString("X") drops leading zeros, so GetColorString pads each channel to two
        // characters (10 gives "A", then "0A") and the joined string stays six characters long.
        ColorTempString = string.Format("{0}{1}{2}", GetColorString(int.Parse(rgb[0]).ToString("X")), GetColorString(int.Parse(rgb[1]).ToString("X")), GetColorString(int.Parse(rgb[2]).ToString("X")));
        Debug.Log(ColorTempString);
        // The slots are fixed: 0 leftTop, 1 leftEnd, 2 rightTop, 3 rightEnd, 4 temp. A null or
        // empty source leaves its slot null.
        imgs = new ImgInfo[5];
        if (leftTopImg != null && leftTopImg.Length > 0)
            imgs[0] = new ImgInfo(leftTopImg);
        if (leftEndImg != null && leftEndImg.Length > 0)
            imgs[1] = new ImgInfo(leftEndImg);
        if (rightTopImg != null && rightTopImg.Length > 0)
            imgs[2] = new ImgInfo(rightTopImg);
        if (rightEndImg != null && rightEndImg.Length > 0)
            imgs[3] = new ImgInfo(rightEndImg);
        if (tempImg != null && tempImg.Length > 0)
            imgs[4] = new ImgInfo(tempImg);
        // msgPoint is "x,y" in whole numbers with z left at zero. For example, "120,-40" gives
        // (120, -40, 0). When msgPoint is empty, point keeps its default zero vector.
        if (msgPoint != null && msgPoint.Length > 0)
        {
            string[] po = msgPoint.Split(',');
            if (po.Length > 0)
            {
                point = new Vector3(int.Parse(po[0]), int.Parse(po[1]));
            }
        }
        // The list is rebuilt on every call, so running SetData twice does not duplicate stores.
        // "3,7" adds the stores under keys 3 and 7 of GameData.storeDicList, in that order.
        stores = new System.Collections.Generic.List<Store>();
        if (marketId.Length > 0)
        {
            string[] ss = marketId.Split(',');
            for (int i = 0; i < ss.Length; i ++)
            {
                stores.Add(GameData.storeDicList[int.Parse(ss[i])]);
            }
        }
    }

    /// <summary>
    /// Copies only the raw fields. It returns true whichever keys were present, and nothing derived
    /// is built until SetData runs.
    /// </summary>
    public bool fromJson(EEJson json)
    {
		json.getValue("type", out this.type);
        json.getValue("id", out this.id);
        json.getValue("value", out this.value);
        json.getValue("color", out this.color);
        json.getValue("marketId", out this.marketId);
        json.getValue("leftTopImg", out this.leftTopImg);
        json.getValue("leftEndImg", out this.leftEndImg);
        json.getValue("rightTopImg", out this.rightTopImg);
        json.getValue("rightEndImg", out this.rightEndImg);
        json.getValue("tempImg", out this.tempImg);
        json.getValue("msgPoint", out this.msgPoint);
        return true;
    }

    /// <summary>
    /// Pads a one-character string on the left with '0'. Longer strings come back unchanged.
    /// </summary>
    string GetColorString(string data)
    {
        if (data.Length < 2)
            return "0" + data;
        else
            return data;
    }
}

public class ImgInfo
{
    int x, y;
    string name, path;
    /// <summary>
    /// "name|path" sets only Name and Path. "name|x|y|path" also sets the offsets:
    /// "icon|10|-4|ui/a" gives X=10 and Y=-4. Any other part count leaves every field at its
    /// default: null strings and zero coordinates.
    /// </summary>
    public ImgInfo(string msgStr)
    {
        string[] data = msgStr.Split('|');
        switch(data.Length)
        {
            case 2:
                name = data[0];
                path = data[1];
                break;
            case 4:
                name = data[0];
                x = int.Parse(data[1]);
                y = int.Parse(data[2]);
                path = data[3];
                break;
        }
    }
    public int X
    {
        get { return x; }
        set { x = value; }
    }
    public int Y
    {
        get { return y; }
        set { y = value; }
    }
    public string Name
    {
        get { return name; }
        set { name = value; }
    }
    public string Path
    {
        get { return path; }
        set { path = value; }
    }
}

public class MsgValue : EEJsonObjectInterface
{
    public int k_m;
    public string k_v;
    public string k_t;
    public int k_at;
    public MsgItem msgItem;
    public MsgAnchorType maType;
    /// <summary>
    /// k_v and k_t are ';'-separated parallel lists. Each k_v entry is '|'-separated, and only its
    /// first part is swapped for a name looked up by its type code; the other parts are kept. For
    /// example, the entry "12|3" with a hero-name code becomes "&lt;name of hero 12&gt;|3". Codes
    /// not handled by the switch leave the entry as it was.
    /// </summary>
    public void SetData()
    {
        
        this.maType = (MsgAnchorType)this.k_at;
        this.msgItem = GameData.MsgData[this.k_m.ToString()];
        // With no type codes, k_v stays exactly as received, but msgItem has already been resolved
        // above.
        if (this.k_t.Length == 0) return;
        string[] vs = this.k_v.Split(';');
        string[] ts = this.k_t.Split(';');
        string result = string.Empty;
        for (int i = 0; i < vs.Length; i++)
        {
            string[] over = vs[i].Split('|');
            // ts is read at the same index as vs, so k_t needs at least as many entries as k_v.
            K_V_Type kvt = (K_V_Type)int.Parse(ts[i]);
            switch (kvt)
            { 
                case K_V_Type.BASE_ITEM_NAME:
                    over[0] = GameData.allGoods[over[0]].name;
                    break;
                case K_V_Type.BASE_HERO_NAME:
                    over[0] = GameData.heroData2[int.Parse(over[0])].name;
                    break;
                case K_V_Type.FEATURE_NAME:
                    over[0] = GameData.TeXingData[int.Parse(over[0])].name;
                    break;
                // Scans every list in worldBuilds and stops at the first matching buildId. If
                // nothing matches, the id text stays in place.
                case K_V_Type.GATE_BUILD_NAME:
                    bool isFind = false;
                    for (int j = 0; j < GameData.worldBuilds.Length; j++)
                    {
                        for (int u = 0; u < GameData.worldBuilds[j].Count; u++)
                        {
                            if (GameData.worldBuilds[j][u].buildId == int.Parse(over[0]))
                            {
                                over[0] = GameData.worldBuilds[j][u].name;
                                isFind = true;
                                break;
                            }
                        }
                        if (isFind) break;
                    }
                    break;
                // The first store with a matching id wins. Without a match, the id stays.
                case K_V_Type.MARKET_GOODS_NAME:
                    for (int j = 0; j < GameData.storesList.Count; j++)
                    {
                        if (GameData.storesList[j].id == int.Parse(over[0]))
                        {
                            over[0] = GameData.storesList[j].name;
                            break;
                        }
                    }
                    break;
                case K_V_Type.HOME_BUILD_NAME:
                    // Uses the name of the first location entry for that building type.
                    over[0] = GameData.buildLocaData[(BuildingType)int.Parse(over[0])][0].name;
                    break;
                case K_V_Type.HERO_SKILL_NAME:
                    over[0] = GameData.skillData[int.Parse(over[0])].name;
                    break;
                case K_V_Type.GIFT_NAME:
                    over[0] = GameData.jueXueData[int.Parse(over[0])].name;
                    break;
            }
            // Rejoins the parts by adding '|' after each one and then cutting the trailing
            // separator, so "a","b" becomes "a|b".
            string rStr = string.Empty;
            for (int j = 0; j < over.Length; j++)
            {
                rStr += over[j] + "|";
            }
            vs[i] = rStr.Substring(0, rStr.Length - 1);
        }
        // Rejoins the entries with ';' the same way, so k_v keeps its shape with only the ids
        // swapped.
        string tmp = string.Empty;
        for (int i = 0; i < vs.Length; i++)
        {
            tmp = tmp + vs[i] + ";";
        }
        this.k_v = tmp.Substring(0, tmp.Length - 1);
    }

    public bool fromJson(EEJson json)
    {
        json.getValue("k_m", out this.k_m);
        json.getValue("k_v", out this.k_v);
        json.getValue("k_t", out this.k_t);
        json.getValue("k_at", out this.k_at);
        return true;
    }
    /// <summary>
    /// Reads the nested array under key and hands it on. If getValue leaves it null, the result is
    /// null.
    /// </summary>
    public static MsgValue[] GetArray(EEJson json, string key)
    {
        EEJson array = null;
        json.getValue(key, out array);
        return GetArray(array);
    }
    /// <summary>
    /// Fills each element through fromJson only. Callers still need to call SetData on each value.
    /// </summary>
    public static MsgValue[] GetArray(EEJson json)
    {
        if (json == null)
            return null;
        MsgValue[] values = new MsgValue[json.Count()];
        for (int i = 0; i < values.Length; i++)
        {
            values[i] = new MsgValue();
            values[i].fromJson(json.getAt(i));
        }
        return values;
    }
}

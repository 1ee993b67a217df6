/*
 * Holds one level of one building type as read from configuration JSON, with upgrade requirements,
 * harvest and cooldown costs and the books the level can unlock. fromJson copies raw values,
 * several as comma-separated strings, and SetData must then be called to turn those strings into
 * int arrays and the bookIds list, since neither fromJson nor GetArray does it. Cooldown end times
 * are kept as floats and exposed both as floats and as truncated ints.
 */
using System;
using System.Collections.Generic;

public class BuildLocaData : EEJsonObjectInterface
{
    public BuildingType Type
    {
        get { return (BuildingType)type; }
    }
    /// <summary>
    /// The required predecessor building type, cast from exp_upgrade_checkbuildtype.
    /// </summary>
    public BuildingType upType
    {
        get { return (BuildingType)exp_upgrade_checkbuildtype; }
    }
    public bool isInit = true;
    public int type;            //建筑类型
    public int level;            //建筑等级
    public int exp_upgrade_checkrolelevel;    //建筑升级所需角色等级 没有为-1
    public int exp_upgrade_checkbuildtype;    //建筑升级所需前置建筑类型
    public int exp_upgrade_checkbuildlevel;    //建筑升级所需前置建筑等级
    public int exp_upgrade_subgold;             //建筑升级消耗资源数
    public int reapTimes;      //单次可收割资源数

    /// <summary>
    /// Each comma-separated string here has a parsed int[] companion that SetData fills; the arrays
    /// stay null until SetData runs.
    /// </summary>
    public string reapCd;
    public int[] ReapCd;
    
    public string clearCdPoint;        //立即完成消耗点券（cd<30min则为0）
    public int[] ClearCdPoint;

    public int forceReapTimes;       //收割至上限消耗
    public string forceReapPoint;
    public int[] ForceReapPoint;

    public int reapType;            //收割倍数 全部收割为1
    public string reapNum;
    public int[] Count;
    public string name;             //建筑名称
    public string bigIcon;           //建筑展示大图
    public string bigIconPath;
    public string minIcon;          //建筑小图标
    public string minIconPath;
    public string bigChar;           //建筑展示说明
    public string minChar;           //建筑小说明
    public int upgrade_restore_gold;   //资源累积上限基准值
    public string canShowBook;    //可产出秘籍id范围
    public string giftMaxLv; //最大极品等级
    public string[] lockBook;   //可解锁书籍

    /// <summary>
    /// Same ids as lockBook, held as a list for Contains lookups; set by SetData only when
    /// canShowBook is not empty.
    /// </summary>
    public List<string> bookIds;

    float _cdEnd = 0; //cd结束时间
    public int cd;  //cd总用时
    public DateTime leaveTime;
    public int state;  //不可用0、可选1、选中2
    float _reapCdEnd = 0;  //收割时间

    public float cdEnd_Float
    {
        get
        {
            return _cdEnd;
        }
        set
        {
            _cdEnd = value;
        }
    }

    public int cdEnd
    {
        // Truncates toward zero, so a stored 12.7 reads as 12.
        get { return (int)_cdEnd; }
        
        set { _cdEnd = value; }
    }

    public float reapCdEnd_Float
    {
        get
        {
            return _reapCdEnd;
        }
        set
        {
            _reapCdEnd = value;
        }
    }

    public SZUpData szUpData;  //神庄可升级数据

    public int reapCdEnd
    {
        get { return (int)_reapCdEnd; }
        
        // Only this int setter raises ShowNameUI2.isUpdate, when the new value is 0 or less; the
        // float property stores without that side effect.
        set { _reapCdEnd = value; 
            if (_reapCdEnd <= 0f)
            {
                ShowNameUI2.isUpdate = true;
            }
        }
    }

    public void SetData()
    {
        // Each string must hold an integer in every comma-separated element; an empty string
        // splits into one empty element, which int.Parse rejects with a FormatException. For
        // example "1,5,10" yields {1, 5, 10}.
        string[] temp = reapNum.Split(',');
        Count = new int[temp.Length];
        for (int i = 0; i < temp.Length; i++)
        {
            Count[i] = int.Parse(temp[i]);
        }

        temp = forceReapPoint.Split(',');
        ForceReapPoint = new int[temp.Length];
        for (int i = 0; i < temp.Length; i++)
        {
            ForceReapPoint[i] = int.Parse(temp[i]);
        }

        temp = clearCdPoint.Split(',');
        ClearCdPoint = new int[temp.Length];
        for (int i = 0; i < temp.Length; i++)
        {
            ClearCdPoint[i] = int.Parse(temp[i]);
        }

        temp = reapCd.Split(',');
        ReapCd = new int[temp.Length];
        for (int i = 0; i < temp.Length; i++)
        {
            ReapCd[i] = int.Parse(temp[i]);
        }

        // With an empty canShowBook, lockBook and bookIds keep whatever they held before.
        if (canShowBook.Length > 0)
        {
            lockBook = canShowBook.Split(',');
            bookIds = new List<string>(lockBook);
        }
    }

    #region EEJsonObjectInterface 成员
    public bool fromJson(EEJson json)
    {
        json.getValue("type", out type);
        json.getValue("level", out level);
        json.getValue("exp_upgrade_checkrolelevel", out exp_upgrade_checkrolelevel);
        json.getValue("exp_upgrade_checkbuildtype", out exp_upgrade_checkbuildtype);
        json.getValue("exp_upgrade_checkbuildlevel", out exp_upgrade_checkbuildlevel);
        json.getValue("exp_upgrade_subgold", out exp_upgrade_subgold);
        json.getValue("reapTimes", out reapTimes);
        json.getValue("reapCd", out reapCd);
        json.getValue("clearCdPoint", out clearCdPoint);
        json.getValue("forceReapTimes", out forceReapTimes);
        json.getValue("forceReapPoint", out forceReapPoint);
        json.getValue("reapType", out reapType);
        json.getValue("reapNum", out reapNum);
        json.getValue("name", out name);
        json.getValue("bigIcon", out bigIcon);
        json.getValue("bigIconPath", out bigIconPath);
        json.getValue("minIcon", out minIcon);
        json.getValue("minIconPath", out minIconPath);
        json.getValue("bigChar", out bigChar);
        json.getValue("minChar", out minChar);
        json.getValue("upgrade_restore_gold", out upgrade_restore_gold);
        json.getValue("canShowBook", out canShowBook);
        json.getValue("giftMaxLv", out giftMaxLv);
        // Both end times are read as ints and assigned through the int setters, so loading a
        // record whose reapCdEnd is 0 or below sets ShowNameUI2.isUpdate.
        int time;
        json.getValue("cdEnd", out time);
        cdEnd = time;
        json.getValue("cd", out cd);
        json.getValue("state", out state);
        json.getValue("reapCdEnd", out time);
        reapCdEnd = time;
        return true;
    }

    public static BuildLocaData[] GetArray(EEJson json, string key)
    {
        EEJson js = null;
        // Looks up key and hands the nested array to the overload below.
        json.getValue(key, out js);
        return GetArray(js);
    }

    public static BuildLocaData[] GetArray(EEJson json)
    {
        // A missing array yields an empty array rather than null.
        if (json == null)
        {
            return new BuildLocaData[0];
        }
        BuildLocaData[] params1 = new BuildLocaData[json.Count()];
        for (int i = 0; i < params1.Length; ++i)
        {
            params1[i] = new BuildLocaData();
            params1[i].fromJson(json.getAt(i));
        }
        return params1;
    }

    #endregion
}

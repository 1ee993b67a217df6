/*
 * Defines reward records and VIP tier records read from JSON. A RewardSystemInfo describes a
 * first-recharge or VIP reward. PayManager filters these by type, sorts them by target tier
 * through CompareTo, checks IsReward, and lists their point, gold, item and hero rewards. GetArray
 * builds an array of records from a JSON list. VIPInfo holds per-tier settings, and PayManager
 * shows their notes through GameData.VipInfos indexed by tier.
 */
using System;

public class RewardSystemInfo : IComparable
{
    public string id;
    public int type;
    public int exp_cond_checkcountpoint;
    public int exp_autoReward_givevip;
    public int exp_reward_givepoint;
    public int exp_reward_givegold;
    public string exp_reward_giveitem;
    public string exp_reward_givehero;
    public string exp_reward_givebox;
    public int exp_cond_checklogintime;
    public string name;
    public string cond1;
    public string cond2;
    public int needRmb;
    public int exp_cond_checkvippoint;
    public int exp_cond_subpoint;
    public string titleName;
    public string titlePath;
    public int exp_reward_givevip;
    public int exp_cond_checkrolelevel;

    /// <summary>
    /// Orders records by target tier, ascending. Example: tiers 3, 1 and 2 sort to 1, 2, 3. An
    /// argument that is not a RewardSystemInfo becomes null and throws on access.
    /// </summary>
    public int CompareTo(object obj)
    {
        RewardSystemInfo rs = obj as RewardSystemInfo;
        return exp_autoReward_givevip.CompareTo(rs.exp_autoReward_givevip);
    }

    /// <summary>
    /// True if any of the five reward kinds is present, box included, even though PayManager lists
    /// no box item. All three string fields must be non-null for Trim.
    /// </summary>
    public bool IsReward()
    {
        if (exp_reward_givepoint > 0 || exp_reward_givegold > 0 || exp_reward_giveitem.Trim().Length > 0 || exp_reward_givehero.Trim().Length > 0 || exp_reward_givebox.Trim().Length > 0)
        {
            return true;
        }
        return false;
    }

    public bool fromJson(EEJson json)
    {
        json.getValue("id", out id);
        json.getValue("type", out type);
        json.getValue("exp_cond_checkcountpoint", out exp_cond_checkcountpoint);
        json.getValue("exp_autoReward_givevip", out exp_autoReward_givevip);
        json.getValue("exp_reward_givepoint", out exp_reward_givepoint);
        json.getValue("exp_reward_givegold", out exp_reward_givegold);
        json.getValue("exp_reward_giveitem", out exp_reward_giveitem);
        json.getValue("exp_reward_givehero", out exp_reward_givehero);
        json.getValue("exp_reward_givebox", out exp_reward_givebox);
        json.getValue("exp_cond_checklogintime", out exp_cond_checklogintime);
        json.getValue("name", out name);
        json.getValue("cond1", out cond1);
        json.getValue("cond2", out cond2);
        json.getValue("needRmb", out needRmb);
        json.getValue("exp_cond_checkvippoint", out exp_cond_checkvippoint);
        json.getValue("exp_cond_subpoint", out exp_cond_subpoint);
        json.getValue("titleName", out titleName);
        json.getValue("titlePath", out titlePath);
        json.getValue("exp_reward_givevip", out exp_reward_givevip);
        json.getValue("exp_cond_checkrolelevel", out exp_cond_checkrolelevel);
        return true;
    }

    /// <summary>
    /// If the lookup leaves data null, the result is null rather than an empty array.
    /// </summary>
    public static RewardSystemInfo[] GetArray(EEJson json, string key)
    {
        EEJson data = null;
        json.getValue(key, out data);
        return GetArray(data);
    }

    /// <summary>
    /// Records follow the JSON element order, and the result of each fromJson call is ignored.
    /// </summary>
    public static RewardSystemInfo[] GetArray(EEJson json)
    {
        if (json == null) return null;
        RewardSystemInfo[] array = new RewardSystemInfo[json.Count()];
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = new RewardSystemInfo();
            array[i].fromJson(json.getAt(i));
        }
        return array;
    }
}

/// <summary>
/// Per-tier VIP settings read from JSON. PayManager reads notes by tier from GameData.VipInfos.
/// </summary>
public class VIPInfo : EEJsonObjectInterface
{
    public int vip;
    public int battleSkip;
    public int reapTimesA;
    public int reapTimesB;
    public int reapTimesC;
    public int resetGate;
    public int enterShui;
    public string buySp;
    public string buyEngey;
    public string buyGold;
    public string buyBox3;
    public string buyBox4;
    public string buyItem;
    public string buyStone;
    public string buyExStone;
    public string buyMorale;
    public string buyHero;
    public string buyExHero;
    public string notes;

    /// <summary>
    /// Purchase-related settings are kept as raw strings; this method only stores them and returns
    /// true.
    /// </summary>
    public bool fromJson(EEJson json)
    {
        json.getValue("vip", out vip);
        json.getValue("battleSkip", out battleSkip);
        json.getValue("reapTimesA", out reapTimesA);
        json.getValue("reapTimesB", out reapTimesB);
        json.getValue("reapTimesC", out reapTimesC);
        json.getValue("resetGate", out resetGate);
        json.getValue("enterShui", out enterShui);
        json.getValue("buySp", out buySp);
        json.getValue("buyEngey", out buyEngey);
        json.getValue("buyGold", out buyGold);
        json.getValue("buyBox3", out buyBox3);
        json.getValue("buyBox4", out buyBox4);
        json.getValue("buyItem", out buyItem);
        json.getValue("buyStone", out buyStone);
        json.getValue("buyExStone", out buyExStone);
        json.getValue("buyMorale", out buyMorale);
        json.getValue("buyHero", out buyHero);
        json.getValue("buyExHero", out buyExHero);
        json.getValue("notes", out notes);
        return true;
    }
}

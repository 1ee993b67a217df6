/*
 * Holds one stage definition read from JSON: scene and NPC assets, dialogue text, challenge
 * limits, rewards, and what the stage opens. fromJson copies each value from the key of the same
 * name, ignores whether the key was found, and always returns true. A missing key therefore leaves
 * whatever value getValue writes to that field.
 */
using UnityEngine;

public class Censorship : EEJsonObjectInterface
{
    public int effectType;
    public int gateSort;//关卡顺序
    public int id;
    public int buildId;
    public int actId;
    public int type;
    public string npcModePath;
    public string npcModeName;
    public string bitmapPath;
    public string bitmapName;
    public string npcName;
    public string say;
    public string npcSay;
    public string aceVOName;
    public string aceVOReadme;
    public string cj;
    public string CJLJ;
    public string buildGround;
    public string aceVOGround;
    public int rollRewardId;
    public string note1;
    public string note2;
    public string itemBaseId;
    public int challengeTimes;
    public int challengeSp;
    public string giveStone;
    public string giveItem;
    public string giveItemNum;
    public string startNotes;
    public string endNotes;

    public string openFun;//开启附属功能
    public string openBuild;//对应开启的建筑编号
    public string npcModeId;//开启建筑后,会走进该NPCID编号.

    public bool fromJson(EEJson json)
    {
        json.getValue("effectType", out effectType);//0表示没有效果 1表示有
        json.getValue("gateSort", out gateSort);//关卡顺序
        json.getValue("id", out id);
        json.getValue("buildId", out buildId);
        json.getValue("actId", out actId);
        json.getValue("type", out type);
        json.getValue("npcModePath", out npcModePath);
        json.getValue("npcModeName", out npcModeName);
        json.getValue("bitmapPath", out bitmapPath);
        json.getValue("bitmapName", out bitmapName);
        json.getValue("npcName", out npcName);
        json.getValue("say", out say);
        json.getValue("npcSay", out npcSay);
        json.getValue("aceVOName", out aceVOName);
        json.getValue("aceVOReadme", out aceVOReadme);
        json.getValue("cj", out cj);
        // The key is the upper-case CJLJ, matching the field, which is separate from the
        // lower-case cj read above.
        json.getValue("CJLJ",out CJLJ);
        json.getValue("buildGround", out buildGround);
        json.getValue("aceVOGround", out aceVOGround);
        json.getValue("rollRewardId", out rollRewardId);
        json.getValue("note1", out note1);
        json.getValue("note2", out note2);
        json.getValue("itemBaseId", out itemBaseId);
        json.getValue("challengeTimes", out challengeTimes);
        json.getValue("challengeSp", out challengeSp);
        // giveStone, giveItem and giveItemNum are read as strings, so any number parsing is left
        // to the code that uses them.
        json.getValue("giveStone", out giveStone);
        json.getValue("giveItem", out giveItem);
        json.getValue("giveItemNum", out giveItemNum);
        json.getValue("startNotes", out startNotes);
        json.getValue("endNotes", out endNotes);
        json.getValue("openFun",out openFun);
        json.getValue("openBuild", out openBuild);
        json.getValue("npcModeId", out npcModeId);

        return true;
    }

}

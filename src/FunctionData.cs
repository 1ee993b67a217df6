/*
 * Describes one configurable function entry read from JSON. GetArray builds one instance per JSON
 * element through fromJson, which fills the id, prefab name and type, then assigns the
 * comma-separated parm, whose setter parses it into the integer array par. The type integer picks
 * both the visibility rule in check and the panel opened by onClick, so the two switches must stay
 * in step. check reads shared state from GameData and InitGift.
 */
using UnityEngine;

public class FunctionData:EEJsonObjectInterface
{
    /// <summary>
    /// Values come from casting the type integer: 0 NoCheck, 1 Position, 2 Gift_Level, 3 Gift_Buy.
    /// Any other number makes check return false and makes onClick do nothing.
    /// </summary>
    private enum fuctionCheckType
    {
        fuctionCheckType_NoCheck,
        fuctionCheckType_Position,
        fuctionCheckType_Gift_Level,
        fuctionCheckType_Gift_Buy,
    };

    public FunctionData() { }
    public int functionId { get; set; }
    public string prefabName { get; set; }
    private string _parm;
    public string parm
    {
        get { return _parm; }
        set
        {
            _parm = value;
            // An empty string keeps the previous par, which is null on a fresh instance.
            if (value.Length > 0)
            {
                string[] splits = value.Split(',');

                if (splits != null && splits.Length > 0)
                {                   
                    par = new int[splits.Length];
                    for (int i = 0; i < splits.Length; i++)
                    {
                        // Each piece must parse as an integer, so "12,12" gives par {12,12}, while
                        // an empty piece such as in "5,,7" makes int.Parse throw.
                        par[i] = int.Parse(splits[i]);
                    }
                }
            }
        }
    }
    public int type { get; set; }

    public int[] par;

    /// <summary>
    /// Always returns true. parm is assigned last, so its setter runs the parse once the other
    /// fields are set.
    /// </summary>
    public bool fromJson(EEJson json)
    {
        int result;
        json.getValue("functionId", out result);
        functionId = result;

        string strResult;
        json.getValue("prefabName", out strResult);
        prefabName = strResult;

        json.getValue("type", out result);
        type = result;

        json.getValue("parm", out strResult);//用逗号隔开
        parm = strResult;

        return true;
    }

    public bool check()
    {
        switch ((fuctionCheckType)type)
        {            
            case fuctionCheckType.fuctionCheckType_NoCheck:
                // Shown only while the identify panel is open and the viewed item's id equals both
                // par[0] and par[1]; a parm that was never parsed leaves par null, and the entry is
                // not shown.
                if (GameData.IdtPanel != null && GameData.currIdtItem != null && par != null && par.Length >= 2 && GameData.currIdtItem.id == par[0] && GameData.currIdtItem.id == par[1])
                    return true;
                else
                {
                    return false;
                }
            case fuctionCheckType.fuctionCheckType_Position:
                return !GameData.role.isMaxOwz;
            case fuctionCheckType.fuctionCheckType_Gift_Level:
                // Returns true as soon as any type 3 reward is reached by the role level and
                // InitGift.giftTypes has no entry for it or holds a value other than 2. It returns
                // false when every such reward is marked 2 or none qualifies.
                foreach(RewardSystemInfo mRSI in GameData.rewardSystemInfos)
                {
                    if (mRSI.type == 3 && mRSI.exp_cond_checkrolelevel <= GameData.role.lv)
                    {
                        if (!InitGift.giftTypes.ContainsKey(mRSI.id) || InitGift.giftTypes[mRSI.id] != 2)
                            return true;
                    }
                }
                return false;
            case fuctionCheckType.fuctionCheckType_Gift_Buy:
                // Same rule as Gift_Level, applied to type 5 rewards.
                foreach (RewardSystemInfo mRSI in GameData.rewardSystemInfos)
                {
                    if (mRSI.type == 5 && mRSI.exp_cond_checkrolelevel <= GameData.role.lv)
                    {
                        if (!InitGift.giftTypes.ContainsKey(mRSI.id) || InitGift.giftTypes[mRSI.id] != 2)
                            return true;
                    }
                }
                return false;
                
                 
            default:            
            return false;
        }        
    }

    public void onClick()
    {
        switch ((fuctionCheckType)type)
        {            

            case fuctionCheckType.fuctionCheckType_NoCheck:
                ToolManager.OpenPrefabUI(BtnType.activity);
                break;
            
            case fuctionCheckType.fuctionCheckType_Position:
                ToolManager.OpenPrefabUI(BtnType.JoinFight);
                break;
            case fuctionCheckType.fuctionCheckType_Gift_Level:
                // The nav level is written before OpenPrefabUI so it is already set when the gift
                // panel opens. Gift_Level uses 1 and Gift_Buy uses 3.
                NavPanelBase.NavLevel[1] = 1;
                ToolManager.OpenPrefabUI(BtnType.gift);
                break;
            case fuctionCheckType.fuctionCheckType_Gift_Buy:
                NavPanelBase.NavLevel[1] = 3;
                ToolManager.OpenPrefabUI(BtnType.gift);
                break;
                
        }
    }
    /// <summary>
    /// 从json字符串中得到数组
    /// </summary>
    public static FunctionData[] GetArray(EEJson json, string key)
    {
		EEJson obj = null;
		json.getValue(key, out obj);
		return GetArray(obj);
    }
    public static FunctionData[] GetArray(EEJson json)
    {
        // A missing array gives null rather than an empty array, so callers must check for null.
        if (json == null)
            return (null);
        FunctionData[] arr = new FunctionData[json.Count()];
		for (int i = 0; i < arr.Length; i++)
        {
            arr[i] = new FunctionData();
            arr[i].fromJson(json.getAt(i));
        }
        return (arr);
    }
}

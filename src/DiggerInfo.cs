/*
 * Handles the reply to a 503001 dig request. A successful reply that contains an id advances the
 * counter for the hoe tier, applies item removals and count changes to the bag, and parses any box
 * for DiggerPanelInfo.UpDataPanel to display.
 */
using UnityEngine;
using System.Collections.Generic;
public class DiggerInfo : DataBase
{
    /// <summary>
    /// Hoe tier 1 to 3, used as hoeCount[hoe-1]. DiggerPanelInfo passes index-2, so copper 3 gives
    /// 1, silver 4 gives 2 and gold 5 gives 3.
    /// </summary>
    private int hoe;
    public BoxCO box;
    public DiggerInfo(EEJson data,int hoe)
        : base(data)
    {
        this.hoe = hoe;
    }
    public override void SetData()
    {
        if (IsResultTrue()&&Json.hasKey("id"))
        {
            // The counter climbs by one per successful dig and wraps once it passes 10. For
            // example, 10 becomes 11 and is reset to 0, so SetHoeCount shows BOSS only while it
            // sits at 10.
            DiggerPanelInfo.hoeCount[hoe-1]++;
            if (DiggerPanelInfo.hoeCount[hoe-1] > 10)
            {
                DiggerPanelInfo.hoeCount[hoe-1] = 0;
            }
            if (Json.hasKey("delItem"))
            {
                Goods[] delGoods = Goods.GetArray(Json, "delItem");
                for (int i = 0; i < delGoods.Length; i++)
                {
                    List<Goods> tempss = GameData.BBGoods.FindAll(x => x.id.Equals(delGoods[i].id));
                    if (tempss.Count > 0)
                    {
                        // A positive num overwrites the bag count of the first matching item, and
                        // zero or less removes that item; ids that are not in the bag are ignored.
                        if (delGoods[i].num > 0)
                        {
                            tempss[0].num = delGoods[i].num;
                        }
                        else
                        {
                            GameData.BBGoods.Remove(tempss[0]);
                        }
                    }
                }
            }
            EEJson temp=null;
            if(Json.getValue("box",out temp))
            {
                box = new BoxCO();
                box.fromJson(temp);
            }
            CameraLook.isResetNameUI = true;
        }
    }
}

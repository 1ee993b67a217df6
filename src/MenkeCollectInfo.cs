/*
 * Applies a resource collection reply for one retainer on success. The gold, prestige and stone
 * totals are overwritten. An "info" string then updates that retainer's count and timer for the
 * resource type named in the sent request.
 */
using System;
using UnityEngine;


//收取资源
public class MenkeCollectInfo : DataBase {

  public MenkeCollectInfo(EEJson data) : base(data){
	}
    public override void SetData(){
        if (IsResultTrue())
        {
            int gold;
            if (Json.getValue("gold", out gold))
            {
                GameData.role.gd = gold;
            }
            int prestige;
            if (Json.getValue("prestige", out prestige))
            {
                GameData.role.xw = prestige;
            } 
            int stone;
            if (Json.getValue("stone", out stone))
            {
                GameData.role.qhs = stone;
            }
            EEJson json = null;
            if (Json.getValue("info", out json))
            {
                // info is read as count,time. For example, "120,3600" sets the count to 120 and
                // the timer to 3600. A string with any other number of parts is ignored.
                string[] values = json.getString().Split(',');
                int type;
                // The type and id come from the request that was sent, not from the reply.
                SendJson.getValue("type",out type);
                string id = SendJson.getString("id");
                if (values.Length == 2)
                {
                    Debug.Log(values[0]);
                    Debug.Log(values[1]);
                    // Type 2 updates gold, 3 updates stone and 4 updates prestige. Any other type
                    // changes nothing.
                    switch (type)
                    { 
                        case 2:
                            // int.Parse throws if either part is not an integer.
                            MenKeManager.MenKeItemValues[id].GoldCount = int.Parse(values[0]);
                            MenKeManager.MenKeItemValues[id].GoldTimeFloat = int.Parse(values[1]);
                            break;
                        case 3:
                            MenKeManager.MenKeItemValues[id].StoneCount = int.Parse(values[0]);
                            MenKeManager.MenKeItemValues[id].StoneTimeFloat = int.Parse(values[1]);
                            break;
                        case 4:
                            MenKeManager.MenKeItemValues[id].PrestigeCount = int.Parse(values[0]);
                            MenKeManager.MenKeItemValues[id].PrestigeTimeFloat = int.Parse(values[1]);
                            break;
                    }
                }
            }
        }
    }
}

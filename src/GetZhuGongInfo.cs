/*
 * On success, stores the "master" entry as MenKeManager.ZhuGongItem, or sets it to null when the
 * reply has none. A failed reply leaves it untouched.
 */
using UnityEngine;


//获取主公信息
public class GetZhuGongInfo : DataBase {

  public GetZhuGongInfo(EEJson data) : base(data){
	}

    public override void SetData()
    {
        if (IsResultTrue())
        {
            EEJson json = null;
            if (Json.getValue("master", out json))
            {
                MenKeManager.ZhuGongItem = new RolesItem();
                MenKeManager.ZhuGongItem.fromJson(json);
            }
            else {
                MenKeManager.ZhuGongItem = null;
            }
        }
    }
}

/*
 * Deducts the returned energy from the role whenever the reply carries it, whether or not the
 * result is true.
 */
using UnityEngine;


//验证门客战斗
public class GetMenKeInfo : DataBase {

  public GetMenKeInfo(EEJson data) : base(data){
	}

    public override void SetData()
    {
        int energy; //失败时也返回此属性
        if (Json.getValue("energy", out energy))
        {
            GameData.role.UseJinLi(energy);
        }
    }
}

using System.Collections.Generic;


//辞退
public class OutMenKeInfo : DataBase {

  /// <summary>
  /// Dismisses a retainer; the local entry is removed only when the reply type is 3.
  /// </summary>
  public OutMenKeInfo(EEJson data) : base(data){
	}
    public override void SetData(){
        string roleId;
        int type;
        if (IsResultTrue() && Json.getValue("roleId", out roleId))
        {
            if (MenKeManager.MenKeItemValues.ContainsKey(roleId))
            {

                if (Json.getValue("type", out type) && type == 3)
                {
                    MenKeManager.MenKeItemValues.Remove(roleId);
                }
            }
        }
    }
}

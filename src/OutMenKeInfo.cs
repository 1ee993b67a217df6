using System.Collections.Generic;


//辞退
public class OutMenKeInfo : DataBase {

  /// <summary>
  /// Dismisses a retainer; its local value and list entries are removed only when the reply type is 3.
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
                    MenKeManager.MKItems = System.Array.FindAll(MenKeManager.MKItems, x => x.id != roleId);
                }
            }
        }
    }
}

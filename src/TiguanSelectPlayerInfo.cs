//踢馆查找玩家
public class TiguanSelectPlayerInfo : DataBase {

  /// <summary>
  /// Replaces the challenge opponent list on success; on failure the old list stays.
  /// </summary>
  public TiguanSelectPlayerInfo(EEJson data) : base(data){
	}
    
    public override void SetData()
    {
        if (IsResultTrue())
        {
            TiGuanManager.rolesList.Clear();
            EEJson json = null;
            if (Json.getValue("kicks", out json))
            {
                RolesItem[] roleList = RolesItem.GetArray(json);
                for (int i = 0; i < roleList.Length; i++)
                {
                    TiGuanManager.rolesList.Add(roleList[i]);
                }
            }
        }
    }
}

//添加好友查找玩家
public class AddFriendSelectPlayerInfo : DataBase {

  public AddFriendSelectPlayerInfo(EEJson data) : base(data){
	}

    /// <summary>
    /// The search results in AddFriendManager.roleList are replaced only when the result is true.
    /// </summary>
    public override void SetData()
    {
        if (IsResultTrue())
        {
            // A failed search keeps the previous results, while a successful reply without "users"
            // leaves the list empty.
            AddFriendManager.roleList.Clear();
            EEJson json = null;
            if (Json.getValue("users", out json))
            {
                RolesItem[] tempList = RolesItem.GetArray(json);
                for (int i = 0; i < tempList.Length; i++)
                {
                    AddFriendManager.roleList.Add(tempList[i]);
                }
            }
        }
        // Runs whatever the result, so the loading indicator also closes after a failed search.
        WaitingLoad.closeShow();
    }
}

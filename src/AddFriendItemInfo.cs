/*
 * Shows one search-result player (name, level and head icon) and sends a friend request, command
 * 602005 with type 1, for the stored role.
 */
using UnityEngine;

public class AddFriendItemInfo : MonoBehaviour 
{
    public UILabel2[] labTxt;
    public UITexture texture;

    public RolesItem role;
    public ManagerBase manager;

    /// <summary>
    /// The role is stored even when null; the labels are only filled for a non-null one.
    /// </summary>
    public void Show(RolesItem role)
    {
        this.role = role;
        if (role!=null)
        {
            labTxt[0].text = role.name;
            labTxt[1].text = string.Format("Lv{0}", role.lv);
            texture.aynascMainTexture = IconManager.getHeadIcon(ClientResData.getClientRes(role.resName).iconName);
        }
    }

    public void AddFriend()
    {
        EEJson eeJson = EEJsonCreator.createJson();
        eeJson.setValue("c", 602005);
        eeJson.setValue("roleId", role.id);
        eeJson.setValue("type", 1);
        LoadDataBase.loadDataBase.SendData(new AddFriendInfo(eeJson));
    }
}

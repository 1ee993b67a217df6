/*
 * Friend list row: shows a friend's name, level and a sex-based head icon, and forwards delete,
 * view and message actions with its role to the owning FriendManager.
 */
using UnityEngine;

/// <summary>
/// 好友列表的单个预设体的脚本
/// </summary>
public class FriendItemInfo : MonoBehaviour
{
    public UILabel2[] labTxt;
    public UITexture texture;

    public RolesItem role;
    public ManagerBase manager;

    public void Show(RolesItem role)
    {
        this.role = role;
        if (role != null)
        {
            labTxt[0].text = role.name;
            labTxt[1].text = string.Format("Lv{0}", role.lv);
            texture.aynascMainTexture = IconManager.getHeadIcon(role.sex == 1 ? "woman" : "man");
        }
    }

    /// <summary>
    /// Each action casts manager, so it must hold a FriendManager.
    /// </summary>
    public void Del()
    {
        ((FriendManager)manager).DelFriend(role);
    }

    public void LookAt()
    {
        ((FriendManager)manager).ChaKan(role);
    }

    public void Email()
    {
        ((FriendManager)manager).LeaveWord(role);
    }
}

/*
 * One row of the CouJiaManager list: shows a player's name, level and a head icon chosen by sex,
 * and can challenge or remove that player.
 */
using UnityEngine;

public class CJItemInfo : MonoBehaviour {
    public UITexture texture;
    public UILabel2[] labTxt;

    public RolesItem role;
    public ManagerBase manager;

    public void Show(RolesItem role)
    {
        this.role = role;
        if (role != null)
        {
            labTxt[0].text = role.name;
            labTxt[1].text = string.Format("Lv{0}", role.lv);
            // Sex 1 picks the woman icon; any other value picks man.
            texture.aynascMainTexture = IconManager.getHeadIcon(role.sex == 1 ? "woman" : "man");
        }
    }

    public void TiGuan()
    {
        EEJson eeJson = EEJsonCreator.createJson();
        eeJson.setValue("c", 501003);
        eeJson.setValue("id", role.id);
        ToolManager.CallBackOpenPanel = BtnType.challenger;
        LoadDataBase.loadDataBase.SendData(new TiGuanDataInfo(eeJson,role ));
    }

    public void Del()
    {
        EEJson eeJson = EEJsonCreator.createJson();
        eeJson.setValue("c", 602011);
        eeJson.setValue("roleId", role.id);
        eeJson.setValue("type", 3);
        LoadDataBase.loadDataBase.SendData(new OutMenKeInfo(eeJson));

        // The role is removed from the shared list and the list rebuilt at once, without waiting
        // for a reply; manager must be a CouJiaManager or the cast throws.
        CouJiaManager.rolesList.Remove(role);
        ((CouJiaManager)manager).ReloadRole();
    }
}

/*
 * Loads and displays the player's friend list and handles delete and view actions on it.
 * SelectPlayer runs from Start, sends a 602001 query and sets this manager as
 * LoadDataBase.profilerPanel. UpDataPanel then acts on each reply by its code: on 602002 it
 * rebuilds the list from the static roleList, on 300022 it shows a role's heroes, and on 602012 it
 * finishes a delete. DelFriend and ChaKan store the target role in a field before sending, and the
 * matching reply handler reads that field, so only the most recent request of each kind is
 * remembered.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 好友管理
/// </summary>
public class FriendManager : ManagerBase
{
    /// <summary>
    /// 角色列表
    /// </summary>
    public static List<RolesItem> roleList = new List<RolesItem>();
    /// <summary>
    /// 面板显示的数据
    /// </summary>
    public GameObject[] panel;
    /// <summary>
    /// 数据更新标识
    /// </summary>
    public static bool isReload = false;
    /// <summary>
    /// 要删除的角色
    /// </summary>
    RolesItem delRole;
    /// <summary>
    /// 查看角色
    /// </summary>
    RolesItem ckRolesItme;
    // Use this for initialization
    void Start()
    {
        SelectPlayer();
    }

    /// <summary>
    /// 查好有
    /// </summary>
    public void SelectPlayer()
    {
        // Asks for up to 1000 entries from offset 0 with type 1; MenKeManager.GetMenKe sends the
        // same 602001 code with type 3.
        EEJson jd = EEJsonCreator.createJson();
        jd.setValue("c", 602001);
        jd.setValue("type", 1);
        jd.setValue("start", 0);
        jd.setValue("size", 1000);
        LoadDataBase.profilerPanel = this;
        LoadDataBase.loadDataBase.SendData(new SelectPlayerInfo(jd));
    }

    // Update is called once per frame
    void Update()
    {
    }
    void OnEnable()
    {
    }

    /// <summary>
    /// 刷新面板
    /// </summary>
    /// <param name="data"></param>
    public override void UpDataPanel(DataBase data)
    {
        base.UpDataPanel(data);
        // Any reply code other than these three is ignored after the base handling.
        switch (data.C)
        {
            case 602002:
                ReloadRole();
                break;
            case 300022:
                CallChaKan(data.Json);
                break;
            case 602012:
                CallDelFriend(data.Json);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 重载数据
    /// </summary>
    public void ReloadRole()
    {
        // Looping on childCount while destroying works because DestroyObject defers removal to the
        // end of the frame, so child indices stay valid during the loop.
        for (int i = 0; i < panel[0].transform.childCount; i++)
        {
            DestroyObject(panel[0].transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < roleList.Count; i++)
        {

            GameObject item = Instantiate(panel[1]) as GameObject;
            // Reparenting keeps world values, so scale and local position are reset after it to
            // place the clone in the grid.
            item.transform.parent = panel[0].transform;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(0, 0, -2);
            FriendItemInfo fi = item.GetComponent<FriendItemInfo>();
            fi.Show(roleList[i]);
            // Gives each row a reference back to this manager.
            fi.manager = this;
            item.SetActive(true);
        }
        // SortRole is invoked by name after 0.1 s, so the deferred destruction of the old rows is
        // done before UIGrid lays out the new ones; renaming SortRole breaks this call.
        Invoke("SortRole", 0.1f);
    }
    public void SortRole()
    {
        panel[0].GetComponent<UIGrid>().RepositionByAll();
    }

    /// <summary>
    /// 删除好友
    /// </summary>
    /// <param name="role"></param>
    public void DelFriend(RolesItem role)
    {
        // delRole is read by CallDelFriend when the reply comes; a second delete before then
        // overwrites it.
        delRole = role;
        EEJson jd = EEJsonCreator.createJson();
        jd.setValue("c", 602011);
        jd.setValue("roleId", role.id);
        jd.setValue("type", 1);
        LoadDataBase.loadDataBase.SendData(new DelFriendInfo(jd));
    }
    public void CallDelFriend(EEJson json)
    {
        // Only rs 1 changes anything: the first entry equal to delRole is removed from the static
        // list and the rows are rebuilt.
        int rs = json.getInt("rs");
        if (rs == 1)
        {
            roleList.Remove(delRole);
            ReloadRole();
        }
    }

    /// <summary>
    /// 查看
    /// </summary>
    /// <param name="role"></param>
    public void ChaKan(RolesItem role)
    {
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 300021);
        json.setValue("roleId", role.id);
        // Kept so CallChaKan can show this role's name beside the heroes from the reply.
        ckRolesItme = role;
        LoadDataBase.loadDataBase.SendData(new LookAtInfo(json));

    }
    public void CallChaKan(EEJson json)
    {
        int rs = json.getInt("rs");
        if (rs == 1)
        {
            // Open message panels are closed before the hero view is created.
            ToolManager.CloseAllMsgPanel();
            TGShowHero.CreateTGShowHero(HeroObject.GetArray(json, "heros"), ckRolesItme.name, json.getString("maxPosNum"));
        }
    }

    public void LeaveWord(RolesItem role)
    {
        // A null role is ignored, so the mail system is not opened.
        if (role == null)
        {
            return;
        }
        // Opens the mail system at layer 5 for sending, prefilled with the role's name.
        MailSystem.getInstance().setLayer(5);
        MailSystem.getInstance().openForSend(role.name,string.Empty);
    }
}

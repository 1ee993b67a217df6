/*
 * Shows the rivals who hold a book piece and sends the request to take it from one of them. The
 * piece and the rival list are static, so they are shared across instances. CreatePartRival loads
 * the prefab, creteUI instantiates it and calls Show, and Show fills the player's own stats and
 * rebuilds one RivalInfo row per rival. RivalInfo rows call back into Rob, which sends at once or
 * after a confirm dialog. syntheticPreview separately shows the role's countdown each second.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PartRivalManager : ManagerBase
{
    public GameObject[] panel;

    public UILabel2[] labTxt;

    public static Goods part;

    public static RolesItem role;

    /// <summary>
    /// Read by ReloadRole and by RivalInfo.OnPress; this file never fills it.
    /// </summary>
    public static List<RolesItem> rivalRoles = new List<RolesItem>();

    public void Show(Goods part)
    {
        PartRivalManager.part = part;

        this.ReloadRole();

        labTxt[0].text = GameData.role.name;
        labTxt[1].text = string.Format("Lv{0}", GameData.role.lv);
        labTxt[2].text = string.Format("{0}/{1}", GameData.role.jl, GameData.role.jlsx);
        labTxt[3].text = this.ChangeNo(GameData.role.gd);
        labTxt[4].text = this.ChangeNo(GameData.role.qhs);
        labTxt[5].text = this.ChangeNo(GameData.role.yb);
        labTxt[6].text = string.Format("{0}/{1}", GameData.role.sCount, GameData.role.slaveCount);
        labTxt[7].text = this.ChangeNo(GameData.GetRoleZDL());
        labTxt[8].text = part.name;
    }

    /// <summary>
    /// Truncates rather than rounds. 123456 has six digits, drops the last four and becomes "12万".
    /// 1234567890 has ten digits, drops the last eight and becomes "12亿". Values of four digits or
    /// fewer are returned unchanged.
    /// </summary>
    public string ChangeNo(int how)
    {
        string tem = how.ToString();
        if (tem.Length >= 9)
        {
            tem = tem.Substring(0, tem.Length - 8);
            tem += "亿";
        }
        else if (tem.Length >= 5)
        {
            tem = tem.Substring(0, tem.Length - 4);
            tem += "万";
        }
        return tem;
    }

    /// <summary>
    /// 生成角色
    /// </summary>
    public void ReloadRole()
    {
        // Destroy takes effect at the end of the frame, so childCount stays the same and every
        // index is valid while this loop runs.
        for (int i = 0; i < panel[0].transform.childCount; i++)
        {
            Destroy(panel[0].transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < rivalRoles.Count; i++)
        {
            GameObject item = Instantiate(panel[1]) as GameObject;
            item.transform.parent = panel[0].transform;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(0, 0, -1);
            item.GetComponent<RivalInfo>().Show(rivalRoles[i], PartRivalManager.part.name);
        }
        Invoke("SortRole", 0.1f);
    }

    public void SortRole()
    {
        panel[0].GetComponent<UIGrid>().RepositionByAll();
    }

    /// <summary>
    /// Kept so that RobRole, which may run later from the dialog callback, sends the same request.
    /// </summary>
    private EEJson robJson;

    /// <summary>
    /// 抢夺角色的编号
    /// </summary>
    /// <param name="role"></param>
    public void Rob(RolesItem role)
    {
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 402005);
        json.setValue("grabRole", role.id);
        json.setValue("pieceId", PartRivalManager.part.baseId);
        robJson = json;
        // When cjgBhTime is above zero, the confirm dialog calls RobRole and the isSendRob guard
        // is not checked. Otherwise, a second click within 0.5 s of sending is ignored.
        if (GameData.role.cjgBhTime > 0)
        {
            GameData.ShowMsgPanel(GameData.MsgData["180206"], new EventHandler(RobRole));
            return;
        }
        else
        {
            if (!isSendRob) return;
            isSendRob = false;
            RobRole(null,null);
        }
    }

    public void RobRole(object sender, EventArgs e)
    {
        // CallBackOpenPanel is set to books before the request goes out.
        ToolManager.CallBackOpenPanel = BtnType.books;
        LoadDataBase.loadDataBase.SendData(new CJGQingDuoInfo(robJson));
        Invoke("ResetIsSendRob", 0.5f);
    }

    private bool isSendRob = true;

    public void ResetIsSendRob()
    {
        isSendRob = true;
    }
    //上层调用
    public void Close()
    {
        // Opens the books UI before clearing the static partRival reference.
        ToolManager.OpenPrefabUI(BtnType.books);
        ClosePartRival();
    }


    /// <summary>
    /// Holds the instance only inside creteUI. Afterwards the panel is owned through
    /// ToolManager.prefabPanel and this field is null again.
    /// </summary>
    public static GameObject partRival;

    /// <summary>
    /// 创建秘籍合成器
    /// </summary>
    public static void CreatePartRival(Goods part)
    {

        if (partRival == null)
        {
            ToolManager.ClosePrefabUI();
            string uiPath = "WXQY/assets/ui/compoundBooks.ui";
            // The piece and the ui path travel in parm; creteUI reads parm[0] as the Goods and
            // parm[1] as the path.
            ResManager.createRes(uiPath, "robBooks",
                                 "GUI/Books/prefab/compoundBooks/robBooks", creteUI, part, uiPath);
        }
    }

    public static void creteUI(UnityEngine.Object resObj, params System.Object[] parm)
    {
        if (resObj)
        {
            partRival = Instantiate(resObj) as GameObject;
            partRival.transform.parent = GameData.IdtParent.transform;
            partRival.transform.localScale = Vector3.one;
            partRival.transform.localPosition = new Vector3();
            partRival.GetComponent<PartRivalManager>().Show(parm[0] as Goods);
            partRival.SetActive(true);
            ToolManager.prefabPanel = partRival;
            partRival = null;
            // The path is handed to the DestroyPrefabUIManager component added to the panel.
            DestroyPrefabUIManager des = ToolManager.prefabPanel.AddComponent<DestroyPrefabUIManager>();
            des.uiPath = parm[1].ToString();
        }
    }

    /// <summary>
    /// 关闭秘籍合成器
    /// </summary>
    public static void ClosePartRival()
    {
        if (partRival != null)
        {
            GameObject obj = partRival;
            partRival = null;
            Destroy(obj);
        }
    }
}

public class RivalInfo : MonoBehaviour
{
    public UITexture texture;

    public UILabel2[] labTxt;

    public ManagerBase manager;

    public RolesItem roleItem;

    public LevelImgManager levelImg;

    public UISprite sprite;

    /// <summary>
    /// Colours the rival by player level minus rival level. A gap under 5 either way is green,
    /// above 5 is blue and below -5 is red. For example, player 30 against rival 24 is 6, so blue.
    /// A gap of exactly 5 or -5 matches no branch and leaves the previous text and sprite.
    /// </summary>
    public void Show(RolesItem role, string strName)
    {
        if (role != null)
        {
            roleItem = role;
            Debug.Log(role.resName);
            Debug.Log(ClientResData.getClientRes(role.resName).iconName);
            texture.aynascMainTexture = IconManager.getHeadIcon(ClientResData.getClientRes(role.resName).iconName);
            labTxt[0].text = role.name;
            labTxt[3].text = strName;
            levelImg.show(role.lv);

            if (Mathf.Abs(GameData.role.lv - role.lv) < 5)
            {
                labTxt[0].color = Color.green;
                labTxt[2].text = "有一定几率夺得";
                sprite.spriteName = "NewUI_v001_rw_ns";
            }
            else if (GameData.role.lv - role.lv > 5)
            {
                labTxt[0].color = Color.blue;
                labTxt[2].text = "有较小几率夺得";
                sprite.spriteName = "NewUI_v001_rw_ls";
            }
            else if (GameData.role.lv - role.lv < -5)
            {
                labTxt[0].color = Color.red;
                labTxt[2].text = "有较大几率夺得";
                sprite.spriteName = "NewUI_v001_rw_hs";
            }
        }
    }

    public void Rob()
    {
        (manager as PartRivalManager).Rob(roleItem);
    }

    /// <summary>
    /// On release, compares the grid's x position with (count - 2) × -300. With 5 rivals the limit
    /// is -900, so a list dragged to -950 requests the rival list again for the same piece.
    /// </summary>
    public void OnPress(bool press)
    {
        if (!press)
        {
            float i = (manager as PartRivalManager).panel[0].transform.localPosition.x;
            float j = (PartRivalManager.rivalRoles.Count - 2) * -300;
            Debug.Log(string.Format("{0},{1}", i, j));
            if (i < j)
            {
                WaitingLoad.showWaiting(GameData.IdtParent.transform);
                EEJson json = EEJsonCreator.createJson();
                json.setValue("c", 402003);
                json.setValue("pieceId", PartRivalManager.part.baseId);
                LoadDataBase.loadDataBase.SendData(new CJGLoadAllRolesInfo(json, PartRivalManager.part));
            }
        }
    }


}

/// <summary>
/// A popup whose ResetPanel runs every second from one second after Start. It shows cjgBhTime as
/// seconds formatted through GetTimeSpanString, or clears the label when that time is zero or less.
/// </summary>
public class syntheticPreview : MonoBehaviour
{
    /// <summary>
    /// 当前时间
    /// </summary>
    public UILabel2 labText;
    /// <summary>
    /// 0 合成界面  1时间界面
    /// </summary>
    public GameObject[] btns;

    void Start()
    {
        InvokeRepeating("ResetPanel", 1.0f, 1.0f);
    }

    void Update()
    {

    }

    /// <summary>
    /// 重新设置面板
    /// </summary>
    public void ResetPanel()
    {
        if (GameData.role.cjgBhTime > 0)
        {
            labText.text = GameData.GetTimeSpanString(new TimeSpan(0, 0, GameData.role.cjgBhTime));
        }
        else
        {
            labText.text = string.Empty;
        }
    }
}

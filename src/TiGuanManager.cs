/*
 * Drives the challenge screen, showing the player's own stats and a grid of rival cards built from
 * the static rolesList. On start it either clears the list and asks the server for players, or,
 * when isCallback was set, reuses the cached list and rebuilds the cards. Server data arrives
 * through UpDataPanel, where code 501002 triggers the rebuild.
 */
using UnityEngine;
using System.Collections.Generic;

public class TiGuanManager : ManagerBase
{

    public UILabel2[] labTxt;
    public GameObject[] panel;
    /// <summary>
    /// Static, so the list and the callback flag outlive this component and are shared across
    /// instances.
    /// </summary>
    public static List<RolesItem> rolesList = new List<RolesItem>();
    public static bool isCallback = false;
    public int maxPage = 0;
    public int index = 1;
    void Start()
    {
        GameData.HideIdtPanel();
        //调用获取玩家数据的接口
        if (!isCallback)
        {
            rolesList.Clear();
            SelectPlayer();
        }
        else
        {
            // The flag is cleared, so the next start fetches again unless something sets it once
            // more.
            isCallback = false;
            ReloadRole();
        }

        ShowTxt();
        GameData.CallMsgAnchor(1);
    }

    public void ShowTxt()
    {
        labTxt[0].text = GameData.role.name;
        labTxt[1].text = string.Format("Lv{0}", GameData.role.lv);
        labTxt[2].text = string.Format("{0}/{1}", GameData.role.jl, GameData.role.jlsx);
        labTxt[3].text = ChangeNo(GameData.role.gd);
        labTxt[4].text = ChangeNo(GameData.role.qhs);
        labTxt[5].text = ChangeNo(GameData.role.yb);
        labTxt[6].text = string.Format("{0}/{1}", GameData.role.sCount, GameData.role.slaveCount);
        labTxt[7].text = ChangeNo(GameData.GetRoleZDL());
    }

    public void ReloadRole()
    {
        for (int i = 0; i < panel[0].transform.childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so the children stay countable while
            // this loop runs. The grid is repositioned later by SortRole.
            Destroy(panel[0].transform.GetChild(i).gameObject);
        }
        //计算最大页数
        maxPage = rolesList.Count / 4;
        for (int i = 0; i < rolesList.Count; i++)
        {
            GameObject star=Instantiate(panel[1]) as GameObject;
            star.transform.parent=panel[0].transform;
            star.transform.localScale=Vector3.one;
            star.transform.localPosition=new Vector3(0,0,-2);
            TGRoleItem temp = star.GetComponent<TGRoleItem>();
            temp.Show(rolesList[i]);
            temp.manager = this;
            star.SetActive(true); 
        }
        // Repositioning waits 0.1 seconds, so the destroyed cards are gone and the new ones are in
        // place.
        Invoke("SortRole", 0.1f);
        
    }

    public string ChangeNo(int how)
    {
        string num = how.ToString();
        // Nine or more digits drop the last eight and add 亿, and five to eight digits drop the
        // last four and add 万, with no rounding. 123456 becomes 12万 and 1234567890 becomes 12亿.
        if (num.Length >= 9)
        {
            num = num.Substring(0, num.Length - 8);
            num += "亿";
        }
        else if (num.Length >= 5)
        {
            num = num.Substring(0, num.Length - 4);
            num += "万";
        }
        return num;
    }

    public void SortRole()
    {
        panel[0].GetComponent<UIGrid>().RepositionByAll();
        
    }

    public void SelectPlayer()
    {
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 501001);
        // Registers this manager on LoadDataBase before the request is sent.
        LoadDataBase.profilerPanel = this;
        LoadDataBase.loadDataBase.SendData(new TiguanSelectPlayerInfo(json));
    }

    public override void UpDataPanel(DataBase data)
    {
        base.UpDataPanel(data);
        int c = data.C;
        switch (c)
        {
            case 501002:
                ReloadRole();
                break;
            default:
                break;
        }
    }
}

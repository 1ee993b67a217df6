/*
 * Lists players to add as friends. At start it requests a list with type 1. SelectPlayer requests
 * players by typed name and moves the scroll view down to make room for panel[2]. When a 602004
 * response reaches UpDataPanel, the grid is rebuilt from the static roleList.
 */
using System.Collections.Generic;
using UnityEngine;

public class AddFriendManager : ManagerBase
{
    public GameObject[] panel;
    public UIInput input;

    public static List<RolesItem> roleList = new List<RolesItem>();

    void Start()
    {
        ReloadPlayer();
    }

    public void ReloadPlayer()
    {
        EEJson eeJson = EEJsonCreator.createJson();
        eeJson.setValue("c", 602003);
        eeJson.setValue("type", 1);

        // Registers this panel with LoadDataBase before sending; SelectPlayer sends the same
        // command without doing so.
        LoadDataBase.profilerPanel = this;
        LoadDataBase.loadDataBase.SendData(new AddFriendSelectPlayerInfo(eeJson));
        panel[2].SetActive(false);
    }

    public void SelectPlayer()
    {
        EEJson eeJson = EEJsonCreator.createJson();
        eeJson.setValue("c", 602003);
        eeJson.setValue("name", input.text.Trim());

        LoadDataBase.loadDataBase.SendData(new AddFriendSelectPlayerInfo(eeJson));
        panel[2].SetActive(true);
        // Lowering the scroll view to local y -136 and the clip range centre y to -67 makes room
        // for panel[2]; ReloadPlayer hides panel[2] but does not restore these values.
        Vector3 scrollViewLocalPosition = panel[0].transform.localPosition;
        scrollViewLocalPosition.y = -136f;
        panel[0].transform.localPosition = scrollViewLocalPosition;

        Vector4 scrollViewRange = panel[0].GetComponent<UIPanel>().clipRange;
        scrollViewRange.y = -67;
        panel[0].GetComponent<UIPanel>().clipRange = scrollViewRange;
    }

    public override void UpDataPanel()
    {
        base.UpDataPanel();
    }

    public override void UpDataPanel(DataBase data)
    {

        base.UpDataPanel(data);
        switch (data.C)
        {
            case 602004:
                ReloadRole();
                break;
        }
    }

    public void ReloadRole()
    {
        for (int i = 0; i < panel[0].transform.childCount; i++)
        {
            Destroy(panel[0].transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < roleList.Count; i++)
        {
            GameObject gameObject = Instantiate(panel[1]) as GameObject;
            gameObject.transform.parent = panel[0].transform;
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localPosition = new Vector3(0, 0, -2);
            AddFriendItemInfo itemInfo = gameObject.GetComponent<AddFriendItemInfo>();
            itemInfo.Show(roleList[i]);
            itemInfo.manager = this;
            gameObject.SetActive(true);
        }
        // Destroy only takes effect at the end of the frame, so the grid is laid out a moment
        // later, once the old rows are gone.
        Invoke("SortRole", 0.1f);
    }

    public void SortRole()
    {
        panel[0].GetComponent<UIGrid>().RepositionByAll();
    }
}

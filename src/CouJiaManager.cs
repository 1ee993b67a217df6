/*
 * Shows the player list from the static rolesList, one CJItemInfo row each. On a normal start it
 * clears the list, requests up to 1000 entries (command 602001, type 2) and rebuilds when the
 * 602002 reply arrives. When isCallback is set, it keeps the existing list and rebuilds at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class CouJiaManager : ManagerBase
{
    public GameObject[] panel;

    public static List<RolesItem> rolesList = new List<RolesItem>();
    public static bool isCallback = false;

    void Start()
    {
        if (!isCallback)
        {
            rolesList.Clear();
            SelectPlayer();
        }
        else
        {
            // The flag is reset so the next start fetches fresh data again.
            isCallback = false;
            ReloadRole();
        }
    }
    void Update()
    {
    }
    void OnEnable()
    {
    }

    /// <summary>
    /// 重新刷新item
    /// </summary>
    public void ReloadRole()
    {
        for (int i = 0; i < panel[0].transform.childCount; i++)
        {
            Destroy(panel[0].transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < rolesList.Count; i++)
        {
            GameObject gameObject = Instantiate(panel[1]) as GameObject;
            gameObject.transform.parent = panel[0].transform;
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localPosition = new Vector3(0, 0, -2);
            CJItemInfo itemInfo = gameObject.GetComponent<CJItemInfo>();
            itemInfo.Show(rolesList[i]);
            // Rows call back into this manager; CJItemInfo.Del casts it to CouJiaManager.
            itemInfo.manager = this;
            gameObject.SetActive(true);
        }
        // Destroy is deferred to the end of the frame, so the grid is repositioned after a short
        // delay, once the old rows are gone.
        Invoke("SortRole", 0.1f);
    }

    public void SortRole()
    {
        panel[0].GetComponent<UIGrid>().RepositionByAll();
    }

    public void SelectPlayer()
    {
        EEJson eeJson = EEJsonCreator.createJson();
        eeJson.setValue("c", 602001);
        eeJson.setValue("type", 2);
        eeJson.setValue("start", 0);
        eeJson.setValue("size", 1000);
        LoadDataBase.profilerPanel = this;
        LoadDataBase.loadDataBase.SendData(new SelectPlayerInfo(eeJson));
    }
    public override void UpDataPanel(DataBase data)
    {
        base.UpDataPanel(data);
        switch (data.C)
        {
            case 602002:
                ReloadRole();
                break;
        }
    }
}

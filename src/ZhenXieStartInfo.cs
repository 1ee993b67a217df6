/*
 * Start screen for the battle. show fills labels from InfiniteBattleManager and toggles panels,
 * and a timer updates a countdown to the next 06:00 server time every second. onSkip registers
 * this object as LoadDataBase.profilerPanel and sends request 502007; a successful 502008 reply
 * loads a popup whose ZJLingJangInfo receives the stone count and Skip as its callback. When that
 * popup closes, Skip hides this screen and shows panel[2].
 */
using UnityEngine;
using System;

public class ZhenXieStartInfo : ManagerBase
{
    public GameObject[] panel;
    public UILabel2[] Text;
    public GameObject[] msgPanel;

    // Use this for initialization
    void Start()
    {

        show();

        // First tick after 1 s, then once per second.
        InvokeRepeating("time", 1, 1);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void time()
    {
        // Nothing updates until server time is known.
        if (Role.ServerTime != null)
        {
            // Before 06:00 the target is 06:00 today, otherwise 06:00 tomorrow; at 22:30 the
            // countdown is 7 h 30 min.
            if (Role.ServerTime.Value.Hour < 6)
            {
                DateTime targetTime = new DateTime(Role.ServerTime.Value.Year, Role.ServerTime.Value.Month, Role.ServerTime.Value.Day, 6, 0, 0);

                Text[4].text = GameData.GetTimeSpanString(targetTime - Role.ServerTime.Value);

            }
            else
            {
                DateTime target = new DateTime(Role.ServerTime.Value.Year, Role.ServerTime.Value.Month, Role.ServerTime.Value.Day, 6, 0, 0);
                target = target.AddDays(1);
                Text[4].text = GameData.GetTimeSpanString(target - Role.ServerTime.Value);
            }
        }

    }

    public void show()
    {
        // Exactly one of panels 0 and 1 is shown, depending on isCanBattle.
        panel[0].SetActive(InfiniteBattleManager.isCanBattle);
        panel[1].SetActive(!InfiniteBattleManager.isCanBattle);
        Text[0].text = InfiniteBattleManager.skipYB.ToString();
        Text[1].text = string.Format("{0}", InfiniteBattleManager.currBattleCount);
        Text[2].text = InfiniteBattleManager.allBattleHoul.ToString();


        Text[3].text = string.Format("直接击败前{0}波，获取最大战魂。", InfiniteBattleManager.skipCount);

        // Panels 3 to 6 show only while currBattleCount is 0.
        panel[3].SetActive(InfiniteBattleManager.currBattleCount == 0);
        panel[4].SetActive(InfiniteBattleManager.currBattleCount == 0);
        panel[5].SetActive(InfiniteBattleManager.currBattleCount == 0);
        panel[6].SetActive(InfiniteBattleManager.currBattleCount == 0);
    }

    public void onStart()
    {
        gameObject.SetActive(false);
        panel[2].SetActive(true);
    }

    public void onSkip()
    {
        LoadDataBase.profilerPanel = this;

        EEJson Json = EEJsonCreator.createJson();

        Json.setValue("c", 502007);

        LoadDataBase.loadDataBase.SendData(new SkipBattleInfo(Json));
    }

    public override void UpDataPanel(DataBase data)
    {
        base.UpDataPanel(data);

        int flag = data.C;
        switch (flag)
        {
            case 502008:
                if (data.IsResultTrue())
                {
                    // The reply's stone value travels through createRes to createPopUI as parm[0].
                    ResManager.createRes("WXQY/assets/ui/PopPanel.ui", "ZXLingJiang1", "GUI/PopPanel/prefab/ZXLingJiang1", createPopUI, ((SkipBattleInfo)data)
                                                                                                                        .stone);

                }
                break;
        }
    }

    void createPopUI(UnityEngine.Object resObj, params object[] parm)
    {
        if (resObj != null)
        {
            // Adds 60 to the battle count before the popup is built; closing the popup later
            // overwrites the count with skipCount.
            InfiniteBattleManager.currBattleCount += 60;

            GameObject go = Instantiate(resObj) as GameObject;
            go.transform.parent = GameData.IdtParent.transform;
            go.transform.localPosition = new Vector3(0, 0, -10);
            go.transform.localScale = Vector3.one;
            go.GetComponent<ZJLingJangInfo>().show(Skip, (int)parm[0]);
            go.SetActive(true);
        }
    }

    /// <summary>
    /// Has the EventHandler shape so the popup can call it; both arguments are ignored.
    /// </summary>
    public void Skip(object sender, EventArgs e)
    {
        onStart();
    }
}

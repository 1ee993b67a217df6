/*
 * Main battle screen. show prints the next battle number (currBattleCount + 1) as digit sprites
 * along with counters and bonuses. Battle sends request 502003 with a type and blocks further
 * sends until a 502004 reply resets canBattle. On enable it opens the reward popup when the static
 * giveItem is set, or else the bonus popup when IBProp has entries; when a reward popup closes,
 * GetReward chains to the bonus popup. createPopUI builds both popups.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ZhengXieContentInfo : ManagerBase
{
    /// <summary>
    /// Guards against a second battle request before reply 502004 arrives.
    /// </summary>
    private bool canBattle = true;
    /// <summary>
    /// While non-null, OnEnable opens the reward popup; LingQuJangLiInfo.show consumes it and sets
    /// it to null.
    /// </summary>
    public static InfiniteBattleGiveItem giveItem;

    /// <summary>
    /// ZhanDouLiInfo uses it to style its buttons and then clears it.
    /// </summary>
    public static List<InfiniteBattleProp> IBProp = new List<InfiniteBattleProp>();

    public UILabel2[] text;
    public GameObject[] msgPanel;
    public UITexture[] texture;
    public UISprite[] LvImg;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void show()
    {

        setNum(InfiniteBattleManager.currBattleCount + 1);
        text[1].text = InfiniteBattleManager.allBattleHoul.ToString();
        text[2].text = InfiniteBattleManager.currBattleHoul.ToString();
        // Remaining battles until the next multiple of 5 and of 3: a count of 7 gives 3 and 2, and
        // a count of 10 gives 5 for the first, never 0.
        text[3].text = string.Format("{0}", 5 - InfiniteBattleManager.currBattleCount % 5);
        text[4].text = string.Format("{0}", 3 - InfiniteBattleManager.currBattleCount % 3);

        text[5].text = string.Format("{0}%", InfiniteBattleManager.att.ToString());
        text[6].text = string.Format("{0}%", InfiniteBattleManager.def.ToString());
        text[7].text = string.Format("{0}%", InfiniteBattleManager.hp.ToString());
        text[8].text = string.Format("{0}%", InfiniteBattleManager.speed.ToString());

        text[9].text = "x3";
        text[10].text = "x2";
        text[11].text = "x1";
    }

    /// <summary>
    /// Shows one to three digit sprites centred on x = 0, ±15 or ±30; 47 puts "4" at -15 and "7" at
    /// 15. Four or more digits fall to default and leave the sprites as they were.
    /// </summary>
    public void setNum(int level)
    {
        switch (level.ToString().Length)
        {
            case 1:
                LvImg[0].gameObject.SetActive(true);
                LvImg[1].gameObject.SetActive(false);
                LvImg[2].gameObject.SetActive(false);

                Vector3 v1 = new Vector3(0, 0, 0);

                LvImg[0].transform.localPosition = v1;

                LvImg[0].spriteName = string.Format("{0}", level);
                break;
            case 2:
                LvImg[0].gameObject.SetActive(true);
                LvImg[1].gameObject.SetActive(true);
                LvImg[2].gameObject.SetActive(false);

                v1 = new Vector3(-15, 0, 0);
                Vector3 v2 = new Vector3(15, 0, 0);

                LvImg[0].transform.localPosition = v1;
                LvImg[1].transform.localPosition = v2;

                LvImg[0].spriteName = string.Format("{0}", level / 10);
                LvImg[1].spriteName = string.Format("{0}", level % 10);
                break;
            case 3:
                LvImg[0].gameObject.SetActive(true);
                LvImg[1].gameObject.SetActive(true);
                LvImg[2].gameObject.SetActive(true);

                v1 = new Vector3(-30, 0, 0);
                v2 = new Vector3(0, 0, 0);
                Vector3 v3 = new Vector3(30, 0, 0);

                LvImg[0].transform.localPosition = v1;
                LvImg[1].transform.localPosition = v2;
                LvImg[2].transform.localPosition = v3;

                LvImg[0].spriteName = string.Format("{0}", level / 100);
                LvImg[1].spriteName = string.Format("{0}", (level % 100) / 10);
                LvImg[2].spriteName = string.Format("{0}", (level % 100) % 10);
                break;
            default:
                break;
        }
    }

    void OnEnable()
    {
        show();

        // The reward popup takes priority; the bonus popup then follows through GetReward once
        // rewards are closed.
        if (giveItem != null)
        {
            ResManager.createRes("WXQY/assets/ui/PopPanel.ui", "ZXLingJiang2", "GUI/PopPanel/prefab/ZXLingJiang2", createPopUI);
        }
        else if (ZhengXieContentInfo.IBProp.Count > 0)
        {
            ShowSetProp();
        }

        // This is the same LoadDataBase field that ZhenXieStartInfo.onSkip sets.
        LoadDataBase.profilerPanel = this;
    }

    public void Battle(int num)
    {
        if (!canBattle)
        {
            return;
        }

        // The flag is cleared before sending, so repeated taps are dropped until UpDataPanel sees
        // 502004.
        canBattle = false;

        EEJson Json = EEJsonCreator.createJson();

        Json.setValue("c", 502003);
        Json.setValue("type", num);

        LoadDataBase.loadDataBase.SendData(new InfiniteBattleInfo(Json));

        // Marks a pending result for InfiniteBattleManager, which shows its result panel on its
        // next Start.
        InfiniteBattleManager.isResult = true;
    }

    public void Battle1()
    {
        // The three button handlers send the types in reverse order: 3, 2, 1.
        Battle(3);
    }

    public void Battle2()
    {
        Battle(2);
    }

    public void Battle3()
    {
        Battle(1);
    }

    public void GetReward(object sender, EventArgs e)
    {
        // The bonus popup follows only while IBProp still has entries.
        if (ZhengXieContentInfo.IBProp.Count > 0)
        {
            ShowSetProp();
        }
    }

    void ShowSetProp()
    {
        ResManager.createRes("WXQY/assets/ui/PopPanel.ui", "ZXJiaCheng", "GUI/PopPanel/prefab/ZXJiaCheng", createPopUI);
    }

    public override void UpDataPanel(DataBase data)
    {
        base.UpDataPanel(data);

        int flag = data.C;
        switch (flag)
        {
            // 502006 only refreshes the labels, and 502004 re-enables Battle.
            case 502006:
                show();
                break;
            case 502004:
                canBattle = true;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Popups are placed under GameData.IdtParent at z = -20; only a LingQuJangLiInfo gets the
    /// GetReward handler, so closing the bonus popup chains to nothing.
    /// </summary>
    void createPopUI(UnityEngine.Object resObj, params object[] parm)
    {
        if (resObj != null)
        {
            GameObject go = Instantiate(resObj) as GameObject;
            go.transform.parent = GameData.IdtParent.transform;
            go.transform.localPosition = new Vector3(0, 0, -20);
            go.transform.localScale = Vector3.one;

            LingQuJangLiInfo lljfc = go.GetComponent<LingQuJangLiInfo>();
            if (lljfc != null)
            {
                lljfc.handler = GetReward;
            }

            go.SetActive(true);
        }
    }
}

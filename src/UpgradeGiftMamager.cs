/*
 * Lists the type 3 reward entries as gift rows once gift states have loaded. Start filters them,
 * shows a waiting indicator and polls ShowData every 0.1 s until InitGift.giftTypes has entries;
 * Show then builds one UpgradeGiftItem per entry, and UpDataPanel later redraws each row's state.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 下载礼包
/// </summary>
public class UpgradeGiftMamager : ManagerBase
{
    public GameObject[] ugItems;
    public GameObject[] btns;
    
    List<RewardSystemInfo> rsInfos;

    private int currPage, allPage;

	// Use this for initialization
	void Start () {
        rsInfos = new List<RewardSystemInfo>(GameData.rewardSystemInfos).FindAll(x => x.type == 3);
        // allPage ends as the last zero-based page: 9 entries give 3 pages, stored as 2; no
        // entries give 0.
        allPage = rsInfos.Count % 4 > 0 ? rsInfos.Count / 4 + 1 : rsInfos.Count / 4;
        allPage = allPage > 0 ? allPage - 1 : 0;
        WaitingLoad.showWaiting(GameData.IdtParent.transform);
        Invoke("ShowData", 0.1f);
	}

    void OnEnable(){
        // 赋予 回调逻辑 处理类
        LoadDataBase.profilerPanel = this;
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    public void ShowData()
    {
        if (InitGift.giftTypes.Count > 0)
        {
            WaitingLoad.closeShow();
            Show();
        }
        else
        {
            // Retries until giftTypes fills, with the waiting indicator still shown.
            Invoke("ShowData", 0.1f);
        }
    }

    public override void UpDataPanel()
    {
        base.UpDataPanel();
        // Redraws the claim state of each existing row without rebuilding it.
        for (int i = 0; i < ugItems[1].transform.childCount; i++)
        {
            ugItems[1].transform.GetChild(i).GetComponent<UpgradeGiftItem>().Show();
        }
    }

    #region Update
    void Update()
    {
    }
    #endregion

    public void Down()
    {
    }

    public void Up()
    {
    }

    /// <summary>
    /// 显示
    /// </summary>
    public void Show()
    {
        for (int i = 0; i < rsInfos.Count; i++)
        {
            GameObject t = Instantiate(ugItems[0]) as GameObject; t.transform.parent = ugItems[1].transform; t.transform.localScale = Vector3.one; t.transform.localPosition = Vector3.zero; t.name = ToolManager.NumToString(i, 2);
            UpgradeGiftItem item = t.GetComponent<UpgradeGiftItem>();
            item.Show(rsInfos[i]);
            t.SetActive(true);
        }
        ugItems[1].GetComponent<UIGrid>().RepositionByAll();
    }
}

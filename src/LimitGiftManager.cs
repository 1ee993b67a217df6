/*
 * Lists the limited-time gifts of one giftType, two rows per page. Each row is a LimitGiftItem
 * built from the lgItem[0] template under the lgItem[1] grid. Start filters
 * GameData.rewardSystemInfos, then ShowItem polls every 0.1 s until InitGift.giftTypes holds
 * entries before the first Show. Up and Down change currPage and rebuild the rows. OnEnable
 * re-reads each existing row's claim state and registers the manager as
 * LoadDataBase.profilerPanel.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 限时礼包管理器
/// </summary>
public class LimitGiftManager :ManagerBase
{	
	public UILabel[] labText;
	public GameObject[] lgItem;
	//上下左右按钮
	public GameObject[] btns;
	//种类
	public int giftType;

	/// <summary>
	/// 符合该类型的奖励记录
	/// </summary>
	private List<RewardSystemInfo> rsInfos;
	//每一页
	private int currPage = 0;
	//总共有多少页
	private int allPage = 0;

	void Start ()
	{
		//过滤一下，仅显示当前类型的奖励
		rsInfos = new List<RewardSystemInfo> (GameData.rewardSystemInfos).FindAll (x => x.type == giftType);
		// allPage is the last zero-based page index at two gifts per page. For example, 5 gifts
		// make 3 pages, so allPage is 2; 0 gifts give 0.
		allPage = rsInfos.Count % 2 > 0 ? (rsInfos.Count / 2 + 1) : rsInfos.Count / 2;
		allPage = allPage > 0 ? allPage - 1 : 0;
		WaitingLoad.showWaiting (GameData.IdtParent.transform);
		Invoke ("ShowItem", 0.1f);

	}

	void OnEnable ()
	{
		UpDataPanel ();
		LoadDataBase.profilerPanel = this;
	}

	/// <summary>
	/// 等待，知道服务器有数据给客户端。
	/// </summary>
	public void ShowItem ()
	{		
		if (InitGift.giftTypes.Count>0) {
			WaitingLoad.closeShow ();
			Show ();
		} else {
			Invoke ("ShowItem", 0.1f);
		}
	}

	/// <summary>
	/// 客户端请求数据后，收到服务器端的回应，刷新面板。
	/// </summary>
	public override void UpDataPanel ()
	{
		base.UpDataPanel ();
		for (int i = 0; i < lgItem [1].transform.childCount; i++) {
			lgItem [1].transform.GetChild (i).GetComponent<LimitGiftItem> ().Show ();
		}
		ShowYB ();
	}



	void Update ()
	{
	
	}

	public void Down ()
	{
		if (currPage < allPage) {
			currPage ++;
			Show ();
		} 
	}

	public void Up ()
	{
		if (	currPage > 0) {
			currPage --;
			Show ();
		}
	}

	public void Show ()
	{
		// Clears earlier rows, then builds rows for the two gifts of currPage.
		for (int j = lgItem [1].transform.childCount - 1; j >= 0; j--) {
			// The template lgItem[0] lives under the grid and is skipped. Other rows are
			// unparented before the deferred Destroy, so RepositionByAll below lays out only the
			// new rows.
			Transform old = lgItem [1].transform.GetChild (j);
			if (old == lgItem [0].transform) {
				continue;
			}
			old.parent = null;
			Destroy (old.gameObject);
		}
		for (int i = currPage * 2; i < rsInfos.Count && i < currPage * 2 + 2; i++) {

			// A gift with no giftTypes entry gets no row, because LimitGiftItem.Show indexes the
			// dictionary by its id.
			if (InitGift.giftTypes.ContainsKey (rsInfos [i].id)) {
				GameObject items = Instantiate (lgItem [0]) as GameObject;
				items.transform.parent = lgItem [1].transform;
				items.transform.localScale = Vector3.one;
				items.transform.localPosition = Vector3.zero;
				items.name = ToolManager.NumToString (i, 2);
				LimitGiftItem limitItem = items.GetComponent<LimitGiftItem> ();
				limitItem.Show (rsInfos [i]);
				limitItem.manager = this;
				items.SetActive (true);
			} else {
				Debug.LogError("发生错误，客户端数据和服务器端数据不匹配");
			}
		}
		ShowYB ();
		lgItem [1].GetComponent<UIGrid> ().RepositionByAll ();

	}

	public void ShowYB ()
	{
		labText [0].text = GameData.role.yb.ToString ();
	}
}

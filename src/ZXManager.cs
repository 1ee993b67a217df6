/*
 * Fills a battle summary from GameData.warJson. Each actinfo entry becomes a cloned card in the
 * attacker or defender grid, and labels show counts plus power, level and name for both sides.
 * Show records a panel that Close reactivates before destroying the single static instance.
 */
using UnityEngine;

public class ZXManager : MonoBehaviour {
	public GameObject[] panel;
	public UILabel[] labText;
	GameObject nextPanel;
	public static GameObject zxManager;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {

	}
	
	public  void Show(GameObject nextPanel){
		this.nextPanel = nextPanel;
		
		WarHeroData[] attArr = WarHeroData.GetArray(GameData.warJson,"actinfo");
		
		int attOnLive=0;
		int defOnLive=0;
		
		// Old cards are removed first, so repeated Show calls do not stack entries.
		for(int i=0;i<panel[1].transform.childCount;i++)
		{
			Destroy(panel[1].transform.GetChild(i).gameObject);
		}
		
		for(int i=0;i<panel[2].transform.childCount;i++)
		{
			Destroy(panel[2].transform.GetChild(i).gameObject);
		}
		
		foreach(WarHeroData temp in attArr)
		{
			GameObject obj = Instantiate(panel[0]) as GameObject;
			
			// An index below 10 goes to the attacking side in panel[1], and 10 or above goes to
			// the defenders in panel[2]. Index 12 counts as a defender.
			if(temp.index < 10)
			{
				obj.transform.parent = panel[1].transform;
				attOnLive++;
			}
			else
			{
				obj.transform.parent = panel[2].transform;
				defOnLive++;
			}
			obj.name = "ZXPlayer";
			ActiveWJItem observation = obj.GetComponent<ActiveWJItem>();
			observation.Show(temp);
			observation.transform.localScale=Vector3.one;
			UIPanel up = observation.GetComponent<UIPanel>();
			// The clone's own UIPanel is removed, and its drag contents point at this object's
			// draggable panel, so the cards scroll with the list.
			if(up != null)
				Destroy(up);
			obj.GetComponent<UIDragPanelContents>().draggablePanel = GetComponent<UIDraggablePanel>();
		}
		panel[1].GetComponent<UIGrid>().repositionNow=true;
		panel[2].GetComponent<UIGrid>().repositionNow=true;

		// The left labels show the player's side and the right labels show zdl2, lv and mc from
		// the war data. Each side ends with its card count.
		labText[0].text = GameData.warJson.getString("zdl1");
		labText[1].text = GameData.role.lv.ToString();
		labText[2].text = GameData.role.name;
		labText[3].text = attOnLive.ToString();
		labText[4].text = GameData.warJson.getString("zdl2");
		labText[5].text = GameData.warJson.getString("lv");
		labText[6].text = GameData.warJson.getString("mc");
		labText[7].text = defOnLive.ToString();
	}

	//点击关闭按钮返回上面调用的Panel界面
	public void Close()
	{
		if(nextPanel!=null)
		{
			nextPanel.SetActive(true);
		}
		else
		{
			Debug.Log("比较失败，没有回调对象");
		}
		CloseZXManager();
	}
	
	#region 静态方法
	public static void CreateZXManager(GameObject nextPanel)
	{
		if(zxManager == null)
		{
		}
	}

	public static void CloseZXManager()
	{
		if(zxManager != null)
		{
			GameObject temp = zxManager;
			zxManager = null;
			GameObject.Destroy(temp);
		}
	}
	#endregion
}

/*
 * Drives one building's info panel: assigning bType runs Init, which reads the player's building
 * record from GameData.MyBuilds and that level's entry from GameData.buildLocaData. From these it
 * fills the cost, yield and harvest labels, then shows or hides widgets and picks sprite names by
 * building type. StarShow and Show animate the panel open by widening its clip range and raising
 * its alpha through repeated Invoke calls. ShowCdTime refreshes the harvest labels from a cooldown
 * string and a harvest count, and the button handlers pass UpLevel, Collect and ShowReadMe on to
 * szUpData.
 */
using UnityEngine;

public class FuncUpData : MonoBehaviour {

	public UILabel[] labText;

	public UISprite[] sprite;

	public GameObject[] gameObj;
	public float value1=5;
	public float value2=0.026f;
	public float max=1280;
	public float speed=0.005f;
	BuildingType _bType;
	/// <summary>
	/// The setter calls Init, so assigning a type fills the whole panel; GameData.MyBuilds must
	/// already hold that type, and buildLocaData must hold its current level.
	/// </summary>
	public BuildingType bType
	{
		set
		{
			_bType=value;
			Init();
		}
		get
		{
			return _bType;
		}
	}
	public UIPanel a;
	public bool isUpLevel = false;	
	// Use this for initialization
	void Start () {
		// These values replace whatever the inspector set for speed and value1 before any
		// animation runs.
		speed=0.01f;
		value1=10;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Each call adds value1 to the clip width (z) and value2 to alpha while alpha is below 1, then
	/// schedules itself again after speed seconds, until the width reaches max. With value1 10 and
	/// max 1280, a panel started at width 10 takes 127 more steps.
	/// </summary>
	public void Show()
	{
		if(a.clipRange.z<max)
		{
			a.clipRange=new Vector4( a.clipRange.x , a.clipRange.y , a.clipRange.z+value1 , a.clipRange.w);
			if(a.alpha<1)
			{
				a.alpha+=value2;
			}
			
			this.Invoke("Show" , speed);
		}
		else
		{
		}

	}
	/// <summary>
	/// Resets the panel to transparent and one step wide before the Show loop starts, so every
	/// opening plays from the same start.
	/// </summary>
	public void StarShow()
	{
		a.alpha=0;
		a.clipRange=new Vector4( a.clipRange.x , a.clipRange.y , value1, a.clipRange.w);		
		this.Invoke("Show" , speed);
	}
	
	/// <summary>
	/// Holds the player's record only until Init(BuildLocaData) replaces it with the level-table
	/// entry.
	/// </summary>
	private BuildLocaData data;
	public BuildLocaData Data
	{
		get{return data;}
		set{ data=value;}
	}
	public void Init()
	{	
		Debug.Log(GameData.MyBuilds);
	    Debug.Log(bType);
		
		data=GameData.MyBuilds[bType];
		// This fills and re-activates labels 1 to 4, so the switch below must come after it for
		// its hiding to last.
		Init(GameData.buildLocaData[bType][data.level]);
		// Main, JuXianZhuang and Floor hide gameObj[2] and labels 1 to 4. ShanMen and ChuanGongTa
		// hide the labels and show gameObj[2] only once built. The three harvest buildings keep
		// the labels. Other types keep what Init(bData) set.
		switch(bType)
		{
		case BuildingType.Main:
		case BuildingType.JuXianZhuang:
		case BuildingType.Floor:

			gameObj[2].SetActive(false);
			labText[1].gameObject.SetActive(false);
			labText[2].gameObject.SetActive(false);
			labText[3].gameObject.SetActive(false);
			labText[4].gameObject.SetActive(false);
			break;
			
		case BuildingType.ShanMen:
			gameObj[2].SetActive(data.level>0);
			sprite[0].spriteName="NewUI_v001_Sz_HuDong1";
			sprite[2].spriteName="NewUI_v001_Sz_HuDong";
			labText[1].gameObject.SetActive(false);
			labText[2].gameObject.SetActive(false);
			labText[3].gameObject.SetActive(false);
			labText[4].gameObject.SetActive(false);
			break;
			
		case BuildingType.ChuanGongTa:
			gameObj[2].SetActive(data.level>0);
			sprite[0].spriteName="NewUI_v001_Sz_MiJi1";
			sprite[2].spriteName="NewUI_v001_Sz_MiJi";
			labText[1].gameObject.SetActive(false);
			labText[2].gameObject.SetActive(false);
			labText[3].gameObject.SetActive(false);
			labText[4].gameObject.SetActive(false);

			break;
			
		case BuildingType.TieJiangPu:

			gameObj[2].SetActive(data.level>0);
			sprite[0].spriteName="NewUI_v001_Sj_QianHuaShi";
			sprite[2].spriteName="NewUI_v001_Sz_ShouHuo";
			break;
			
		case BuildingType.JingSiJu:

			gameObj[2].SetActive(data.level>0);
			sprite[0].spriteName="NewUI_v001_Sj_XiuWei";
			sprite[2].spriteName="NewUI_v001_Sz_ShouHuo";
			break;
			
		case BuildingType.JiuGuan:

			gameObj[2].SetActive(data.level>0);
			sprite[0].spriteName="NewUI_v001_Qian";
			sprite[2].spriteName="NewUI_v001_Sz_ShouHuo";
			break;

		default:
			break;
		}
		// Level 0 means not yet built, so the button sprite for building is used instead of the
		// one for upgrading.
		sprite[5].spriteName=data.level>0?"NewUI_v001_Sz_ShengJi":"NewUI_v001_Sz_KQ";
		sprite[0].MakePixelPerfect();
	}
	
	public void Init(BuildLocaData bData)
	{
		// Keeps the harvest count from the current record when it is for the same building type,
		// because the level-table entry passed in may hold a different count.
		int reapTimes=(data!=null&&data.Type==bData.Type)?data.reapTimes:bData.reapTimes;
		data=bData;
		labText[1].gameObject.SetActive(true);
		labText[2].gameObject.SetActive(true);
		labText[3].gameObject.SetActive(true);
		labText[4].gameObject.SetActive(true);
		labText[0].text=bData.exp_upgrade_subgold.ToString();
		// Counts 0 to 9 index Count; counts 1 to 4 price a cooldown clear and 5 to 9 a forced
		// harvest. For example, a count of 7 shows Count[7], blanks labText[3] and shows
		// ForceReapPoint[2].
		if(reapTimes<10)
		{
			labText[2].text=bData.Count[reapTimes].ToString();
		}

		if(reapTimes<5)
		{
			labText[3].text=reapTimes.ToString();
		}
		else
		{
		    labText[3].text=string.Empty;
		}
		if(reapTimes>0&&reapTimes<5)
		{
			labText[4].text=bData.ClearCdPoint[reapTimes-1].ToString();
		}
		else if(reapTimes>=5&&reapTimes<10)
		{
			labText[4].text=bData.ForceReapPoint[reapTimes-5].ToString();
		}

		
		labText[5].text=bData.minChar;
		labText[6].text=bData.exp_upgrade_subgold.ToString();
		labText[7].text=bData.bigChar;

	}
	
	void Init(string iconName0,string iconName0Path,string iconName1,string iconName1Path,string iconName2,string iconName2Path)
	{
		// Loads atlas prefabs by resource path and puts sprite[0] and sprite[1] on them.
		GameObject gObj = Resources.Load (iconName0Path) as GameObject;
		if(gObj == null)
		{
			Debug.LogError("Load  "+iconName0Path+" error");
		}
		UIAtlas uiAt=gObj.GetComponent<UIAtlas>();
		
		
		sprite[0].atlas=uiAt;
		sprite[0].spriteName=iconName0;
		
		gObj =  Resources.Load (iconName1Path) as GameObject;
		if(gObj == null)
		{
			Debug.LogError("Load  "+iconName1Path+" error");
		}
		uiAt=gObj.GetComponent<UIAtlas>();
		
		sprite[1].atlas=uiAt;
		sprite[1].spriteName=iconName1;
	}

	/// <summary>
	/// These parameterless handlers pass ShowReadMe, UpLevel and Collect on to this object.
	/// </summary>
	public

	SZUpData szUpData;
	void ShowReadMe()
	{
		szUpData.ShowReadMe();
	}
	/// <summary>
	/// Fills the labels from the table entry for bData's type and level, puts that level's small
	/// icon on sprite[3], sets the animation step back to 5 and shows the detail view in
	/// gameObj[0].
	/// </summary>
	public void ShowReadMe(BuildLocaData bData)
	{

		Init(GameData.buildLocaData[bData.Type][bData.level]);
		GameObject gObj = Resources.Load (GameData.buildLocaData[bData.Type][bData.level].minIconPath) as GameObject;
		if(gObj == null)
		{
			Debug.LogError("Load  "+GameData.buildLocaData[bData.Type][bData.level].minIconPath+" error");
		}
		UIAtlas uiAt=gObj.GetComponent<UIAtlas>();
		
		sprite[3].atlas=uiAt;
		sprite[3].spriteName=GameData.buildLocaData[bData.Type][bData.level].minIcon;
		
		value1=5;
		gameObj[0].SetActive(true);
	}
	public void HideReadMe()
	{
		
		gameObj[0].SetActive(false);
		
	}
	void UpLevel()
	{
		szUpData.UpLevel();
	}
	
	void Collect()
	{
		szUpData.Collect();
		// Flags the main UI so it reloads its data after a harvest.
		MainUI.updateData=true;
	}
	/// <summary>
	/// Labels 1 to 4 are cleared first, so each branch only fills the ones it needs. For example, a
	/// count of 3 with no cooldown shows Count[3] and "2次", and sprite[4] is hidden.
	/// </summary>
	public void ShowCdTime(string timeStr , int reapTimes)
	{
		labText[1].text=string.Empty;
		labText[2].text=string.Empty;
		labText[3].text=string.Empty;
		labText[4].text=string.Empty;
		
		// From 10 harvests on, only the limit message is shown and sprite[4] is hidden.
		if(reapTimes>=10)
		{
			labText[4].text="强征次数用完";
			sprite[4].gameObject.SetActive(false);
			return;
		}	
		
		BuildLocaData levelData=GameData.buildLocaData[bType][data.level];
		if(timeStr.Length>0)
		{
			
			labText[1].text=timeStr;
			Debug.Log(reapTimes);
			Debug.Log(levelData.ClearCdPoint.Length);
			
			// A running cooldown shows the clear-cooldown price for the last harvest taken, at
			// index reapTimes-1.
			labText[4].text= levelData.ClearCdPoint[reapTimes-1].ToString();
		}
		else if(reapTimes<5)
		{
			labText[2].text=levelData.Count[reapTimes].ToString();
			labText[3].text= (5-reapTimes).ToString()+"次";
		}
		else
		{
			labText[2].text= levelData.Count[reapTimes].ToString();
			labText[4].text=levelData.ForceReapPoint[reapTimes-5].ToString();
		}
		
		// sprite[4] stays visible unless the harvest is free: no cooldown and fewer than 5
		// harvests taken.
		if(timeStr.Length==0 && reapTimes<5)
		{
			sprite[4].gameObject.SetActive(false);
		}
		else
		{
			sprite[4].gameObject.SetActive(true);
		}
		
	}
	
	/// <summary>
	/// The atlas is assigned before the sprite name so that the name is looked up in the newly
	/// loaded atlas.
	/// </summary>
	public void SetImage(UISprite spriteTemp ,string iconName , string iconNamePath)
	{
		GameObject gObj = Resources.Load (iconNamePath) as GameObject;
		if(gObj == null)
		{
			Debug.LogError("Load  "+iconNamePath+" error");
		}
		UIAtlas uiAt=gObj.GetComponent<UIAtlas>();
		
		spriteTemp.atlas=uiAt;
		spriteTemp.spriteName=iconName;
	}
	void OnEnable()
	{
	}
	void OnDisable()
	{
	}
}

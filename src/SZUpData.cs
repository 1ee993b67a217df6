/*
 * A per-building component. A click loads the building's BuildLocaData from GameData.MyBuilds,
 * spawns a highlight effect and opens the detail panel through SZBuildingManager. Player actions
 * send JSON requests with a message code through LoadDataBase. UpDataPanel routes server replies
 * by code to callbacks, which update data and redraw through ReloadPanel and info.show. The
 * statics temp and tempBuild are shared by all instances, so there is one effect and one selected
 * building at a time.
 */
using UnityEngine;
using LitJson;
using System;
public class SZUpData : ManagerBase 
{
	public string modePath;
	/// <summary>
	/// The single selection effect shared by all buildings; each new click destroys the previous
	/// one.
	/// </summary>
	public static GameObject temp;
	//记录按下的按钮
	public static SZUpData tempBuild;
	
	GameObject UpDataObj;
	public BuildingType bType;
	//建筑数据
	public BuildLocaData data;
	//建筑物数据显示面板
	public GameObject panel;

	TimeSpan cdTime;

	WorldBoomtData func;

	public SZJZItemInfo info;

	//名称，建筑类型
	public int mNameIndex;
	//显示的建筑详细
	public SZBuildingManager szBuildingManager;

	//建筑被选中状态
	private bool isSelect;

	public bool IsSelect{
		get{return isSelect;}
		set{
			isSelect = value;
		}
	}
	public bool isCollect = true;	

	// Use this for initialization
	void Start () {
		//加载特效
		modePath = "effect/SHIJIE/UI_jztx1";
		// Acts only for a real building type the player owns. When no guide item is active, it
		// re-runs the click for the type stored in MainUI.currBuildLocaData. Otherwise it makes
		// sure the main ButtonMeun is visible.
		if (bType != default(BuildingType) && GameData.MyBuilds != null)
		{
			if (GameData.MyBuilds.ContainsKey(bType))
			{
				if (MainUI.currBuildLocaData != null && GameData.currIdtItem == null)
				{
					if (MainUI.currBuildLocaData.Type == bType)
					{
						OnMouseDown();
					}
				}
				else if (GameData.mainMange.main != null && !GameData.mainMange.main.ButtonMeun.activeSelf)
				{
					GameData.mainMange.main.ButtonMeun.SetActive(true);
				}
			}
		}
	}


	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable()
	{
	}

	//选中一个建筑
	public void onSelect(){
		//退选上一个选择的
		if(tempBuild != null){
			// The previous building is unselected even when it is this same building; the name UI
			// is then selected again below.
			tempBuild.unSelect();
		}
		tempBuild = this;
		//显示建筑名称
		ShowName2.getNameUI(mNameIndex).select();
	}

	//当前建筑退选
	public void unSelect(){
		//隐藏建筑名称
		ShowName2.getNameUI(mNameIndex).unSelect();
	}
	//异步通知接口
	public override void UpDataPanel(DataBase data)
	{
		// Replies are routed by message code, and codes not listed here are ignored.
		switch (data.C)
		{
		case 201004: //升级完成请求
			CallBackUpLevel(data.Json);
			break;
		case 201008:  //课税信息
			CallBackCollect(data.Json);
			break;
		case 201010:  //强制课税信息
			CallBackQCollect(data.Json);
			break;
		case 201012:  //强制升级信息
			CallQUpLevel(data.Json);
			break;
		}
	}
	//点击建筑物回调
	public void OnMouseDown(){
		//获取所点击到的建筑信息
		if (GameData.MyBuilds.ContainsKey(bType))
		{
			data = GameData.MyBuilds[bType];
		}
		else
		{
			Debug.LogError(string.Format("错误，没有找到建筑类型{0}", bType.ToString()));
		}
		// Below, data.szUpData links the entry back to this component; floor and default types
		// stop here without an effect or panel.
		data.szUpData = this;
		//判断为地表时
		if (bType == BuildingType.Floor || bType == default(BuildingType))
			return;
		//建筑物已经建造完成
		if(data.level > 0){
			//删除上一个生成的特效
			if(temp != null){
				var t = temp;
				temp = null;
				Destroy(t);
			}
			// The object named shanzhuang gets no effect. For other buildings the effect is
			// parented only to copy this position, then detached so it stays in world space.
			if(transform != null && transform.name.Equals("shanzhuang") == false){
				temp = Instantiate(Resources.Load(modePath)) as GameObject;
				//绑定特效位置
				temp.transform.parent = transform;
				temp.transform.localPosition = Vector3.zero;
				temp.transform.parent = null;
			}

			MainUI.currBuildLocaData = data;
			ToolManager.CallBackBuildingType = data.Type;
			//获取详细面板
			szBuildingManager = SZBuildingManager.OpenDownPanel( this );
			//更新时间
			ResetTime();

			// ExecIdt runs 0.05 s later, after the detail panel has been opened above.
			Invoke("ExecIdt", 0.05f);
		}
	}
	public void ExecIdt() {
		if(GameData.currIdtItem != null){
			// For guide items 5–8 at step 3, or item 5 at step 5, the guide is reshown at item 5,
			// step 5.
			if(((GameData.currIdtItem.id >= 5) && (GameData.currIdtItem.id <= 8) && GameData.currIdtItem.stepId == 3)
				|| (GameData.currIdtItem.id == 5 && GameData.currIdtItem.stepId == 5) )
			{//界主府闪烁图标
				GameData.HideIdtPanel();
				GameData.ShowIdtPanel(5,5);
			}
		}
	}

	//倒计时
	public void ResetTime(){
		// Acts only for a selected building that has a detail manager. reapCdEnd and cdEnd are
		// milliseconds turned into whole seconds, so 65400 gives 65 s; values of 1000 or less give
		// an empty string.
		if(IsSelect && szBuildingManager != null) {
			//征收、赠予
			if(bType == BuildingType.JingSiJu || bType == BuildingType.TieJiangPu || bType == BuildingType.JiuGuan){
				if(data.reapCdEnd > 1000){
					szBuildingManager.CollectTime = GameData.GetTimeSpanString(new TimeSpan(0,0,data.reapCdEnd/1000));
				}else{
					szBuildingManager.CollectTime = string.Empty;
				}
			}

			//升级时间
			if(data.cdEnd > 1000){
				szBuildingManager.UpLevelTime = GameData.GetTimeSpanString(new TimeSpan(0,0,data.cdEnd/1000));
			}else{
				szBuildingManager.UpLevelTime = string.Empty;
			}
		}
	}

	//删除特效
	public void Reset(){
		if(temp != null){
			Destroy(temp);
		}	
		try{
		}catch(Exception){
			
		}
	}

	public void ShowReadMe(){
	}

	#region 升级操作
	/// <summary>
	/// 升级 
	/// </summary>
	public void UpLevel(){
		//关闭引导
		GameData.HideIdtPanel();
		EEJson json = EEJsonCreator.createJson();
		json.setValue("c", 201003);
		json.setValue("type", (int)bType);

		LoadDataBase.loadDataBase.SendData(new SZUpLevelInfo(json));
	}
	
	public void CallBackUpLevel(EEJson json)
	{

		int reslut = json.getInt("rs");
		if (reslut == 1)
		{
			//扣除金币花费，升级建筑物等级
			//玩家花费金币
			GameData.role.gd -= GameData.buildLocaData[bType][data.level].exp_upgrade_subgold;

			BuildLocaData buildLocaData = GameData.buildLocaData[bType][data.level + 1];
			GameData.MyBuilds[bType] = buildLocaData;
			//升级赠予数据一起
			BuildLocaData data_;
			// The three production buildings carry their reap count and reap countdown into the
			// next-level entry.
			if (bType == BuildingType.TieJiangPu 
			    || bType == BuildingType.JingSiJu 
			    || bType == BuildingType.JiuGuan ){

				BuildLocaData newbuildLocaData = GameData.buildLocaData[bType][data.level + 1];
				GameData.MyBuilds[bType] = newbuildLocaData;

				newbuildLocaData.reapTimes = data.reapTimes;
				newbuildLocaData.reapCdEnd = data.reapCdEnd;
				
				data_ = newbuildLocaData;
			}else{
				data_ = buildLocaData;
			}
			data = data_;
			Debug.Log(data.reapTimes);
			data.cdEnd = json.getInt("cd");
			GameData.role.gd = json.getInt("gold");
			ReloadPanel();
			//升级
			ShowNameUI2.isUpdate = true;
		}
		MainUI.updateData = true;//设置主界面收益提示
		// Runs whether or not rs was 1, and redraws the detail panel with the current data.
		szBuildingManager.Show(data, this);
	}

	//强制升级
	public void QUpLevel(){
		EEJson json = EEJsonCreator.createJson();
		json.setValue("c", 201011);
		json.setValue("type", (int)bType);

		LoadDataBase.loadDataBase.SendData(new SZQUpLevelInfo(json));
	}
	public void CallQUpLevel(EEJson json){
		int result = json.getInt("rs");
		if(result == 1){
			//成功，
			data.cdEnd = 0;
			ReloadPanel();
		}
	}
	void ReloadPanel(){
		// Redraws only when the info panel is currently bound to this building.
		if(info != null && info.szUpData == this){
			info.show(bType, data.level);
			//更新名称以及建筑时间不为0时开始 倒计时
			ResetTime();
		}
	}
	/// <summary>
	/// 判断建筑可否升级
	/// </summary>
	/// <returns></returns>
	private bool getIsUpLevel()
	{
		// 建筑可升级，根据建筑配表，获取下一级的具体描述
		// 判断玩家等级
		BuildLocaData nextData = GameData.buildLocaData[bType][data.level];
		// Each check passes when its requirement is 0; otherwise the comparison is strict, so a
		// required level of 10 fails at role level 10. The prerequisite check also needs a
		// positive building type.
		bool[] tempResult = new bool[3] {	(nextData.exp_upgrade_checkrolelevel == 0 || GameData.role.lv > nextData.exp_upgrade_checkrolelevel),
			//判断前置建筑
			(nextData.exp_upgrade_checkbuildlevel == 0 || (nextData.exp_upgrade_checkbuildtype > 0 && GameData.MyBuilds[(BuildingType)nextData.exp_upgrade_checkbuildtype].level > nextData.exp_upgrade_checkbuildlevel)),
			//判断金币
			(nextData.exp_upgrade_subgold == 0 || GameData.role.gd > nextData.exp_upgrade_subgold)
		};

		return tempResult[0] && tempResult[1] && tempResult[2];
	}

	#endregion

	#region 征收
	//设置为可以征收
	public void Collect()
	{
		//关闭引导
		GameData.HideIdtPanel();
		//判断建筑的等级不为0时才能收税
		if(data.level == 0)return;

		// Production buildings send a collect request; ShanMen and ChuanGongTa switch scenes, and
		// Main opens the role panel and closes the info panel.
		if(bType == BuildingType.TieJiangPu
		    || bType == BuildingType.JingSiJu
		    || bType == BuildingType.JiuGuan)
		{
			//上行
			EEJson json = EEJsonCreator.createJson();
			json.setValue("c", 201007);
			json.setValue("type", (int)bType);
			LoadDataBase.loadDataBase.SendData(new SZCollectInfo(json));
			
		}
		else if(bType == BuildingType.ShanMen)
		{//山门，页面跳转
			NavLoading.NavToScene("TiGuan");
		}
		else if(bType == BuildingType.ChuanGongTa)
		{//传功塔，页面跳转
			NavLoading.NavToScene("CJG");
		}
		else if (bType == BuildingType.Main)
		{
			RoleManager.Show(); 
			info.close();
		}
	}
	public void CallBackCollect(EEJson json)
	{
		int result = json.getInt("rs");
		if (result == 1)
		{
			//更新数据
			string[] infoArr = json.getString("info").Split(new char[]{';'});
			data.reapTimes = int.Parse(infoArr[0]);
			data.reapCdEnd = int.Parse(infoArr[1]);
			ReloadPanel();
		}
	}
	//设置为可以强制征收
	public void QCollect()
	{
		EEJson json = EEJsonCreator.createJson();
		json.setValue("c", 201009);
		json.setValue("type", (int)bType);
		LoadDataBase.loadDataBase.SendData(new SZQCollectInfo(json));
	}
	public void CallBackQCollect(EEJson json)
	{
		int result = json.getInt("rs");
		if (result == 1)
		{
			data.reapCdEnd = 0;
			ReloadPanel();
		}
	}
	#endregion

	//倒计时计算
	void StartJS(){
		// isCollect stays false while a countdown chain runs, so a second call starts no second
		// chain. A chain starts only for reapTimes 1–4 with time left.
		if(isCollect == false)return;
		//判断倒计时
		if(bType == BuildingType.JiuGuan
			|| bType == BuildingType.JingSiJu
			|| bType == BuildingType.TieJiangPu)
		{
			if(data.reapTimes > 0 && data.reapTimes < 5 && data.reapCdEnd > 0){
				cdTime = new TimeSpan(0,0,data.reapCdEnd / 1000);
				Invoke("ElapsedEventHandler",1);
				isCollect = false;
			}
			else{
				isCollect = true;
			}
		}
	}
	void ElapsedEventHandler()
	{


		// Ticks down one second per Invoke and writes the result back as milliseconds; the first
		// conversion to seconds drops any sub-second remainder.
		cdTime -= new TimeSpan(0,0,1);
		data.reapCdEnd = (int)cdTime.TotalMilliseconds;
		//判断减少完成以后，时间还大于0
		//判断已经完成征收
		if(cdTime.Ticks > 0 && isCollect == false){
			isCollect = false;
			//再来一遍
			Invoke("ElapsedEventHandler", 1);
		}else{
			isCollect = true;
			data.reapCdEnd = 0;
		}

	}

	void OnDestroy()
	{

		//保存离开时间
		tempBuild = null;
		if(data != null){
			// Clears the shared selection and stamps leaveTime with local time.
			data.leaveTime = DateTime.Now;
		}
	}
}

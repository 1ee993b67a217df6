/*
 * Runs the store screen: it lists store entries by tab, shows a tooltip for the entry under the
 * pointer, buys the open entry and applies the server's reply. Tabs 0 to 2 fill the grid with
 * shown entries of subType 1 to 3, while tab 3 only swaps to the second main panel. A purchase
 * goes through SendGet, then an optional price confirmation, then Shopping, which sends the
 * request. StartSet handles the reply by updating currencies, bag, heroes and boxes before
 * refreshing. The update flag makes a bought limited item drop out of the list on the next
 * refresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreMang : ManagerBase {

	private List<StoreItem> showList;
	public UILabel moeny;
	public UILabel yb;
	public UILabel xk;
	public UILabel bb;
	private MainMange sendMang;
	public GameObject[] befors;
	public GameObject[] seletes;
	public UIGrid grid;
	public UILabel moveName;
	public UILabel moveTips;
	public GameObject tips;
	public GameObject mode;
	public Camera mainCamera;
    public static string toScen;
	public GameObject[] mainPanel;
	public static int toPanel;	//跳转到那个页面
	private Vector4 beforListView;
	private Vector3 brforlocal;
	private UIPanel panel;
	private List<Store> stores=new List<Store>();
	private Store storeItem;
	private StoreItem itemTemp;
	private bool update;
	// Use this for initialization
	void Start () {
		sendMang = GameData.mainMange;
		panel = grid.GetComponent<UIPanel> ();
		beforListView = panel.clipRange;
		brforlocal = grid.transform.localPosition;
		// toPanel is read once and reset to 0 below, so a caller sets it before loading this scene
		// to open another tab.
		mainPanel [0].SetActive ((toPanel < 3));
		mainPanel [1].SetActive ((toPanel == 3));
		switch (toPanel) {
		case 0:
			Selete1();
			break;
		case 1:
			Selete2(); 
			break;
		case 2:
			Selete3();
			break;
		case 3:
			Selete4();
			break;
		default:
			break;
		}
		toPanel = 0;
		ResetUI ();
		GameData.shoppingHandler+=Test2;
		Debug.Log("调用支付宝判断接口");
		//调用支付宝判断接口
		if (!MsgRoot.isPay)
			UnityDevice.isPay ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButton (0)) {
			Ray ray=mainCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray,out hit)){

				StoreItem si=hit.transform.GetComponent<StoreItem>();
				if(si!=null){
					moveName.text=si.st.name;
					moveTips.text=si.st.tips;
					tips.SetActive(true);
					Vector3 pt=Input.mousePosition;
					// z is zeroed so the point is taken on the camera's own plane at the pointer.
					pt.z=0;
					Vector3 p=mainCamera.ScreenToWorldPoint(pt);
					tips.transform.position=p;
				}else{
					tips.SetActive(false);
				}
			}else{
				tips.SetActive(false);
			}
		}
		if (Input.GetMouseButtonUp (0)) {
			tips.SetActive(false);
		}
	}
	/// <summary>
	/// 选择页码1
	/// </summary>
	public void Selete1()
	{
		ChangeSelete (0);
		stores =GetStore (1);
		SetData ();
		ResetUI ();
	}
	/// <summary>
	/// 选择页码2
	/// </summary>
	public void Selete2()
	{
		ChangeSelete (1);
		stores =GetStore (2);
		SetData ();
		ResetUI ();
	}
	/// <summary>
	/// 选择页码3
	/// </summary>
	public void Selete3()
	{
		ChangeSelete (2);
		stores =GetStore (3);
		SetData ();
		ResetUI ();
	}
	/// <summary>
	/// Close this scene.
	/// </summary>
	public void Close(){
		NavLoading.NavToScene (toScen,false);
	}
	/// <summary>
	/// 选择页码4
	/// </summary>
	public void Selete4()
	{
		ChangeSelete (3);
	}
	/// <summary>
	/// 改变页面和页码图标
	/// </summary>
	public void ChangeSelete(int index)
	{
		mainPanel [0].SetActive ((index < 3));
		mainPanel [1].SetActive ((index == 3));
		// Every tab icon is reset to its normal form first, then only the chosen index is swapped
		// to its selected form; index must be valid for both arrays.
		for (int i=0; i<befors.Length; i++) {
			befors[i].SetActive(true);
		}
		for (int j=0; j<seletes.Length; j++) {
			seletes[j].SetActive(false);
		}
		befors [index].SetActive (false);
		seletes [index].SetActive (true);
	}
	/// <summary>
	/// 测试消息处理
	/// </summary>
	public void Test2(object sender,System.EventArgs e)
	{
		ResetUI();
	}
	/// <summary>
	/// 开始重置列表
	/// </summary>
	public void RestList()
	{
		// Restores the clip range and grid position saved in Start, so a new tab starts scrolled
		// to the top.
		panel.clipRange = beforListView;
		grid.transform.localPosition = brforlocal;
	}
	/// <summary>
	/// 设置数据
	/// </summary>
	public void SetData()
	{
		RestList ();
		// A failure while filling is logged and leaves whatever items were built so far.
		try {
			ClearData ();
			LaodData();
		} catch (System.Exception e) {
			Debug.LogError(e.Message);
		}
	}
	/// <summary>
	/// 加载数据
	/// </summary>
	public void LaodData()
	{
		for (int i=0; i<stores.Count; i++) {
			// An entry is hidden whenever its id text occurs anywhere in the role's buyLimits
			// string.
			int index=GameData.role.buyLimits.IndexOf(stores[i].id.ToString());
			Store s=stores[i];
			if(index<0){

				GameObject go= Instantiate(mode)as GameObject;
				StoreItem si=go.GetComponent<StoreItem>();
				// Only the first entry, if it is not hidden, gets the name oneItem.
				if(i==0){
					go.transform.name="oneItem";
				}
				si.st=stores[i];
				si.mange=this;
				go.transform.parent=grid.transform;
				go.transform.localScale=Vector3.one;
				si.SetData();
				showList.Add(si);
			}
		}
		grid.repositionNow = true;
		if (showList.Count > 0)
		{
			// Delayed by 0.1 seconds; ResetData selects the first shown item, so it is skipped
			// when the list is empty.
			Invoke("ResetData", 0.1f);
		}
	}
	/// <summary>
	/// 清空数据
	/// </summary>
	public void ClearData()
	{
		for (int i=0; i<grid.transform.GetChildCount(); i++) {
			// Destroy takes effect at the end of the frame, so the child count stays fixed and
			// every child is removed.
			Destroy(grid.transform.GetChild(i).gameObject);
		}
		showList=new List<StoreItem>();
	}
	/// <summary>
	/// 重置数据
	/// </summary>
	public void ResetData()
	{
		grid.repositionNow=true;
		showList [0].Selete ();
	}
	/// <summary>
	/// 重置UI
	/// </summary>
	public  void ResetUI()
	{
		moeny.text = GameData.role.gd.ToString();
		yb.text =  GameData.role.yb.ToString ();
		xk.text = string.Concat (GameData.heros.Length.ToString (), "/", GameData.role.wjsx);
		bb.text =string.Concat ( GameData.BBGoods.Count.ToString (), "/", GameData.role.bbsx);
	}
	/// <summary>
	/// 全部关闭兑换详情
	/// </summary>
	public void Selete()
	{
		foreach (StoreItem si in showList) {
			si.Cloes();
		}
	}
	/// <summary>
	/// 释放
	/// </summary>
	public void OnDisable()
	{
		GameData.shoppingHandler-=Test2;
	}
	/// <summary>
	/// 发送获取请求
	/// </summary>
	public void SendGet(){
		// Takes the last item with isShow set; if none is open, the previous itemTemp is used
		// again.
		foreach (StoreItem si in showList) {
			if(si.isShow){
				itemTemp=si;
			}
		}
		storeItem = itemTemp.st;

		// A regular point price takes priority over a discount point price for the confirmation;
		// with neither, the purchase goes ahead without asking.
		if(storeItem.exp_price_subpoint > 0){
			GamePayNoteSystem.getInstance().open(new System.EventHandler(Shopping),storeItem.name,storeItem.exp_price_subpoint.ToString());
		}
		else if(storeItem.exp_discountPrice_subpoint > 0){
			GamePayNoteSystem.getInstance().open(new System.EventHandler(Shopping),storeItem.name,storeItem.exp_discountPrice_subpoint.ToString());
		}
		else{
			Shopping(null,null);
		}
	}
	/// <summary>
	/// 购买
	/// </summary>
	public void Shopping(object sender,System.EventArgs e)
	{
		EEJson json = EEJsonCreator.createJson ();
		json.setValue ("c",403001);
		json.setValue ("goodsId",itemTemp.st.id.ToString());
		// Limited items are appended to buyLimits as id and limit. update makes the next refresh
		// rebuild the list so the item is hidden.
		if (itemTemp.st.buyLimit > 0) {
			GameData.role.buyLimits += string.Format ("{0},{1}", itemTemp.st.id, itemTemp.st.buyLimit);
			update=true;
		}

		LoadDataBase.loadDataBase.SendData (new ShoppingInfo (json));
	}
	/// <summary>
	/// 获取商品
	/// </summary>
	public List<Store> GetStore(int id){
		List<Store> stleTem = new List<Store> ();

		foreach (Store s in GameData.storesList) {
			if(s.subType==id && s.show==1){
				stleTem.Add(s);
			}
		}

		return stleTem;
	}
	
	public override void UpDataPanel()
	{
		base.UpDataPanel ();
		// Rebuilds the list only after a limited purchase; the currency labels refresh every time.
		if(update)
			SetData();
		ResetUI ();

	}
	public void StartSet(EEJson json){
		GameData.HideIdtPanel ();
		// Runs only for rs 1, using the entry chosen by the last SendGet. Every positive price
		// field is subtracted: subgold ones from gd and subpoint ones from yb.
		if (json.getInt ("rs") == 1) {
			if(storeItem.exp_discountPrice_subgold > 0){
				GameData.role.gd -= storeItem.exp_discountPrice_subgold;
			}
			if(storeItem.exp_price_subgold > 0){
				GameData.role.gd -= storeItem.exp_price_subgold;
			}
			if(storeItem.exp_discountPrice_subpoint > 0){
				GameData.role.yb -= storeItem.exp_discountPrice_subpoint;
			}
			if(storeItem.exp_price_subpoint > 0){
				GameData.role.yb -= storeItem.exp_price_subpoint;
			}

			GameData.SetHeroSoul(json);
			EEJson jsonTem2 = null;
			if(json.getValue("item",out jsonTem2)){
				Goods gTem = new Goods();
				gTem.fromJson(jsonTem2);
				if(gTem!=null){
					gTem.GetDate();
					bool isAdd = false;
					// A goods id already in the bag has its count replaced by the count sent back;
					// a new id is appended.
					for(int i=0;i<GameData.BBGoods.Count;i++){
						if(gTem.id.Equals(GameData.BBGoods[i].id)){
							isAdd = true;
							GameData.BBGoods[i].num = gTem.num;
						}
					}
					if(!isAdd){
						gTem.GetDate();
						GameData.BBGoods.Add(gTem);
					}
				}

			}

			EEJson jsonTem3 = null;
			if(json.getValue("heros",out jsonTem3)){
				HeroObject hTemp = new HeroObject();
				hTemp.fromJson(jsonTem3);
				GameData.AddHero(hTemp);
			}

			EEJson jsonTem4 = null;
			if(json.getValue("boxs",out jsonTem4)){
				BoxCO[] boxs = BoxCO.GetArray(jsonTem4);
				foreach(BoxCO bco in boxs){
					BoxCO.AddBoxCOContent(bco);
				}
				// A single box holding exactly one hero or, failing that, one goods shows that
				// result.
				if(boxs!=null && boxs.Length==1){
					if(boxs[0].heros!=null && boxs[0].heros.Length==1){
						HeroWantedSystem.getInstance().showHeroResult(boxs[0].heros[0]);
					}else if(boxs[0].goods!=null && boxs[0].goods.Length==1){
						HeroWantedSystem.getInstance().showHeroResult(boxs[0].goods[0]);
					}
				}
			}
			if(update)
				SetData();
			ResetUI ();
		}
	}
	/// <summary>
	/// Buies the max boxs.
	/// </summary>
	public void BuyMaxBoxs()
	{
		GameData.ShowMsgPanel (GameData.MsgData["100206"], string.Format("{0}|0", 
			       GameData.storeDicList [211024].exp_price_subpoint));
		// Shoping removes itself on its first call, so this subscription acts once.
		GameData.shoppingHandler+=Shoping;//处理购买是否成功的购买
	}
	/// <summary>
	/// Buies the max heros.
	/// </summary>
	public void BuyMaxHeros()
	{
		GameData.ShowMsgPanel (GameData.MsgData ["100205"], string.Format("{0}|0"
			, GameData.storeDicList [211025].exp_price_subpoint));
		GameData.shoppingHandler+=Shoping;//处理购买是否成功的购买
	}
	/// <summary>
	/// Shoping the specified sender and e.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="e">E.</param>
	public void Shoping(object sender,System.EventArgs e){
		GameData.shoppingHandler-=Shoping;
		ResetUI ();
	}
	void OnEnable(){
		// Registers this screen as LoadDataBase's current panel each time it is enabled.
		LoadDataBase.currPanelBase = this;
	}
}

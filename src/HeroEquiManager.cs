/*
 * Runs the hero equipment screen. proObj[0] is the grid of HeroEquiItem rows, proObj[1] is the
 * backpack grid of GoodsItem cells, and the other proObj entries are detail widgets. OnEnable
 * schedules ReloadData, which starts ReloadHero; that fills the hero rows and then starts
 * ReloadGoods(0) to fill the backpack. Clicking a hero slot sets the static SelectItem and
 * SelectHeroItem, while clicking a backpack cell sets SelectItemBB. WearGoods and UnfixGoods send
 * command 400017, and their callbacks move goods between SSGoods and BBGoods, replace the hero and
 * clear isSend.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
public class HeroEquiManager : ManagerBase {

	public	GameObject[] proObj;
	public  UILabel[] labText;
	public	UILabel2 labText2;
	private  static GoodsItem selectItem;
	private  static HeroItem selectHeroItem;
	private static GoodsItem selectItemBB;
	public GoodsItem currSelectItem;


	/// <summary>
	/// Clears isSelect on the old slot before storing the new one and then marks the new one.
	/// Assigning null only deselects.
	/// </summary>
	public static GoodsItem SelectItem
	{
		get{ return selectItem;}
		set
		{
			if(selectItem!=null)
			{
				selectItem.isSelect=false;
			}
			selectItem=value;
			if(selectItem!=null)
			{
				selectItem.isSelect=true;
			}
		}
	}

	/// <summary>
	/// Plain setter that does not touch isSelect, unlike the two goods selections.
	/// </summary>
	public static HeroItem SelectHeroItem
	{
		get{ return selectHeroItem;}
		set{selectHeroItem=value;}
	}

	/// <summary>
	/// Same deselect-then-select pattern as SelectItem, but for the backpack cell.
	/// </summary>
	public static GoodsItem SelectItemBB
	{
		get{ return selectItemBB;}
		set
		{
			if(selectItemBB!=null)
			{
				selectItemBB.isSelect=false;
			}
			selectItemBB=value;
			if(selectItemBB!=null)
			{
				selectItemBB.isSelect=true;
			}
		}
	}


	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	/// <summary>
	/// While true, clicks and both requests return early. Both callbacks reset it to false whatever
	/// the result.
	/// </summary>
	bool isSend=false;
	/// <summary>
	/// Lets ResetGoods show guide step (2,3) only once per manager instance.
	/// </summary>
	bool isShowIdt=true;

	/// <summary>
	/// Writes the static fields directly rather than through the setters, so previously selected
	/// items keep their isSelect flag. ReloadData runs 0.05 s later through Invoke.
	/// </summary>
	void OnEnable()
	{
		isSend=false;
		GameData.HideIdtPanel ();
		selectItemBB=null;
		selectHeroItem=null;
		LoadDataBase.profilerPanel=this;
		Invoke("ReloadData",0.05f);
	}

	public void ReloadData()
	{

		StartCoroutine(ReloadHero());

	}



	/// <summary>
	/// Takes every hero, with no canFight filter, and sorts them with the default comparer before
	/// handing them to the SlidePack on proObj[0].
	/// </summary>
	public void CreatHero()
	{
		List<object> tempHero = new List<object> ();
		for (int i = 0; i < GameData.heros.Length; i++) {
						tempHero.Add (GameData.heros [i]);
				}
		tempHero . Sort ();
		SlidePack sp= proObj[0].GetComponent <SlidePack> ();
		sp.InitSlidePackContent (tempHero);
	}
	
	/// <summary>
	/// Sorts GameData.allMiJiGoods by grid, then collects from BBGoods the itemType 1 goods whose
	/// subType matches; a subType of 0 means every subtype.
	/// </summary>
	public void CreatGoods (int subType)
	{
		List<object> tempGoods = new List<object> ();
		GameData.allMiJiGoods.Sort(CompareTo);
		for (int i = 0; i < GameData.BBGoods.Count; i++) {
			if(GameData.BBGoods[i].itemType==1)
			{
						if(subType==0||GameData.BBGoods[i].subType ==subType)
						{
							GameData.BBGoods[i].isSelect=false;
							tempGoods.Add(GameData.BBGoods[i]);
						}
			}
				}
		SlidePack sp= proObj[1].GetComponent <SlidePack> ();
		sp.InitSlidePackContent (tempGoods);
		SelectItemBB=null;
		// proObj[9] and proObj[10] are always opposite. proObj[9] is active only for an
		// unfiltered, non-empty list, which is also the case where the first item is previewed.
		proObj [9].SetActive (subType ==0&& tempGoods.Count > 0);
		proObj [10].SetActive (!(subType ==0&& tempGoods.Count > 0));

		if (subType ==0&& tempGoods.Count > 0) {
				currSelectItem.goods=tempGoods[0] as Goods;
				ShowText(currSelectItem);
		} else {
				currSelectItem.goods=null;
				ShowText(currSelectItem);
		}
	}

	/// <summary>
	/// Ascending order by grid, used to sort both goods lists.
	/// </summary>
	int CompareTo(Goods x,Goods y)
	{
		return x.grid.CompareTo(y.grid);
	}

	public override void ClickItem (object obj)
	{
		base.ClickItem (obj);
		if(isSend)
		{
			return;
		}
		GoodsItem temp=obj as GoodsItem;
		if(temp!=null)
		{
			// A goodsType above 0 marks a slot on a hero row. Otherwise the cell is in the
			// backpack.
			if(temp.goodsType>0)
			{
				//刷新
				ResetGoods(temp.goodsType);
				SelectItem=temp;
				// The hero is found through the clicked slot's direct parent, so the slot must sit
				// directly under a HeroEquiItem object; otherwise GetComponent returns null and
				// reading heroItem throws.
				SelectHeroItem=SelectItem.gameObject.transform.parent.gameObject.GetComponent<HeroEquiItem>().heroItem;

				proObj [3].SetActive (SelectItem != null 
				                     && SelectItem.goodsType > 0 
				                     && SelectItem.goods != null);
				proObj [2].SetActive (false);

				GameData.HideIdtPanel ();
				GameData.ShowIdtPanel (2,4);
			}
			else
			{
				  SelectItemBB=temp;
				  // proObj[2] needs a hero slot already selected plus a backpack cell that holds
				  // goods.
				  proObj [2].SetActive (SelectItem != null 
				                     && SelectItemBB != null
				                     && SelectItemBB.goodsType<1
				                     && SelectItemBB.goods != null);
				  proObj [3].SetActive (false);

				GameData.HideIdtPanel ();
				GameData.ShowIdtPanel (2,5);
			}

			ShowText(temp);
			proObj [9].SetActive (!(temp.goods == null));
			proObj [10].SetActive (temp.goods == null);
		}
		Debug.Log ("点击装备");

	}
	/// <summary>
	/// Fills the detail panel proObj[8] for item.goods, or clears the name, sort and readme labels
	/// when there are no goods.
	/// </summary>
	public void ShowText(GoodsItem item)
	{
			proObj[8].SetActive(item.goods != null);
					if (item.goods != null) {
							proObj[4].SetActive(item.goods.att > 0);
							// att, def and hp all write labText[8] and labText[9] when subType is
							// below 4, so the last positive stat wins. For example, with att 50
							// and hp 200, both labels come from hp.
							if(item.goods.att>0)
							{
				labText [0].text = item.goods.att.ToString ();
				if(item.goods.subType < 4)
				{
				labText[8].text=ToolManager.GetGrowthNum(item.goods.growProp,GameData.allGoods[item.goods.baseId].att);
				labText[9].text=ToolManager.GetGrowthCoefficient(item.goods.growProp,GameData.strengthData[item.goods.subType][item.goods.qual].att); }
							}
							proObj[7].SetActive(item.goods.def > 0);
							if(item.goods.def>0)
							{
				labText [1].text = item.goods.def.ToString ();
				if(item.goods.subType < 4)
				{
				labText[8].text=ToolManager.GetGrowthNum(item.goods.growProp,GameData.allGoods[item.goods.baseId].def);
				labText[9].text=ToolManager.GetGrowthCoefficient(item.goods.growProp,GameData.strengthData[item.goods.subType][item.goods.qual].def);}
							}
							proObj[6].SetActive(item.goods.hp > 0);
							if(item.goods.hp>0)
							{
				labText [2].text = item.goods.hp.ToString ();
				if(item.goods.subType < 4)
				{
				labText[8].text=ToolManager.GetGrowthNum(item.goods.growProp,GameData.allGoods[item.goods.baseId].hp);
				labText[9].text=ToolManager.GetGrowthCoefficient(item.goods.growProp,GameData.strengthData[item.goods.subType][item.goods.qual].hp);}
							}
							// Only one bonus line is shown, checked in the order attImpose, exAtt,
							// exHurt. An empty caption hides proObj[5].
							if(item.goods.attImpose>0)
							{
			    labText2.text="怒气加成：";
				labText [3].text = item.goods.attImpose.ToString ();
							}
							else if(item.goods.exAtt>0)
							{
			    labText2.text="怒气技加成：";
				labText[3].text=ToolManager.BookBonus(item.goods.exAtt);
							}
							else if(item.goods.exHurt>0)
							{
			    labText2.text="怒气技减免：";
				labText[3].text =ToolManager.BookBonus(item.goods.exHurt);
							}
			else
							{
			    labText2.text=string.Empty;
				labText [3].text = string.Empty;
							}

					proObj[5].SetActive (labText2.text.Length > 0);
				proObj[8].GetComponent<UIGrid>().repositionNow=true;
						int qual = item.goods.qual;
			    float[] temp=HeroObject.GetZBFontColor(qual);
				// The color table holds 0–255 channel values. Float division maps them into
				// Color's 0–1 range, so 255 becomes 1.
				labText [5].color = new Color (temp[0]/255, temp[1]/255, temp[2]/255, 1);
				labText [5].effectStyle = UILabel.Effect.Outline;
				labText [5].text = item.goods.name;
				labText [6].text = GameData.sortNameData [item.goods.sort];
				labText [7].text = item.goods.readme2;
				proObj [13].SetActive (item.goods.subType < 4);
				// When growType is 0 the grade sprite keeps whatever it showed last.
				if (item.goods.subType < 4 && item.goods.growType > 0) {
						proObj [14].GetComponent<UISprite> ().spriteName = ToolManager.GetQualName (item.goods.growType);
				}
					} else {
				labText [5].text = string.Empty;
				labText [6].text = string.Empty;
				labText [7].text = string.Empty;
					}
		// currSelectItem always mirrors the goods just displayed.
		currSelectItem.Show (item.goods);
	}
	public void WearGoods()
	{
		// SelectItem is not checked here, but the request reads SelectItem.goods, so an equipped
		// slot must already be selected.
		if(SelectItemBB==null||selectHeroItem==null||SelectHeroItem.hero==null||isSend)
		{
			return;
		}
		EEJson json=EEJsonCreator.createJson();
		json.setValue("c",400017);
		json.setValue("itemId",SelectItemBB.goods.id);
		json.setValue("heroId",SelectHeroItem.hero.id);
		// Type 1 means wear; UnfixGoods sends the same command with type 0.
		json.setValue("type",1);
		LoadDataBase.loadDataBase.SendData (new WearGoodsInfo(json,SelectHeroItem.hero,SelectItemBB.goods,SelectItem.goods,SelectItem));
}
	/// <summary>
	/// An rs of 1 means success. The role power is captured before the goods move, and ShowZDLMsg
	/// runs after the hero is replaced.
	/// </summary>
	public void CallWearGoods (EEJson json)
	{
		int rs=json.getInt("rs");
		if(rs==1)
		{
		GameData.baseZdl = GameData.GetRoleZDL ();	
		GameData.BBGoods.Remove(SelectItemBB.goods);
		// Location 1 marks goods on a hero, with heroId set; location 2 marks the backpack, with
		// heroId cleared. Any goods previously in the slot are swapped back to the backpack.
		SelectItemBB.goods.location=1;
		SelectItemBB.goods.heroId=SelectHeroItem.hero.id;
		GameData.SSGoods.Add(SelectItemBB.goods);
		if(SelectItem.goods!=null)
		{
			SelectItem.goods.location=2;
				SelectItem.goods.heroId=null;
			GameData.SSGoods.Remove(SelectItem.goods);
			GameData.BBGoods.Add(SelectItem.goods);
		}
		SelectItem.Show(SelectItemBB.goods);
		SelectItem.isSelect=true;
		StartCoroutine(ReloadGoods(SelectItem.goodsType));
		HeroObject hero=new HeroObject();
		// The hero in the response replaces the matching entry in GameData.heros through GetHero.
		hero.fromJson(json.getJson ("hero"));
		HeroObject temp=GetHero(hero);
		temp.Copy(hero);
		GameData.ShowZDLMsg();
		GameData.HideIdtPanel ();
		GameData.ShowIdtPanel (2,6);
		}
		isSend=false;
}


	public void UnfixGoods()
	{
		if(SelectItem==null||SelectItem.goods==null||SelectHeroItem==null||SelectHeroItem.hero==null||isSend)
		{
			return;
		}
		EEJson json=EEJsonCreator.createJson();
		json.setValue("c",400017);
		json.setValue("itemId",SelectItem.goods.id);
		json.setValue("heroId",SelectHeroItem.hero.id);
		json.setValue("type",0);
		LoadDataBase.loadDataBase.SendData (new UnfixGoodsInfo(json,SelectItem.goods,SelectItem));
	}
	public void CallUnfixGoods (EEJson json)
	{
		int rs=json.getInt("rs");
		if(rs==1)
		{
		GameData.baseZdl = GameData.GetRoleZDL ();		
		SelectItem.goods.location=2;
		SelectItem.goods.heroId=null;
		GameData.SSGoods.Remove(SelectItem.goods);
		GameData.BBGoods.Add(SelectItem.goods);
		SelectItem.Show(null);
		SelectItem.isSelect=true;
		// The backpack is rebuilt only when this panel is active, because StartCoroutine cannot
		// run on an inactive object.
		if(gameObject.activeSelf)
		{
			StartCoroutine(ReloadGoods(SelectItem.goodsType));
		}
		HeroObject hero=new HeroObject();
		hero.fromJson(json.getJson ("hero"));
		HeroObject temp=GetHero(hero);
		temp.Copy(hero);
		GameData.ShowZDLMsg();
		} 
		isSend=false;
}

	/// <summary>
	/// Refreshes the backpack with the current slot's filter, but only when a slot is selected.
	/// </summary>
	public override void UpDataPanel ()
	{
		if(SelectItem!=null)
		{
			StartCoroutine(ReloadGoods(SelectItem.goodsType));
		}
		
	}
	public override void UpDataPanel (DataBase data)
	{
		
	}


	/// <summary>
	/// Searches by id and stores the passed object itself into every matching entry. It returns
	/// that object, or null when no id matches.
	/// </summary>
	public HeroObject GetHero(HeroObject id)
	{
		HeroObject temp=null;
		for (int i = 0; i < GameData.heros.Length; i++) {
			if(GameData.heros[i].id.Equals(id.id))
			{
				
				temp=GameData.heros[i]=id;
			}
		}
		return temp;
	}

	/// <summary>
	/// ResetGoods runs at once on the coroutine's first step; the 0.05 s wait that follows is its
	/// last step.
	/// </summary>
	public IEnumerator ReloadGoods (int subType)
	{
		ResetGoods (subType);
		yield return new WaitForSeconds(0.05f);
	}
	/// <summary>
	/// isCutObjects stays off while cells are rebuilt, and SortBackpack turns it back on at the
	/// end.
	/// </summary>
	void ResetGoods (int subType)
	{
		proObj [1].GetComponent<UIGrid> ().isCutObjects = false;
		SelectItemBB=null;
		List<Goods> tempGoods = new List<Goods> ();
				GameData.BBGoods.Sort(CompareTo);
		for (int i = 0; i < GameData.BBGoods.Count; i++) {
			if (GameData.BBGoods[i].itemType == 1) {
				if (subType ==0|| GameData.BBGoods[i].subType == subType) {

						GameData.BBGoods[i].isSelect=false;
						tempGoods.Add(GameData.BBGoods[i]);
														
				}

			}
		}
		// Rounds up to an even count with a minimum of 8. For example, 5 goods give 6 cells, which
		// becomes 8; 11 goods give 12 cells.
		int gridCount = tempGoods.Count % 2 == 0 ? tempGoods.Count : tempGoods.Count + 1;
		if (gridCount < 8) {
			gridCount = 8;
		}
		// Existing children are reused in order, and missing cells are instantiated from the
		// proObj[11] prefab.
		int tfCount = proObj [1].transform.GetChildCount ();
		List<GameObject> goodsItem = new List<GameObject> ();
		for (int i = 0; i < tfCount; i++) {	
			goodsItem.Add(proObj[1].transform.GetChild (i).gameObject);
		}
		for (int i = 0; i < gridCount; i++) {
			GameObject currGoodsItem=null;
			if(i<goodsItem.Count)
			{
				currGoodsItem=goodsItem[i];
			}
			else
			{
		 currGoodsItem = Instantiate (proObj [11]) as GameObject;
		currGoodsItem.transform.parent = proObj [1].transform;
		currGoodsItem.transform.localScale = Vector3.one;
		currGoodsItem.transform.localPosition=Vector3.zero;
			}
		// Zero-pads to three digits after "BB": 7 becomes "BB007", 42 becomes "BB042" and 123
		// stays "BB123".
		currGoodsItem.name = i.ToString ().Length < 3 ? i.ToString ().Length < 2 ? "BB00" + i.ToString () : "BB0" + i.ToString () : "BB" + i.ToString ();
		GoodsItem tempGoodsItem= currGoodsItem.GetComponent<GoodsItem> ();
												if(i<tempGoods.Count)
												{
														tempGoodsItem.goods=tempGoods[i];
												}
												else
												{
														tempGoodsItem.goods=null;
												}

													// In the unfiltered view the first cell becomes the
													// backpack selection, even when it is empty.
													if(subType==0&&i==0)
													{
															SelectItemBB=tempGoodsItem;
													}

			// Only the first 12 cells are refreshed. An already active cell gets Show and then a
			// disable/enable cycle, while an inactive one is only activated.
			if (i < 12) {
							if (currGoodsItem.activeInHierarchy) {
										if (i < tempGoods.Count) {
												tempGoodsItem.Show (tempGoods [i]);
										} else {
												tempGoodsItem.Show (null);
										}
									
									currGoodsItem.SetActive (false);
									currGoodsItem.SetActive (true);
				
							} else {
									currGoodsItem.SetActive (true);
							}
					} 

			// Cells from index 12 onward are deactivated.
			if (i >= 12 && NGUITools.GetActive(currGoodsItem)) {
							currGoodsItem.SetActive (false);
					}	
				}

		// Surplus children beyond gridCount are destroyed.
		if(goodsItem.Count>gridCount&&gridCount>=8)
		{
				for (int i = gridCount; i < goodsItem.Count; i++) {
							Destroy(goodsItem[i]);
				}
		}


		proObj [9].SetActive (subType ==0&& tempGoods.Count > 0);
		proObj [10].SetActive (!(subType ==0&& tempGoods.Count > 0));

		if (subType ==0&& tempGoods.Count > 0) {
			currSelectItem.goods=tempGoods[0];
			ShowText(currSelectItem);
		} else {
			currSelectItem.goods=null;
			ShowText(currSelectItem);
		}
				SortBackpack ();
				if(isShowIdt&&GameData.currIdtItem!=null&&GameData.currIdtItem.id==2&&GameData.currIdtItem.stepId==3)
				{
					GameData.ShowIdtPanel (2, 3);
					isShowIdt=false;
				}
	}


	/// <summary>
	/// Moves the grid back to x = 0, centres the clip range at x = 180, repositions every child,
	/// and only then re-enables cutting.
	/// </summary>
	public void SortBackpack()
	{
		Vector3 vec = proObj [1].transform.localPosition;
		vec.x = 0;
		proObj [1].transform.localPosition = vec;
		Vector4 ve=proObj[1].GetComponent<UIPanel>().clipRange;
		ve.x=180;
		proObj [1].GetComponent<UIPanel> ().clipRange=ve;
		proObj [1].GetComponent<UIGrid> ().RepositionByAll ();
		proObj [1].GetComponent<UIGrid> ().isCutObjects = true;
	}

	/// <summary>
	/// Only heroes with canFight equal to 1 get rows, and there are at least 4 rows. Rows that are
	/// empty hold a null hero.
	/// </summary>
	public IEnumerator ReloadHero ()
	{

		proObj [0].GetComponent<UIGrid> ().isCutObjects = false;
		List<HeroObject> heros = new List<HeroObject> ();
		for (int i = 0; i < GameData.heros.Length; i++) {
			Debug.Log(string.Format("{0}:{1}",GameData.heros[i].name,GameData.heros[i].canFight));
			if (GameData.heros [i].canFight == 1) {
					heros.Add (GameData.heros [i]);
			}
		}
		heros.Sort ();
		int tfCount = proObj [0].transform.GetChildCount ();
		List<GameObject> heroItem = new List<GameObject> ();
		for (int i = 0; i < tfCount; i++) {
			heroItem.Add (proObj [0].transform.GetChild (i).gameObject);
		}
		int gridCount = heros.Count < 4 ? 4 : heros.Count;
		for (int i = 0; i < gridCount; i++) {
			GameObject currHeroItem=null;
			if(i<heroItem.Count)
			{
				currHeroItem=heroItem[i];
			}
			else
			{
				currHeroItem = Instantiate (proObj [12]) as GameObject;
				currHeroItem.transform.parent = proObj [0].transform;
				currHeroItem.transform.localScale = Vector3.one;
				if(i==0)
				{
					// Runs only when the container had no children, so that the first new row's
					// first slot gets this name.
					currHeroItem.GetComponent<HeroEquiItem>().goodsItem[0].gameObject.name="WH000";
				}

			}

		// Zero-pads to three digits: 3 becomes "003" and 45 becomes "045".
		currHeroItem.name =i.ToString().Length<3?i.ToString().Length<2?"00"+i.ToString():"0"+i.ToString():i.ToString();
			HeroEquiItem hii=currHeroItem.GetComponent<HeroEquiItem>();
			if(i<heros.Count)
			{
				hii.hero=heros[i];
			}
			else
			{
				hii.hero=null;
			}
			// The first six rows are refreshed. An inactive row is just activated, because
			// HeroEquiItem.OnEnable calls Show with the hero assigned above; later rows are
			// deactivated.
			if (i < 6) {
					if (currHeroItem.activeInHierarchy) {
							if (i < heros.Count) {
									hii.Show (heros [i]);
							} else {
									hii.Show (null);
							}
						
					} else {
							currHeroItem.SetActive (true);
					}
				} 
			if (i >= 6&&NGUITools.GetActive(currHeroItem)) {
					currHeroItem.SetActive (false);
				}
		}

		// Surplus rows are destroyed one 0.05 s wait later. Then the grid is re-sorted and the
		// backpack is rebuilt unfiltered.
		yield return new WaitForSeconds(0.05f);
		if(heroItem.Count>gridCount&&gridCount>=4)
		{
			for (int i = gridCount; i < heroItem.Count; i++) {
						Destroy(heroItem[i]);
			}
		}


		SortHero ();
		StartCoroutine(ReloadGoods(0));
	}

	/// <summary>
	/// Sets the hero grid to y = 58 and the clip centre to y = -240, then repositions every row
	/// before re-enabling cutting.
	/// </summary>
	public void SortHero()
	{
				Vector3 vec = proObj [0].transform.localPosition;
				vec.y = 58;
				proObj [0].transform.localPosition = vec;
				Vector4 ve=proObj[0].GetComponent<UIPanel>().clipRange;
				ve.y=-240;
				proObj [0].GetComponent<UIPanel> ().clipRange=ve;
				proObj [0].GetComponent<UIGrid> ().RepositionByAll ();
		proObj [0].GetComponent<UIGrid> ().isCutObjects = true;
	}

}

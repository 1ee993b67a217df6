/*
 * Shows one building button on the main screen. ResetUI finds the building from nameString's
 * position in names and reads its level and state from GameData.MyBuilds. It then sets the lock,
 * background, level text and a notification sprite whose rule depends on the building type. The
 * static isUpdate flag, raised by the IsShowMainEndSprite setter, makes ShowName2 rerun ResetUI on
 * every button; a ResetUI that finds building data clears it.
 */
using UnityEngine;

public class ShowNameUI2 : MonoBehaviour {
	public UISprite sprites ;
	public UISprite lockSprite ;
	public UISprite bg ;
	public UISprite endSprite ;
	public UILabel2 LV ;
	public string [] names ;
	public string nameString ;
	private static int myCount = 0 ;

	//每次新手提示更改
	public GameObject mSelectObj;
	public static bool isUpdate = false ;
	private static bool isShowMainEndSprite = false ;
	public static bool IsShowMainEndSprite
	{
		get{
			return isShowMainEndSprite ;
		}
		set{
			isShowMainEndSprite = value ;
			isUpdate = true ;
		}
	}
	public void ResetUI()
	{
		int index = 0 ;
		for(int i = 0 ; i < names.Length ; i++)
		{
			if(names[i].Equals(nameString))
			{
				// index is one past the last position that matches, or 0 if none: nameString equal
				// to names[2] selects BuildingType value 3.
				index = i + 1;
			}
		}
		// Without building data it returns early and leaves isUpdate unchanged.
		if(GameData.MyBuilds == null || GameData.MyBuilds.Count == 0)
		{
			return;
		}
		BuildLocaData bItem = GameData.MyBuilds[(BuildingType)index] ;
		
		if(bItem != null)
		{
			// Level 0 means not built: the lock and the alternate background show and the level
			// text is hidden.
			lockSprite.gameObject.SetActive(bItem.level == 0) ;
			if(bItem.level == 0)
			{
				bg.spriteName = "NewUI_v001_zjmh" ;
				
			}else{
				bg.spriteName = "NewUI_v001_zjm" ;
			}
			LV.gameObject.SetActive(!(bItem.level == 0));
			sprites.spriteName = nameString ;
			LV.text = "LV" + bItem.level;
			switch(bItem.Type)
			{
			case BuildingType.Main:
				endSprite.gameObject.SetActive(bItem.level > 0 && IsShowMainEndSprite);
				
				break ;
				
			
			case BuildingType.JiuGuan:
				// && binds tighter than ||, so the sprite shows when the reap condition holds, or
				// a hero can be wanted with build "10" open, or a meal can be eaten with build "8"
				// open.
				endSprite.gameObject.SetActive( bItem.reapTimes < 5 && bItem.level != 0 && bItem.reapCdEnd <= 0 
				                               || HeroWantedSystem.getInstance().getCanWanted() && GameData.role.isOpenBuild("10") 					
				                               || BigMealSystem.getInstance().getCanEat() && GameData.role.isOpenBuild("8")
				) ;
				
				endSprite.spriteName = "NewUI_v001_GK_gantanhao" ;
				break;
			case BuildingType.TieJiangPu:
			case BuildingType.JingSiJu:
				endSprite.gameObject.SetActive(bItem.reapTimes < 5 && bItem.level != 0 && bItem.reapCdEnd <= 0) ;
				endSprite.spriteName = "NewUI_v001_GK_gantanhao" ;
				break ;
			case BuildingType.ShanMen:
				endSprite.gameObject.SetActive(GameData.role.jl > 0 && bItem.level != 0) ;
				endSprite.spriteName = "NewUI_v001_GK_gantanhao" ;
				break;
			case BuildingType.ChuanGongTa:
				endSprite.gameObject.SetActive( bItem.level > 0 && GameData.CPGoods.FindAll(x=>x.sort == 4300).Count > 0 && GameData.role.jl > 0) ;
				break ;
			case BuildingType.JuXianZhuang:
				// The building must be built, and at least one of the three open-build activity
				// checks must hold.
				endSprite.gameObject.SetActive(bItem.level > 0 && (GameData.role.isOpenBuild("22") && GameData.role.isPVE
				                               || GameData.role.IsDuel() && GameData.role.isOpenBuild("9")
				                               || InfiniteBattleManager.isCanBattle && GameData.role.isOpenBuild("21"))) ;
				break ;
			
				
				
			}
			
			
		}
		isUpdate = false ;
	}

	// Use this for initialization
	void Start () {

	}
	/// <summary>
	/// 显示UI，里层
	/// </summary>
	public void Ivible()
	{
		sprites.gameObject.SetActive(true);
	}
	/// <summary>
	/// 隐藏UI，里层
	/// </summary>
	public void Inivibel()
	{

		sprites.gameObject.SetActive(false);
	}
	/// <summary>
	/// 每次新手提示更改按钮选中状态
	/// </summary>
	public void select(){
		mSelectObj.SetActive(true);
	}
	public void unSelect(){
		mSelectObj.SetActive(false);
	}
}

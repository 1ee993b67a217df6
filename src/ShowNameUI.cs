/*
 * Shows a building's name badge. ResetUI assigns the title and background images and shows the
 * digger icon when the player holds a level 1, 2 or 3 digger item for this buildID and build "20"
 * is open. Ivible shows the title texture and can move an arrow onto the badge; Inivibel hides it
 * only on the first call after each Ivible, using isFrist.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowNameUI : MonoBehaviour {
	public UILabel nameUI ;
	public string nameString ;
	public UITexture tex ;
	public UITexture mBg ;
	public UITexture mLock ;
	public Transform up ;
	public GameObject diggerIcon ;
	public int buildID ;
	// Use this for initialization
	void Start () {



	}


	private bool isFrist = true ;
	public void ResetUI()
	{
		tex.aynascMainTexture = IconManager.getNameTitle(nameString) ;
		mBg.aynascMainTexture = IconManager.getOtherImg("NewUI_v001_RW_D") ;

		// buildId and itemLV are strings parsed for every template; a non-numeric value makes
		// int.Parse throw FormatException.
		List<DiggerTempInfo> jDIggers = DiggerTempInfo.list.FindAll(x=> int.Parse( x.buildId) == buildID && int.Parse(x.itemLV ) == 1) ;
		List<DiggerTempInfo> mDIggers = DiggerTempInfo.list.FindAll(x=> int.Parse( x.buildId) == buildID && int.Parse(x.itemLV ) == 2) ;
		List<DiggerTempInfo> gDIggers = DiggerTempInfo.list.FindAll(x=> int.Parse( x.buildId) == buildID && int.Parse(x.itemLV ) == 3) ;

		bool diggerIconIsDive = false ;
		// Checks levels 1, 2 and 3 in order, only the first template of each; the first one in
		// stock turns the icon on.
		if(jDIggers.Count > 0)
		{
			if(ToolManager.GetGoodsCount(jDIggers[0].itemId) > 0)
			{
				diggerIconIsDive = true ;
			}
		}

		if(!diggerIconIsDive)
		{
			if(mDIggers.Count > 0)
			{
				if(ToolManager.GetGoodsCount(mDIggers[0].itemId) > 0)
				{
					diggerIconIsDive = true ;
				}
			}
		}

		if(!diggerIconIsDive)
		{
			if(gDIggers.Count > 0)
			{
				if(ToolManager.GetGoodsCount(gDIggers[0].itemId) > 0)
				{
					diggerIconIsDive = true ;
				}
			}
		}

		diggerIcon.SetActive(diggerIconIsDive && GameData.role.isOpenBuild("20")) ;
	}

	// Update is called once per frame
	void Update () {

	}

	public void Ivible(bool showArrow,GameObject buildArrow)
	{
		if(tex != null)
		{
			isFrist = true ;
			tex.gameObject.SetActive(true) ;
			if(showArrow)
			{
				// The arrow is moved under this badge with unit scale and zero local position and
				// rotation.
				buildArrow.transform.parent = this.transform  ;
				buildArrow.transform.localScale = Vector3.one ;
				buildArrow.transform.localPosition = Vector3.zero ;
				buildArrow.transform.localRotation = Quaternion.Euler(Vector3.zero) ;
				buildArrow.SetActive(true) ;
			}

		}

	}
	public void Inivibel()
	{
		if(tex != null)
		{
			if(isFrist)
			{
				tex.gameObject.SetActive(false) ;
				isFrist = false ;
			}

		}
	}
}

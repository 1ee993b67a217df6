/*
 * Builds a reward list from the static ZhengXieContentInfo.giveItem each time the object is
 * enabled, cloning the template panel[1] into the grid panel[0]: one cell for stones when there
 * are any, then one cell per reward goods. The item is set to null once displayed. Close invokes
 * the handler, which ZhengXieContentInfo sets to its GetReward, and then destroys this popup.
 */
using UnityEngine;
using System;

public class LingQuJangLiInfo : MonoBehaviour {
	public UILabel2[] labText;
	public GameObject[] panel;
	
	public EventHandler handler;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnEnable()
	{
		show ();
	}
	
	public void show()
	{
		if (ZhengXieContentInfo.giveItem != null) {
			// Shows addSoul and soulProp joined by "x", so 20 and 3 give "20x3" followed by the
			// stone word.
			labText[1].text = string.Format("{0}x{1}强化石",
													ZhengXieContentInfo.giveItem.addSoul,
													ZhengXieContentInfo.giveItem.soulProp);
			
			if(ZhengXieContentInfo.giveItem.stone > 0)
			{
				GameObject go = Instantiate(panel[1]) as GameObject;
				go.transform.FindChild("Texture").gameObject.GetComponent<UITexture>().aynascMainTexture = IconManager.getEquipIcon("QHS");
				GameObject isyl = go.transform.FindChild("ISYL").gameObject;
				isyl.transform.FindChild("YLLabel").gameObject.GetComponent<UILabel2>().text = ZhengXieContentInfo.giveItem.stone.ToString();
				isyl.SetActive(true);
				// The stone cell hides its name label and shows the count in the ISYL overlay,
				// with the quality-2 frame sprite.
				go.transform.FindChild("name").gameObject.SetActive(false);
				go.transform.FindChild("Sprite").gameObject.GetComponent<UISprite>().spriteName = Goods.GetQualImgName(2);
				go.transform.parent = panel[0].transform;
				go.transform.localPosition = new Vector3();
				go.transform.localScale = Vector3.one;
				go.SetActive(true);
			}
			
			for (int i = 0; i < ZhengXieContentInfo.giveItem.RewardGoods.Count; i++)
			{
				GameObject go = Instantiate(panel[1]) as GameObject;
				go.transform.FindChild("name").gameObject.GetComponent<UILabel2>().text = ZhengXieContentInfo.giveItem.RewardGoods[i].name;
				go.transform.FindChild("Texture").gameObject.GetComponent<UITexture>().aynascMainTexture = IconManager.getEquipIcon(ZhengXieContentInfo.giveItem.RewardGoods[i].iconName);
				go.transform.FindChild("Sprite").gameObject.GetComponent<UISprite>().spriteName = Goods.GetQualImgName(ZhengXieContentInfo.giveItem.RewardGoods[i].qual);
				go.transform.parent = panel[0].transform;
				go.transform.localPosition = new Vector3();
				go.transform.localScale = Vector3.one;
				go.SetActive(true);
			}
		}
		panel[0].GetComponent<UIGrid> ().RepositionByAll ();
		
		// With no goods, the grid's first child is pushed to x = 100 after the layout pass.
		if (ZhengXieContentInfo.giveItem.RewardGoods.Count == 0 && panel[0].transform.childCount > 0)
		{
			Vector3 v = panel[0].transform.GetChild(0).localPosition;
			panel[0].transform.GetChild(0).localPosition = new Vector3(100, v.y, v.z);
		}
		
		// Clearing the static item keeps the next ZhengXieContentInfo.OnEnable from opening this
		// popup again.
		ZhengXieContentInfo.giveItem = null;
	}
	
	public void Close()
	{
		if (handler != null)
		{
			handler(null, null);
		}
		
		Destroy(gameObject);
	}
}

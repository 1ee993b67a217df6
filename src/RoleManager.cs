/*
 * Keeps at most one instance of this panel on screen. Show asks ResManager for the prefab only
 * while no instance is recorded, with creteUI as the callback. creteUI puts the new copy under
 * GameData.IdtParent, stores its RoleManager in the static field and closes any open
 * SZBuildingManager panel. Close clears the field before destroying the object, so a later Show
 * can create the panel again.
 */
using UnityEngine;
/// <summary>
/// 宗派信息面板
/// </summary>
public class RoleManager : MonoBehaviour {
	public static RoleManager roleManager;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	// 关闭本界面
	public void Close()
	{
		roleManager = null;
		MainUI.updateData = true;
		Destroy(gameObject);
	}
	// 显示本界面
	public static void Show()
	{

		if(roleManager == null)
		{
			ResManager.createRes("WXQY/assets/ui/PopPanel.ui", "MenPaiItemInfos", "GUI/PopPanel/prefab/MenPaiItemInfos", creteUI);			
		}
	}
	// 创建界面
	private static void creteUI(UnityEngine.Object resObj, params object[] parm)
	{
		// Without a parent nothing is created, and roleManager stays null.
		if(GameData.IdtParent == null)
		{
			return ;
		}
		if (resObj) 
		{
			GameObject res = Instantiate(resObj) as GameObject;
			if (res) 
			{
				res.transform.parent = GameData.IdtParent.transform;
				res.transform.localScale = Vector3.one;
				res.transform.localPosition = new Vector3();				
				roleManager = res.GetComponent<RoleManager>();
				if(SZBuildingManager.DownPanel != null)
					SZBuildingManager.DownPanel.GetComponent<SZBuildingManager>().Close();
			}
		}
	}
}

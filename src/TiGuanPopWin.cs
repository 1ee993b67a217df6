/*
 * Confirmation popup shown before a challenge. Show fills both names, the rival's gold and stone,
 * and the computed gain and loss. TiGuan runs the stored handler, then closes the popup.
 */
using UnityEngine;

public class TiGuanPopWin : MonoBehaviour {
	public UISprite[] leftZdl;
	public UISprite[] rightZdl;
	public UILabel[] labText;
	private System.EventHandler handler;
	public static GameObject tiGuanPopWin;

	public void Show(RolesItem	role,System.EventHandler	handler)
	{
		this.handler = handler;
		
		labText[0].text=GameData.role.name;
		labText[1].text=role.name;
		labText[2].text=role.gold.ToString();
		labText[3].text=role.stone.ToString();
		// Gain is gd times (0.01 + 0.002 * (own level - rival level + 5)), rounded. With gd 10000
		// and equal levels this is 10000 * 0.02 = 200.
		labText[4].text=((int)Mathf.Round(GameData.role.gd*(0.01f+0.002f*(GameData.role.lv-role.lv+5)))).ToString();
		// Loss is the larger of qhs*0.03 + level gap*0.004 and 3*2.6^(0.04*level), truncated to
		// int. At level 25 with qhs 100 and equal levels it is max(3, 7.8), shown as -7.
		labText[5].text="-"+((int)Mathf.Max(GameData.role.qhs*0.03f+(GameData.role.lv-role.lv)*0.004f,3.0f*Mathf.Pow(2.6f,0.04f*GameData.role.lv))).ToString();
	}
	
	public void TiGuan()
	{
		if(handler!=null)
		{
			// The handler gets a null sender and null args. The popup closes whether or not a
			// handler was given.
			handler(null,null);
		}
		Close();
	}
	
	public void Close()
	{
		CloseTiGuanPopWin();		
	}
	
	public string[] GetNumber(int number)
	{
		int num = number.ToString().Length;
		string[] strs = new string[num];
		string str = number.ToString();
		for(int i=0;i<num;i++)
		{
			strs[i]=str.Substring(i,1);
		}
		return strs;
	}
	
	#region 静态方法
	public static void CreateTiGuanPopWin(RolesItem role,System.EventHandler handler)
	{
		if(tiGuanPopWin == null)
		{
		}
	}
	
	public static void CloseTiGuanPopWin()
	{
		if(tiGuanPopWin != null)
		{
			GameObject temp = tiGuanPopWin;
			tiGuanPopWin = null;
			GameObject.Destroy(temp);
		}
	}
	#endregion
}

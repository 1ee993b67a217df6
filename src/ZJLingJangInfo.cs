/*
 * Popup listing skip rewards: show keeps the callback and fills labels from the total gd and the
 * static bonuses in InfiniteBattleManager. Both close paths call the callback, set currBattleCount
 * to skipCount, and hide the popup.
 */
using UnityEngine;
using System;

public class ZJLingJangInfo : MonoBehaviour {

	public UILabel2[] labText;
	public UITexture texture;
	public EventHandler handler;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void show(EventHandler handler, int gd)
	{
		this.handler = handler;
		
		// Integer division gives the per-wave share, so 4 waves and gd 250 show "4x62=250";
		// allBattleHoul of 0 throws DivideByZeroException.
		labText[0].text = string.Format("{0}x{1}={2}", 
		                             InfiniteBattleManager.allBattleHoul, 
		                            (gd / InfiniteBattleManager.allBattleHoul),
		                            gd);
		labText[1].text = gd.ToString();
		labText[2].text = InfiniteBattleManager.att.ToString() + "%";
		labText[3].text = InfiniteBattleManager.def.ToString() + "%";
		labText[4].text = InfiniteBattleManager.hp.ToString() + "%";
		labText[5].text = InfiniteBattleManager.speed.ToString() + "%";
		texture.aynascMainTexture = IconManager.getEquipIcon("QHS");
	}

	public void lingQu()
	{
		closeBut();
	}
	
	public void closeBut()
	{
		if (handler != null)
		{
			handler(null, null);
			
			// The count is set only when a handler exists.
			InfiniteBattleManager.currBattleCount = InfiniteBattleManager.skipCount;
		}
		
		gameObject.SetActive(false);
	}
}

/*
 * Mirrors the meal state on the prefab. A sync reply rebuilds the morning, afternoon and wine
 * flags plus a meal count, toggles element 1 of the eat and wine button arrays, and sets the label
 * texts. A successful eat reply advances this local state without a new sync. Button handlers
 * forward to the BigMealSystem singleton and hide their button until the reply arrives.
 */
using UnityEngine;

	public class BigMealUI : MonoBehaviour {
	
	public GameObject[] mEatBtn;
	public GameObject[] mMineBtn;
	public UILabel2 mEatCountLable;
	public UILabel2 mAfternoonLable;
	public UILabel2 mMorningLable;
	/// <summary>
	/// Local copies of the server state, reset on every sync and advanced by a successful eat
	/// reply.
	/// </summary>
	private bool isEatMorning = false;
	private bool isEatAfternoon = false;
	private bool isGetMine = false;
	private int eatNum = 0;
	private int useType = 0;
	
	public UITexture mRoleTexture;
	
	public GameObject mContent;

	// Use this for initialization
	void Start () {
		mRoleTexture.aynascMainTexture = IconManager.getOtherImg("NewUI_v001_hd_rw2");
	}
	
	/// <summary>
	/// Rebuilds from scratch, so stale flags never carry over. For example, useType 1 with infos
	/// {1} hides the eat button and counts 1 meal.
	/// </summary>
	public void onDataSynchronize(BigMealGetInfomationMsgForReceive data)
	{
		isEatMorning = false;
		isEatAfternoon = false;
		isGetMine = false;
		eatNum = 0;
		useType = 0;
		for (int i = 0; i < data.infos.Length; i++)
		{
			if (data.infos[i] == 1)
			{
				isEatMorning = true;
				eatNum++;
			}
			else if(data.infos[i] == 2)
			{
				eatNum++;
				isEatAfternoon = true;
			}
			else if(data.infos[i] == 3)
			{
				isGetMine = true;
			}
		}
		useType = data.useType;
		if (data.useType == 1)
		{
			mEatBtn[1].SetActive(!isEatMorning);
		}
		else if(data.useType == 2)
		{
			mEatBtn[1].SetActive(!isEatAfternoon);
		}
		else if(data.useType == 3)
		{
			mMineBtn[1].SetActive(!isGetMine);
		}
		else
		{
			mEatBtn[1].SetActive(false);
			mMineBtn[1].SetActive(false);
			
		}

		updateTextShow();

		// The content is shown only if the system is still open when the reply lands.
		if (BigMealSystem.getInstance().getIsOpen())
		{
			mContent.SetActive(true);
		}
	}
	
	public void onEatFoodRecive(BigMealEatFoodMsgForReceive data)
	{
		// rs 0 re-shows the eat button that sendEatFood hid, so the player can try again.
		if (data.rs == 0)
		{
			mEatBtn[1].SetActive(true);
			
		}
		else
		{
			GameData.role.UseTiLi(data.sp);
			MainUI.updateData = true;
			eatNum++;
			if (useType == 1)
			{
				isEatMorning = true;
			}
			else if (useType == 2)
			{
				isEatAfternoon = true;
			}
			
			// After two meals the wine button becomes available.
			if (eatNum >= 2)
			{
				mMineBtn[1].SetActive(true);
			}
			
			updateTextShow();
		}
	}
	
	public void onGetWineRecive(BigMealGetWineMsgForReceive data)
	{
		// Each item's GetDate is called before it is added to GameData.BBGoods. A null items array
		// adds nothing.
		if (data.items != null)
		{
			for(int i = 0; i < data.items.Length; i ++)
			{
				data.items[i].GetDate();
				GameData.BBGoods.Add(data.items[i]);
			}
		}
	}
	
	public void sendGetMine()
	{
		BigMealSystem.getInstance().sendMsgForGetWine();
		
		mMineBtn[1].SetActive(false);
	}
	
	public void sendEatFood()
	{
		BigMealSystem.getInstance().sendMsgForEatFood();
		
		mEatBtn[1].SetActive(false);
	}
	
	/// <summary>
	/// Black means already eaten, green means the current slot from useType, and red means any
	/// other slot. The counter turns green only at exactly 2 and reads as eatNum over 2.
	/// </summary>
	private void updateTextShow()
	{
		if (isEatMorning)
		{
			mMorningLable.color = Color.black;
			mMorningLable.text = "吃过了";
		}
		else
		{
			if (useType == 1)
			{
				mMorningLable.color = Color.green;
				mMorningLable.text = "赶紧吃哦";
			}
			else
			{
				mMorningLable.color = Color.red;
				mMorningLable.text = "时间没到哦";
			}
		}
		if (isEatAfternoon)
		{
			mAfternoonLable.color = Color.black;
			mAfternoonLable.text = "吃过了";
		}
		else
		{
			if (useType == 2)
			{
				mAfternoonLable.color = Color.green;
				mAfternoonLable.text = "赶紧吃哦";
			}
			else
			{
				mAfternoonLable.color = Color.red;
				mAfternoonLable.text = "时间没到哦";
			}
		}
		
		if (eatNum == 2)
		{
			mEatCountLable.color = Color.green;
		}
		
		mEatCountLable.text = eatNum.ToString()+"/2";
	}
	
	private void closeBigMeal()
	{
		// close(true) takes the release path of BigMealSystem.onClose.
		BigMealSystem.getInstance().close(true);
	}
}

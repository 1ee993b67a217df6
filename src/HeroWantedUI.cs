/*
 * Drives a three-slot hero draw screen. A sync reply fills the slot data, cost icons, countdown
 * text, first-refresh markers and credit sliders. Update then counts each slot's cd down every
 * frame and rewrites its text. Draw and convert buttons share a short tap lock cleared by Invoke.
 * Charged draws go through a GamePayNoteSystem confirmation whose callback sends the request, and
 * replies show their result through HeroWantedSystem.showHeroResult and update the credit sliders.
 */
using UnityEngine;

public class HeroWantedUI : MonoBehaviour {

	/// <summary>
	/// The reply array replaces this, and slots 0 to 2 are indexed directly, so it needs at least
	/// three entries.
	/// </summary>
	private HeroWantedInfoData[] mWantedData = new HeroWantedInfoData[3];

	public UILabel2[] mShowCardTimes;

	public UILabel2 mShowPoint;

	public UILabel2 mShowHeroBagNum;

	public SwitchButton[] mSwitchBtn;
	
	public GameObject[] mMoneyShowObj ;
	public UISprite[] mMoneyShowIcon;
	public UILabel2[] mMoneyShowText;

	private int mSelectIndex;

	public UISlider[] mCreditSlider;

	public GameObject mShowHeroObject;

	public GameObject[] mAnimateObject;

	public GameObject[] mFirstRefrushObj;

	public GameObject mShowObject;

	/// <summary>
	/// A tap sets isCdToWanted, and needToCd clears it after wantedCdTime seconds, 0.6 by default.
	/// Taps in between are ignored.
	/// </summary>
	public float wantedCdTime = 0.6f;
	public bool isCdToWanted = false;
	void needToCd(){
		isCdToWanted = false;
	}

	/// <summary>
	/// Lets the guide panel for step 3, 2 be reshown at most once per component instance.
	/// </summary>
	bool isShowIdt = true;

	public void onDataSynchronize( HeroWantedGetInfomationMsgForReceive data)
	{
		mWantedData = data.data;
		
		for(int i = 0;i<3;i++){
			mMoneyShowObj[i].SetActive((mWantedData[i].cd > 0));
		}
		setCredit (data.score);

		for(int i = 0;i<3;i++)
		{
			if(mWantedData[i] != null){

				if(mWantedData[i].cd > 0){

					mMoneyShowObj[i].SetActive(true);
				}
				onShowCDTime(i);
			}
		}

		// Only slots 1 and 2 have a first-refresh marker, stored at i-1, and it is visible while
		// first is 0.
		for(int i = 1;i < 3;i++){

			mFirstRefrushObj[i-1].SetActive(mWantedData[i].first == 0);
		}

		mShowPoint.text = GameData.role.yb.ToString();

		refrushHeroBagNum();

		if(HeroWantedSystem.getInstance().getIsOpen())
		{
			for(int i = 0;i<3;i++){
				HeroWantedData hWantedData = HeroWantedSystem.getInstance().getData(i);
				// A point cost shows the YuanBao_0 sprite with that amount, and otherwise the gold
				// amount shows with Gold_0.
				if(hWantedData.point > 0)
				{
					mMoneyShowIcon[i].spriteName = "YuanBao_0";
					mMoneyShowText[i].text = hWantedData.point.ToString();

				}else
				{
					mMoneyShowIcon[i].spriteName = "Gold_0";
					mMoneyShowText[i].text = hWantedData.gold.ToString();
				}
			}
			mShowObject.SetActive(true);
		}

		if(isShowIdt && GameData.currIdtItem != null && GameData.currIdtItem.id == 3
		   && GameData.currIdtItem.stepId == 2){
			isShowIdt = false;
			GameData.HideIdtPanel ();
			GameData.ShowIdtPanel(3,2);
		}
	}
	public void refrushHeroBagNum(){
		mShowHeroBagNum.text = string.Format ("{0}/{1}",GameData.heros.Length,GameData.role.wjsx);
	}

	/// <summary>
	/// data.id is a 1-based slot id, and 0 skips the slot updates. For example, id 3 hides
	/// mFirstRefrushObj[1] when yb differs from the returned point.
	/// </summary>
	public void onSelectWantedRecive( HeroWantedSelectMsgForReceive data)
	{
		if(mSelectIndex < 3){
			if(data.id > 0 && mWantedData[data.id-1].cd > 0){
		
				mMoneyShowObj[data.id - 1].SetActive(true);
			}
			if(data.id > 0)
				onShowCDTime(data.id - 1);
			mShowPoint.text = data.data.point.ToString();
			// Box type 2 shows the first hero, 4 the first hero soul item, and other types show no
			// result.
			if(data.data.box.type == 2){
				HeroWantedSystem.getInstance().showHeroResult(data.data.box.heros[0]);
			}else if(data.data.box.type == 4){
				HeroWantedSystem.getInstance().showHeroResult(data.data.box.heroSoulItem[0]);
			}
			if(GameData.role.yb != data.data.point && data.id - 1 > 0 && data.id - 1 < 3){
			
				mFirstRefrushObj[data.id - 2].SetActive(false);
			}
			setCredit(data.data.score);
		}
	}
	public void onConvertRecive (HeroWantedConvertMsgForReceive data)
	{
		// Type 2 shows a hero and type 1 goods. Any other type falls back to heroSoulItem.
		if(data.box.type == 2){
			HeroWantedSystem.getInstance().showHeroResult(data.box.heros[0]);
		}else if(data.box.type == 1){
			HeroWantedSystem.getInstance().showHeroResult(data.box.goods[0]);
		}else{
			HeroWantedSystem.getInstance().showHeroResult(data.box.heroSoulItem[0]);
		}
		setCredit( data.score);
	}

	/// <summary>
	/// Each slider fills for the span from the previous threshold to its own. For example, with
	/// thresholds {100, 300} and num 200, slider 0 is full with switch 1, and slider 1 is
	/// (200-100)/(300-100) = 0.5 with switch 0.
	/// </summary>
	void setCredit(int num)
	{
		int[] creditNum = HeroWantedSystem.getInstance().getCredit();
		int preNum = 0;
		for (int i = 0; i < creditNum.Length; i++) {
			if(creditNum[i] <= num)
			{
				mCreditSlider[i].sliderValue = 1f;
				mSwitchBtn[i].switchBtn(1);
			}else
			{
				mCreditSlider[i].sliderValue = (float)(num-preNum)/(float)(creditNum[i]-preNum);
				mSwitchBtn[i].switchBtn(0);
			}
			preNum = creditNum[i];
		}
	}
	void onSelected_1()
	{
		if(isCdToWanted)return;
		isCdToWanted = true;
		Invoke ("needToCd", wantedCdTime);
		mSelectIndex = 0;
			// A draw is charged while the slot is cooling down or has no free draws left. A
			// charged draw opens a confirmation showing the slot's price text, and a free one is
			// sent at once with isChagre false.
			bool isChagre = mWantedData [0].cd > 0 || !(mWantedData [0].num > 0);
			if (isChagre) {	
				GamePayNoteSystem.getInstance().open (new System.EventHandler (callSelect_1), "抽取侠客", mMoneyShowText [0].text);
			}else {
				HeroWantedSystem.getInstance().sendMsgForSelectWanted(mWantedData[0].type,isChagre);
			}
	}
	/// <summary>
	/// The confirmation callback recomputes isChagre when it runs instead of reusing the value from
	/// the tap.
	/// </summary>
	public void callSelect_1(object sender, System.EventArgs e)
	{
		mSelectIndex = 0;
			bool isChagre = mWantedData [0].cd > 0 || !(mWantedData [0].num > 0);	

			HeroWantedSystem.getInstance().sendMsgForSelectWanted(mWantedData[0].type,isChagre);
	}
	void onSelected_2()
	{
		if(isCdToWanted)return;
		isCdToWanted = true;
		Invoke ("needToCd", wantedCdTime);
		
		mSelectIndex = 1;
			bool isChagre = mWantedData [1].cd > 0 || !(mWantedData [1].num > 0);
			if (isChagre) {
				GamePayNoteSystem.getInstance ().open (new System.EventHandler (callSelect_2), "抽取侠客", mMoneyShowText [1].text);
			} else {
				HeroWantedSystem.getInstance().sendMsgForSelectWanted(mWantedData[1].type,isChagre);
			}
	}
	public void callSelect_2(object sender, System.EventArgs e)
	{
		mSelectIndex = 1;
			bool isChagre = mWantedData [1].cd > 0 || !(mWantedData [1].num > 0);
			
			HeroWantedSystem.getInstance().sendMsgForSelectWanted(mWantedData[1].type,isChagre);
	}
	void onSelected_3()
	{
		if(isCdToWanted)return;
		isCdToWanted = true;
		Invoke ("needToCd", wantedCdTime);
		
		mSelectIndex = 2;
			bool isChagre = mWantedData [2].cd > 0 || !(mWantedData [2].num > 0);
			if (isChagre) {
				GamePayNoteSystem.getInstance ().open (new System.EventHandler (callSelect_3), "抽取侠客", mMoneyShowText [2].text);
			} else {
				HeroWantedSystem.getInstance().sendMsgForSelectWanted(mWantedData[2].type,isChagre);
			}
	}
	public void callSelect_3(object sender, System.EventArgs e)
	{
		mSelectIndex = 2;
		bool isChagre = mWantedData [2].cd > 0 || !(mWantedData [2].num > 0);
		HeroWantedSystem.getInstance().sendMsgForSelectWanted(mWantedData[2].type,isChagre);
	}

	void onConvertHero_1(){
		if(isCdToWanted)return;
		isCdToWanted = true;
		Invoke ("needToCd", wantedCdTime);
		
		
		// The four convert buttons send the fixed arguments 4 to 7 and share the draw tap lock.
		HeroWantedSystem.getInstance ().sendMsgForConvert (4);
		
	}
	void onConvertHero_2(){
		if(isCdToWanted)return;
		isCdToWanted = true;
		Invoke ("needToCd", wantedCdTime);
		HeroWantedSystem.getInstance ().sendMsgForConvert (5);
	}
	void onConvertHero_3(){
		if(isCdToWanted)return;
		isCdToWanted = true;
		Invoke ("needToCd", wantedCdTime);
		HeroWantedSystem.getInstance ().sendMsgForConvert (6);
	}
	void onConvertHero_4(){
		if(isCdToWanted)return;
		isCdToWanted = true;
		Invoke ("needToCd", wantedCdTime);
		HeroWantedSystem.getInstance ().sendMsgForConvert (7);
	}
	
	void onAddHeroBagNum()
	{
		// This runs only when building "5" is open. Shoping removes itself from shoppingHandler,
		// so each request triggers one refresh.
		if(!GameData.role.isOpenBuild("5")) return;
		
		GameData.ShowMsgPanel(GameData.MsgData["100206"], string.Format("{0}|0", GameData.storeDicList[211024].exp_price_subpoint));
		GameData.shoppingHandler += new System.EventHandler(Shoping);
	}

	public void Shoping(object sender , System.EventArgs e)
	{
		GameData.shoppingHandler -= new System.EventHandler(Shoping);
		refrushHeroBagNum();
	}

	void onShowCDTime(int index)
	{
		if(index < mWantedData.Length)
		{
			if(mWantedData[index].cd > 0)
			{
				
				// cd is in seconds and split into zero-padded hours, minutes and seconds. For
				// example, 3725.4 truncates to 3725, giving "01 : 02 : 05".
				int hour = (int)mWantedData[index].cd/3600;
				int miunute = (int)mWantedData[index].cd%3600/60;
				int second = (int)mWantedData[index].cd%60;
				
				string _hour = hour > 9 ? hour.ToString() : "0"+hour.ToString();
				string _miunute = miunute > 9 ? miunute.ToString() : "0"+miunute.ToString();
				string _second = second > 9 ? second.ToString() : "0"+second.ToString();
				
				mShowCardTimes[index].text = _hour +" : "+ _miunute +" : "+ _second + " 后免费";
			}else{
				int[] max = HeroWantedSystem.getInstance().getMaxNumbers();
				// With no cd, slot 0 at zero free draws shows the refresh notice, and the other
				// cases show the free count over getMaxNumbers. Money shows once free draws are
				// used up.
				if(index == 0 && mWantedData[index].num == 0){
					mShowCardTimes[index].text = "每天24点刷新免费次数";

				}else{

					mShowCardTimes[index].text = "今日"+mWantedData[index].num.ToString()+"/"+max[index].ToString()+"次免费";
				}
				mMoneyShowObj[index].SetActive((mWantedData[index].num <= 0));
			}
		}
	}

	void Update()
	{
		if(HeroWantedSystem.needUpdateUI)
		{
			mShowPoint.text = GameData.role.yb.ToString();
			HeroWantedSystem.needUpdateUI = false;
		}

		for(int i = 0;i<3;i++)
		{
			if(mWantedData[i] != null && mWantedData[i].cd > 0)
			{
				// The frame that takes cd to 0 or below calls onShowCDTime into the free-count
				// branch, and after that the slot is skipped.
				mWantedData[i].cd -= Time.deltaTime;
				onShowCDTime(i);
			}
		}

		// The bag count is refreshed every 20th frame.
		if(Time.frameCount % 20 == 0)
		{
			refrushHeroBagNum();
		}
	}
	void closeHeroWanted()
	{
		HeroWantedSystem.getInstance().close(true);
	}
}

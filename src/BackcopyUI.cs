/*
 * Drives a panel of city cards in a scrolling NGUI grid plus a detail view. Callers fill its
 * labels, textures, line states and button states through setters, and register delegates that the
 * private handlers invoke only when they are non-null. Update counts the cool-down down each frame
 * and shows it as hh : mm : ss. It fires mCDCall once when the count reaches zero and toggles the
 * scroll arrows from the grid parent's x position.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackcopyUI : MonoBehaviour {
	
	public UIGrid mUIGrid;
	
	public List<BackcopyCityItem> mCityItems = new List<BackcopyCityItem> ();
	
	/// <summary>
	/// Parent of the grid, cached in Awake; Update reads its local x to decide which scroll arrows
	/// to show.
	/// </summary>
	private Transform mGridTrans;
	
	public GameObject[] mContent;
	
	public GameObject[] mRealShowObj;

	public BackcopyCityChildClickItem[] mCityChildClickItems;
	
	public BackcopyItem[] mBackcopyItems;
	
	public delegate void onButtonCall ();
	public onButtonCall mResetBtCall;
	public onButtonCall mEnterBtCall;
	
	public UILabel2 mMoneyText;
	public GameObject mMoneyImg;
	/// <summary>
	/// Remaining cool-down in seconds; Update lowers it by frame time and clamps it to 0 once it
	/// runs out.
	/// </summary>
	public float mCDime = 0;
	public UILabel2 mCDText;
	public UILabel mBossText;
	public GameObject mCDImg;
	public onButtonCall mCDCall;
	/// <summary>
	/// Makes mCDCall run only once per expiry; showCDTime clears it, and so does every frame that
	/// still has time left.
	/// </summary>
	private bool mCDFired = false;
	
	public GameObject mResetBt;
	public GameObject mEnterBt;

	public UILabel2 mTitleLevel;
	public UITexture mTitleTexture;
	public UITexture mContent2TitleTexture;
	public UILabel2 mTitleInfo;

	public UILabel2 mTitleItem;
	public GameObject mTitleItemImg;

	public GameObject mBackcopyCard;

	public GameObject mLeftArrow;
	public GameObject mRightArrow;
	
	public GameObject mLeftLine;
	public GameObject mMidLine;
	public GameObject mRightLine;
	
	public GameObject mLeftLineDis;
	public GameObject mMidLineDis;
	public GameObject mRightLineDis;
	
	public GameObject mContent_2_EnterBt;
	public onButtonCall mContent_2_EnterBtCall;
	
	public onButtonCall mContent_2_BackBtCall;
	
	public onButtonCall mCloseCall;
	
	void Awake ()
	{
		mGridTrans = mUIGrid.transform.parent;
	}
	
	public void setContentShow (int index , bool b)
	{
		// Indices at or past the array length are ignored.
		if (index < mRealShowObj.Length) {
			mRealShowObj [index].SetActive (b);
		}
	}
	
	public void setContentRealShow (int index)
	{
		// Index 0 shows the first content and hides the second; any other value shows the second
		// instead.
		if (index == 0) {
			mContent [0].SetActive (true);
			mContent [1].SetActive (false);
		} else {
			mContent [0].SetActive (false);
			mContent [1].SetActive (true);
		}
	}
	
	public BackcopyCityItem addCityItem ()
	{
		// Clones the card template under the grid at unit scale and asks the grid to reposition.
		// The item joins mCityItems only when the clone has a BackcopyCityItem; otherwise null is
		// returned, though the clone stays in the grid.
		GameObject obj = GameObject.Instantiate (mBackcopyCard) as GameObject;
		if (obj) {
			obj.transform.parent = mUIGrid.transform;
			obj.transform.localScale = Vector3.one;
			BackcopyCityItem item = obj.GetComponent<BackcopyCityItem> ();
			if (item) {
				mCityItems.Add (item);
			}
			mUIGrid.repositionNow = true;
			UIPanel panel = obj.GetComponent<UIPanel> ();
			if (panel != null) {
				Destroy (panel);
			}
			return item;
		}
		return null;
	}
	
	public void setRightInfo (string level, string title, string info, bool hasItems, string items)
	{
		mTitleLevel.text = level;
		
		mTitleTexture.aynascMainTexture = IconManager.getBackCopyNameImg (title);
		mContent2TitleTexture.aynascMainTexture = IconManager.getBackCopyNameImg (title);

		mTitleInfo.text = info;
		mTitleItem.text = items;
		mTitleItemImg.SetActive (hasItems);
	}
	
	public void setGateLine (bool leftLine, bool midLine, bool rightLine)
	{
		// Each line has a lit object and a dim object, and exactly one of each pair is active.
		mLeftLine.SetActive (leftLine);
		mLeftLineDis.SetActive (!leftLine);
		mMidLine.SetActive (midLine);
		mMidLineDis.SetActive (!midLine);
		mRightLine.SetActive (rightLine);
		mRightLineDis.SetActive (!rightLine);
	}
	
	public void showResetMoney (bool b, string text = null)
	{
		mMoneyImg.SetActive (b);
		mMoneyText.enabled = b;
		// A null text keeps the previous label text, so visibility can be toggled on its own.
		if (text != null) {
			mMoneyText.text = text;
		}
	}
	
	public void showCDTime (bool b, int time = 0)
	{
		mCDImg.SetActive (b);
		mCDText.enabled = b;
		// Starting a new countdown re-arms mCDCall; with time 0, Update fires it on the next frame
		// if it is set.
		mCDime = time;
		mCDFired = false;
	}
	
	public void setEnterButton (bool b)
	{
		mEnterBt.SetActive (b);
		mBossText.gameObject.SetActive (!b);
	}
	
	public void setResetButton (bool b)
	{
		mResetBt.SetActive (b);
	}
	
	void onReset ()
	{
		if (mResetBtCall != null) {
			mResetBtCall ();
		}
	}
	
	void onEnter ()
	{
		// Hides the Idt panel before the caller's enter delegate runs.
		GameData.HideIdtPanel ();
		if (mEnterBtCall != null) {
			mEnterBtCall ();
		}
	}
	
	// Use this for initialization
	void Start ()
	{

		SZBuildingManager.IsShowExplain = false;

	}
	
	// Update is called once per frame
	void Update ()
	{
		if (mCDime > 0) {
			// Example: 3725 s gives h=1, m=2, s=5, shown as "01 : 02 : 05"; each part below 10
			// gets a leading zero.
			int h = (int)mCDime / 3600;
			int m = (int)mCDime % 3600 / 60;
			int s = (int)mCDime % 60;
			
			string hstr = h > 9 ? h.ToString () : "0" + h.ToString ();
			string mstr = m > 9 ? m.ToString () : "0" + m.ToString ();
			string sstr = s > 9 ? s.ToString () : "0" + s.ToString ();
			
			mCDText.text = hstr + " : " + mstr + " : " + sstr;
			mCDime -= Time.deltaTime;
			mCDFired = false;
		} else {
			mCDime = 0;
			if (mCDCall != null && !mCDFired) {
				mCDFired = true;
				mCDCall ();
			}
		}
		
		// The left arrow is hidden while the grid parent sits right of x = -315 and shown once it
		// is scrolled further left.
		if (mGridTrans.localPosition.x > (-1 + -314)) {
			if (NGUITools.GetActive (mLeftArrow)) {
				mLeftArrow.SetActive (false);
			}
		} else {
			if (!NGUITools.GetActive (mLeftArrow)) {
				mLeftArrow.SetActive (true);
			}
		}
		
		// The right bound drops by 300 per grid child: with 5 children, the right arrow hides once
		// x is below -913.
		if (mGridTrans.localPosition.x < (((mUIGrid.transform.childCount * -300) + 547) + 40)) {
			if (NGUITools.GetActive (mRightArrow)) {
				mRightArrow.SetActive (false);
			}
		} else {
			if (!NGUITools.GetActive (mRightArrow)) {
				mRightArrow.SetActive (true);
			}
		}
	}
	
	void onContent_2_Back ()
	{
		if (mContent_2_BackBtCall != null) {
			mContent_2_BackBtCall ();
		}
	}
	
	void onContent_2_Enter ()
	{
		if (mContent_2_EnterBtCall != null) {
			mContent_2_EnterBtCall ();
		}
	}

	void onClose ()
	{
		if (mCloseCall != null) {
			mCloseCall ();
		}
	}
}

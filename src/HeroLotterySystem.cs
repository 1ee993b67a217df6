/*
 * Opens the lottery panel in two stages through a lazily created singleton. open loads an intro
 * effect, and onUpdate counts 3.5 s down. delayOpenUI then removes the effect and loads the panel,
 * whose HeroLottery gets the stored stage and action ids. Server replies arrive here from the
 * message classes and are either forwarded to the panel or, on the skip path, put straight into
 * the bag.
 */
using UnityEngine;

public class HeroLotterySystem : UIInterface {

	private static HeroLotterySystem mInstance = null;
	public static HeroLotterySystem getInstance()
	{
		if(mInstance == null)
		{
			mInstance = new HeroLotterySystem();
			// The instance is registered with EEUIRoot once, when first created.
			EEUIRoot.addTicksCall(mInstance);
		}
		return mInstance;
	}
	public bool open( int stageId , int actionId)
	{
		mStageId		= stageId;
		mActionId		= actionId;
		open();
		ResManager.createRes("WXQY/assets/ui/HeroLotteryEffect.ui","HeroLotteryEffect","GUI/HeroLotteryEffect/prefab/main/HeroLotteryEffect", createEffect );
		// onUpdate opens the panel when this reaches 0; calling open again restarts the wait.
		mCountTime		= 3.5f;
		return true;
	}
	public override bool onOpen()
	{
		return base.onOpen();
	}
	private int mStageId;
	private int mActionId;
	public HeroLottery mUI;
	private GameObject mEffectObject;
	private void createEffect(UnityEngine.Object resObj, params object[] parm)
	{
		UILayerRoot pRoot 					= EEUIRoot.getLayer(mDestUILayer);
		// Resources that finish loading after the panel already exists are dropped. The layer is kept
		// for the panel; createUI clears mDestUILayer after reading it.
		if(mUI != null || pRoot == null)
		{
			return;
		}
		if(resObj != null)
		{
			mEffectObject						= UnityEngine.Object.Instantiate(resObj) as GameObject;
			if(mEffectObject)
			{
				mEffectObject.transform.parent			= pRoot.transform;
				mEffectObject.transform.localPosition	= new Vector3(0,0,0);
				mEffectObject.transform.localRotation	= Quaternion.Euler(Vector3.zero);
				mEffectObject.transform.localScale		= Vector3.one;
			}
		}
	}
	private void createUI(UnityEngine.Object resObj, params object[] parm)
	{
		UILayerRoot pRoot 					= EEUIRoot.getLayer(mDestUILayer);
		mDestUILayer						= 0;
		if(mUI != null || pRoot == null)
		{
			return;
		}
		if(resObj != null)
		{
			GameObject go						= UnityEngine.Object.Instantiate(resObj) as GameObject;
			if(go)
			{
				go.transform.parent				= pRoot.transform;
				go.transform.localPosition		= new Vector3(0,0,-5);
				go.transform.localRotation		= Quaternion.Euler(Vector3.zero);
				go.transform.localScale			= Vector3.one;
				mUI								= go.GetComponent<HeroLottery>() as HeroLottery;
				if(mUI)
				{
					mUI.setData(mStageId,mActionId);
				}
			}
		}
	}
	// 动画播放完后调用
	public void delayOpenUI()
	{
		if(mEffectObject)
		{
			UnityEngine.Object.Destroy(mEffectObject);
		}
		ResManager.createRes("WXQY/assets/ui/HeroLotteryPanel.ui","HeroLotteryPanel","GUI/HeroLotteryEffect/prefab/main/HeroLotteryPanel",createUI);
	}
	public override void onClose(bool isRelease)
	{
		if(isRelease)
		{
			// The panel is destroyed only on release, and DestroyRes frees the effect resource
			// loaded in open.
			if(mUI != null)
			{
				UnityEngine.Object.DestroyImmediate(mUI.gameObject,true);	
				DestroyPrefabUIManager.DestroyRes("WXQY/assets/ui/HeroLotteryEffect.ui");
			}
		}
	}

	public override void onUpdate(float dtTime)
	{
		if(mCountTime > 0)
		{
			mCountTime		-= dtTime;
			// Only the tick that crosses 0 calls delayOpenUI, e.g. 3.5 s at 0.02 s per tick ends
			// after about 175 ticks; afterwards the value stays at or below 0.
			if(mCountTime <= 0)
			{
				delayOpenUI();
			}
		}
	}
	private float mCountTime;
	// 收到抽取侠客消息包
	public void callByHttpMessage( EEJson json )
	{
		// Needs the panel created by createUI; a reply that arrives earlier has no panel to go to.
		mUI.onMessageCall(json);
	}
	// 跳过抽取服务器的消息
	public void callByHttpMessageNoAnimate( EEJson json )
	{
		HeroLotteryMessageForReceive msg	= new HeroLotteryMessageForReceive();
		// 放进背包
		if(msg.Receive(json) )
		{
			for(int i = 0;i < msg.boxes.Length;++i)
			{
				msg.boxes[i].SetData();
				GameData.AddHero(msg.boxes[i].heros[0]);
			}
		}
	}

	/// <summary>
	/// Latest balances from a lottery reply, written by HeroLottery.onMessageCall.
	/// </summary>
	public static int rolePoint;
	public static int roleGold;
}

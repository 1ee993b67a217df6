/*
 * Plays audio on numbered channels through static calls that reach the single GameSound registered
 * in Start. Channel 0 carries background music and is gated by the music setting, and higher
 * channels are gated by the sound setting. AudioSources are added to this GameObject on a
 * channel's first use and reused afterwards. The first play also moves the scene's AudioListener
 * onto this object. The string overloads load clips from Resources first and fall back to
 * ResManager. GuankaShowItem shows a goods or hero card for two seconds, and HeroBook shows a
 * selection number and a money label.
 */
using UnityEngine;

public class GameSound : MonoBehaviour {
	public AudioListener sListener;
	/// <summary>
	/// Entries stay null until a channel is first played, then hold the AudioSource reused for
	/// every later clip on that channel.
	/// </summary>
	public AudioSource[] sSoundChannel = new AudioSource[10];
	/// <summary>
	/// Per-channel volume, read only when that channel's AudioSource is created.
	/// </summary>
	public float[] sSoundVolume = new float[10];
	/// <summary>
	/// Set in Start; every static call returns without playing or stopping anything until then.
	/// </summary>
	public static GameSound sInstance;
	void Start() {
		sInstance = this;
	}
	/*播放声音*/
	public static void sPlaySound(AudioClip clip, int channel) {
		// Sound off blocks channels above 0 and background music off blocks channel 0, so each
		// setting mutes only its own channels.
		GameSettingSystem setting = GameSettingSystem.getInstance();
		if((!setting.mConfigData.isOpenSound && channel>0) ||
			(!setting.mConfigData.isOpenBackGroundMusic && channel == 0)){
			return;
		}
		
		if (sInstance == null || clip == null)
			return;
		
		// A channel at or past the array length is skipped with no error.
		if (channel < sInstance.sSoundChannel.Length){
			// Runs once: any AudioListener found in the scene is destroyed and a new one is added
			// here, so sound is heard from this object.
			if(sInstance.sListener == null){
				sInstance.sListener = FindObjectOfType(typeof(AudioListener)) as AudioListener;
				if(sInstance.sListener != null){
					Destroy(sInstance.sListener);
				}
				sInstance.sListener = sInstance.gameObject.AddComponent<AudioListener>();
			}
			// A channel created by this overload loops only if it is channel 0.
			if (sInstance.sSoundChannel[channel] == null) {
				AudioSource player = sInstance.gameObject.AddComponent<AudioSource>();
				if (player) {
					player.minDistance = 480f;
					player.volume = sInstance.sSoundVolume[channel];
					if (channel == 0)
						player.loop = true;
				}
				sInstance.sSoundChannel[channel] = player;
			}
			// Replacing the clip and calling Play restarts the channel, cutting off whatever it
			// was playing.
			sInstance.sSoundChannel[channel].clip = clip;
			sInstance.sSoundChannel[channel].Play();
		}
	}
	/*字符串资源播放*/
	public static void sPlaySound(string clipStr, int channel) {
		GameSettingSystem setting = GameSettingSystem.getInstance();
		if((!setting.mConfigData.isOpenSound && channel>0) ||
			(!setting.mConfigData.isOpenBackGroundMusic && channel == 0)){
			return;
		}
		
		if (sInstance == null)
			return;
		
		if (channel < sInstance.sSoundChannel.Length){
			if(sInstance.sListener == null){
				sInstance.sListener = FindObjectOfType(typeof(AudioListener)) as AudioListener;
				if(sInstance.sListener != null){
					Destroy(sInstance.sListener);
				}
				sInstance.sListener = sInstance.gameObject.AddComponent<AudioListener>();
			}
			if (sInstance.sSoundChannel[channel] == null) {
				AudioSource player = sInstance.gameObject.AddComponent<AudioSource>();
				if (player) {
					player.minDistance = 480f;
					player.volume = sInstance.sSoundVolume[channel];
					if (channel == 0)
						player.loop = true;
				}
				sInstance.sSoundChannel[channel] = player;
			}
			// A Resources miss falls back to the packed file; for "ui/click" the path is
			// "WXQY/assets/music/ui/click.mic" and the name passed is "click". If both fail, the
			// channel keeps its old clip and does not play.
			UnityEngine.Object res = Resources.Load(clipStr);
			if(res){
				sInstance.sSoundChannel[channel].clip = res as AudioClip;
				sInstance.sSoundChannel[channel].Play();
			}else{
				string[] tmpStr = clipStr.Split('/');
				res = ResManager.createUnCompressRes("WXQY/assets/music/"+clipStr+".mic",tmpStr[tmpStr.Length-1]);
				if(res)
				{
					AudioClip audio = res as AudioClip;
					sInstance.sSoundChannel[channel].clip = audio;
					sInstance.sSoundChannel[channel].Play();
				}
			}
		}
	}
	
	/// <summary>
	/// Both methods do nothing until channel 0 has been created. rePlayBG starts channel 0's last
	/// assigned clip again from the beginning.
	/// </summary>
	public static void stopBG()
	{
		if (sInstance == null)
			return;
			
		if(sInstance.sSoundChannel[0] != null)
		sInstance.sSoundChannel[0].Stop();
	}
	
	public static void rePlayBG()
	{
		if (sInstance == null)
			return;
			
		if(sInstance.sSoundChannel[0] != null)
		sInstance.sSoundChannel[0].Play();
	}
	
	/// <summary>
	/// isLoop is applied only when the channel's AudioSource is first created, so a channel that
	/// already exists keeps its loop setting.
	/// </summary>
	public static void sPlaySound(AudioClip clip, int channel,bool isLoop) {
		GameSettingSystem setting = GameSettingSystem.getInstance();
		if((!setting.mConfigData.isOpenSound && channel>0) ||
			(!setting.mConfigData.isOpenBackGroundMusic && channel == 0)){
			return;
		}
		
		if (sInstance == null || clip == null)
			return;
		
		if (channel < sInstance.sSoundChannel.Length){
			if(sInstance.sListener == null){
				sInstance.sListener = FindObjectOfType(typeof(AudioListener)) as AudioListener;
				if(sInstance.sListener != null){
					Destroy(sInstance.sListener);
				}
				sInstance.sListener = sInstance.gameObject.AddComponent<AudioListener>();
			}
			if (sInstance.sSoundChannel[channel] == null) {
				AudioSource player = sInstance.gameObject.AddComponent<AudioSource>();
				if (player) {
					player.minDistance = 480f;
					player.volume = sInstance.sSoundVolume[channel];
					player.loop = isLoop;
				}
				sInstance.sSoundChannel[channel] = player;
			}
			sInstance.sSoundChannel[channel].clip = clip;
			sInstance.sSoundChannel[channel].Play();
		}
	}
	/*字符串资源播放*/
	public static void sPlaySound(string clipStr, int channel,bool isLoop) {
		GameSettingSystem setting = GameSettingSystem.getInstance();
		if((!setting.mConfigData.isOpenSound && channel>0) ||
			(!setting.mConfigData.isOpenBackGroundMusic && channel == 0)){
			return;
		}
		
		if (sInstance == null)
			return;
		
		if (channel < sInstance.sSoundChannel.Length){
			if(sInstance.sListener == null){
				sInstance.sListener = FindObjectOfType(typeof(AudioListener)) as AudioListener;
				if(sInstance.sListener != null){
					Destroy(sInstance.sListener);
				}
				sInstance.sListener = sInstance.gameObject.AddComponent<AudioListener>();
			}
			if (sInstance.sSoundChannel[channel] == null) {
				AudioSource player = sInstance.gameObject.AddComponent<AudioSource>();
				if (player) {
					player.minDistance = 480f;
					player.volume = sInstance.sSoundVolume[channel];
					player.loop = isLoop;
				}
				sInstance.sSoundChannel[channel] = player;
			}
			
			UnityEngine.Object res = Resources.Load(clipStr);
			if(res){
				sInstance.sSoundChannel[channel].clip = res as AudioClip;
				sInstance.sSoundChannel[channel].Play();
			}else{
				string[] tmpStr = clipStr.Split('/');
				res = ResManager.createUnCompressRes("WXQY/assets/music/"+clipStr+".mic",tmpStr[tmpStr.Length-1]);
				if(res){
					AudioClip audio = res as AudioClip;
					sInstance.sSoundChannel[channel].clip = audio;
					sInstance.sSoundChannel[channel].Play();
				}
			}
		}
	}
}

/// <summary>
/// Pop-up card that shows one goods or hero entry and deactivates itself two seconds after each
/// show call.
/// </summary>
public class GuankaShowItem:MonoBehaviour{
	public UITexture mIcon;
	public UILabel2 mName;
	public UILabel2 mInfo;
	public GameObject mHeroBg;
	public UISprite mHeroMask;
	public UISprite goodsBg;
	/// <summary>
	/// The goods layout hides the hero background and mask and colours goodsBg by the goods
	/// quality.
	/// </summary>
	public void show(Goods goods){
		gameObject.SetActive(true);
		mHeroBg.SetActive(false);
		mHeroMask.gameObject.SetActive(false);
		goodsBg.gameObject.SetActive(true);
		mIcon.aynascMainTexture = IconManager.getEquipIcon(goods.iconName);
		mName.text = goods.name;
		mInfo.text = goods.readme1;
		goodsBg.spriteName = Goods.GetQualImgName (goods.qual);
		Invoke("hide",2f);
	}
	
	/// <summary>
	/// The hero layout hides goodsBg and picks the icon through the hero's modeId.
	/// </summary>
	public void show(HeroObject hero){
		goodsBg.gameObject.SetActive(false);
		gameObject.SetActive(true);
		mHeroBg.SetActive(true);
		mHeroMask.gameObject.SetActive(true);
		mIcon.aynascMainTexture = IconManager.getHeadIcon(ClientResData.getClientRes(hero.modeId).iconName);
		mName.text = hero.name;
		mInfo.text = hero.readme;
		// Quality 1 to 7 each select a mask sprite; any other value keeps the mask sprite already
		// set.
		switch(hero.qual){
		case 1:
			mHeroMask.spriteName = "NewUI_v001_rw_bs";break;
		case 2:
			mHeroMask.spriteName = "NewUI_v001_rw_ns";break;
		case 3:
			mHeroMask.spriteName = "NewUI_v001_rw_ls";break;
		case 4:
			mHeroMask.spriteName = "NewUI_v001_rw_zs";break;
		case 5:
			mHeroMask.spriteName = "NewUI_v001_rw_cs";break;
		case 6:
			mHeroMask.spriteName = "NewUI_v001_rw_hs";break;
		case 7:
			mHeroMask.spriteName = "NewUI_v001_rw_Hs1";break;
		default:break;
			
		}
		Invoke("hide",2f);
	}
	private void hide(){
		gameObject.SetActive(false);
	}
}

/// <summary>
/// Holds a selection number from 1 to 3 with its matching sprite, and a money label.
/// </summary>
public class HeroBook : MonoBehaviour {

	public int mSelectNum = 0;
	
	public UISprite mUISelectNum;
	
	public UILabel mUIMoney;
	
	public void setSelectNum(int num)
	{
		// The number is always stored, but the sprite changes only for 1, 2 or 3; other values
		// leave the previous sprite showing.
		mSelectNum = num;
		switch(num)
		{
		case 1:
			mUISelectNum.spriteName = "NewUI_v001_GKSJ_1s";
			break;
		case 2:
			mUISelectNum.spriteName = "NewUI_v001_GKSJ_2s";
			break;
		case 3:
			mUISelectNum.spriteName = "NewUI_v001_GKSJ_3s";
			break;
		default:
			break;
		}
	}
	
	public void setMoney(int num)
	{
		// Does nothing when no money label is assigned.
		if(mUIMoney != null)
		mUIMoney.text = num.ToString();
	}
}

/*
 * Shows the settings held in GameSettingSystem as a panel of check-mark sprites and sends the
 * player's changes back to it. The toggle and quality handlers write each new value through the
 * singleton and update the matching sprite at once. setData redraws every check mark from the
 * singleton's mConfigData, either when called directly or on the next frame after frushUI is set.
 */
using UnityEngine;

public class GameSettingUI : MonoBehaviour {
	/// <summary>
	/// Check marks for the on/off settings by index: 0 background music, 1 sound, 2 pay note, 3
	/// screen keep light; a mark is enabled while its setting is on.
	/// </summary>
	public UISprite[] mCheckBoxSprite;
	/// <summary>
	/// Quality check marks: 0 Fastest, 1 Simple, 2 any other level; setQulaty leaves exactly one
	/// enabled.
	/// </summary>
	public UISprite[] mCheckQualityLevelSprite;
	
	/// <summary>
	/// Refresh request polled by Update; it is cleared before setData runs, so one request redraws
	/// the panel once.
	/// </summary>
	public bool frushUI=false;
	void Update(){
		if(frushUI){
			frushUI=false;
			setData(GameSettingSystem.getInstance().mConfigData);
		}
	}
	void onClose(){
		GameSettingSystem.getInstance().close(true);
	}
	/*GameSetting*/
	void setBackGroundMusic(){
		if(GameSettingSystem.getInstance().mConfigData.isOpenBackGroundMusic){
			mCheckBoxSprite[0].enabled = false;
			GameSettingSystem.getInstance().setBackGroundMusic(false);
		}else{
			mCheckBoxSprite[0].enabled = true;
			GameSettingSystem.getInstance().setBackGroundMusic(true);
		}
	}
	void setSoundMusic(){
		if(GameSettingSystem.getInstance().mConfigData.isOpenSound){
			mCheckBoxSprite[1].enabled = false;
			GameSettingSystem.getInstance().setSoundMusic(false);
		}else{
			mCheckBoxSprite[1].enabled = true;
			GameSettingSystem.getInstance().setSoundMusic(true);
		}
	}
	void setPayNote(){
		if(GameSettingSystem.getInstance().mConfigData.isNeedPayNote){
			mCheckBoxSprite[2].enabled = false;
			GameSettingSystem.getInstance().setPayNote(false);
		}else{
			mCheckBoxSprite[2].enabled = true;
			GameSettingSystem.getInstance().setPayNote(true);
		}
	}
	void setScreenKeepLight(){
		if(GameSettingSystem.getInstance().mConfigData.isScreenKeepLight){
			mCheckBoxSprite[3].enabled = false;
			GameSettingSystem.getInstance().setScreenKeepLight(false);
		}else{
			mCheckBoxSprite[3].enabled = true;
			GameSettingSystem.getInstance().setScreenKeepLight(true);
		}
	}
	/// <summary>
	/// Each on/off mark is set from GameSettingSystem's mConfigData, then the quality marks are
	/// redrawn from its qualityLevel.
	/// </summary>
	public void setData(GameSettingData data){
		if(GameSettingSystem.getInstance().mConfigData.isOpenBackGroundMusic){
			mCheckBoxSprite[0].enabled = true;
		}else{
			mCheckBoxSprite[0].enabled = false;
		}
		if(GameSettingSystem.getInstance().mConfigData.isOpenSound){
			mCheckBoxSprite[1].enabled = true;
		}else{
			mCheckBoxSprite[1].enabled = false;
		}
		if(GameSettingSystem.getInstance().mConfigData.isNeedPayNote){
			mCheckBoxSprite[2].enabled = true;
		}else{
			mCheckBoxSprite[2].enabled = false;
		}
		if(GameSettingSystem.getInstance().mConfigData.isScreenKeepLight){
			mCheckBoxSprite[3].enabled = true;
		}else{
			mCheckBoxSprite[3].enabled = false;
		}
		setQulaty(GameSettingSystem.getInstance().mConfigData.qualityLevel);
	}
	/// <summary>
	/// Each quality handler stores the level through GameSettingSystem before redrawing the three
	/// quality marks for that level.
	/// </summary>
	void setQualatyLow(){
		GameSettingSystem.getInstance().setGameQuality((int)QualityLevel.Fastest);
		setQulaty((int)QualityLevel.Fastest);
	}
	void setQualatyMid(){
		GameSettingSystem.getInstance().setGameQuality((int)QualityLevel.Simple);
		setQulaty((int)QualityLevel.Simple);
	}
	void setQualatyHigh(){
		GameSettingSystem.getInstance().setGameQuality((int)QualityLevel.Beautiful);
		setQulaty((int)QualityLevel.Beautiful);
	}
	/// <summary>
	/// Any level other than Fastest or Simple, including Beautiful or an unexpected value, checks
	/// the third sprite.
	/// </summary>
	void setQulaty(int level){
		if(level == (int)QualityLevel.Fastest){
			mCheckQualityLevelSprite[0].enabled = true;
			mCheckQualityLevelSprite[1].enabled = false;
			mCheckQualityLevelSprite[2].enabled = false;
		}else if(level == (int)QualityLevel.Simple){
			mCheckQualityLevelSprite[0].enabled = false;
			mCheckQualityLevelSprite[1].enabled = true;
			mCheckQualityLevelSprite[2].enabled = false;
		}else{
			mCheckQualityLevelSprite[0].enabled = false;
			mCheckQualityLevelSprite[1].enabled = false;
			mCheckQualityLevelSprite[2].enabled = true;
		}
	}
}

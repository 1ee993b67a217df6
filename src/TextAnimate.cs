/*
 * Drives a skill banner. setSide chooses which Animation clip startAnimate plays, and setBgColor
 * and setRoleImg load textures through IconManager. setText fills one of three texture groups from
 * a comma-separated name. hide deactivates the object 0.01 s after onAnimateEnd.
 */
using UnityEngine;

public class TextAnimate : MonoBehaviour {
	public UITexture mRoleImg;
	public GameObject[] mTextObject;
	public UITexture[] mText5;
	public UITexture[] mText4;
	public UITexture[] mText3;
	public UITexture mBgGround;
	
	public string skillName;

	string aniName="bigSkill";
	
	public void startAnimate()
	{
		gameObject.animation.Play(aniName);
	}
	public void setSide(bool isLeft)
	{
		if(isLeft)
			aniName="bigSkill";
		else
			aniName="bigSkill2";
	}
	public void setBgColor(int colorIndex)
	{
		// Only the values 1, 2 and 3 change the background. Any other value leaves the current
		// texture in place.
		switch(colorIndex)
		{
		case 1:
			mBgGround.aynascMainTexture = IconManager.getSkillName("sp_blue");
			break;
		case 2:
			mBgGround.aynascMainTexture = IconManager.getSkillName("sp_pink");
			break;
		case 3:
			mBgGround.aynascMainTexture = IconManager.getSkillName("sp_red");
			break;
		}
		
		
	}
	
	
	public void setText(string str)
	{
		Debug.Log(str);
		skillName = str;
		string[] parts = skillName.Split(',');
		int parts_len = parts.Length;
		UITexture[] texs=null;
		// The part count picks the group: for example, three parts show mTextObject[0] and fill
		// mText3. Any other count leaves every group and texture as it was.
		switch(parts_len)
		{
		case 3:
			texs = mText3;
			mTextObject[0].SetActive(true);
			mTextObject[1].SetActive(false);
			mTextObject[2].SetActive(false);
			break;
		case 4:
			mTextObject[0].SetActive(false);
			mTextObject[1].SetActive(true);
			mTextObject[2].SetActive(false);
			texs = mText4;
			break;
		case 5:
			mTextObject[0].SetActive(false);
			mTextObject[1].SetActive(false);
			mTextObject[2].SetActive(true);
			texs = mText5;
			break;
		}
		if(texs!=null)
		for(int i=0; i<texs.Length ; ++i)
		{
			string name = parts[i];
			texs[i].aynascMainTexture = IconManager.getSkillName(name);
		}
	}
	
	
	public void setRoleImg(string name)
	{
		mRoleImg.aynascMainTexture = IconManager.getRoleImg(name);
	}
	
	void onAnimateEnd()
	{
		Invoke("hide",0.01f);
	}
	void hide()
	{
		gameObject.SetActive(false);
	}
	void playSound( string path)
	{
		GameSound.sPlaySound(path,5);
	}
}

/*
 * Drives one floating combat number. setNumberValue picks a sign sprite and an animation for the
 * hit type and lays out one digit sprite per decimal digit, while setBuffNoDamage and
 * setAddDamageName show a label sprite instead. The chosen clip name is kept in mAnimateName and
 * used only when play() runs, so a setter must be called before play(). destroySelf removes mRoot
 * shortly afterwards.
 */
using UnityEngine;

public class DamageController : MonoBehaviour {
	/// <summary>
	/// Digit slots filled from left to right; the array needs at least as many entries as the
	/// longest value shown has digits.
	/// </summary>
	public GameObject[] mNumbers;
	public GameObject mFlag;
	public GameObject mRoot;
    public GameObject mValueObj;
	/// <summary>
	/// Clip played by play(); setters may overwrite it, while type 3 and unknown types in
	/// setNumberValue leave it as it was.
	/// </summary>
	private string mAnimateName = "DamageAnimation";
    public UISprite mDamageNameUI;

	// Use this for initialization
	void Start () {
	
	}

    public void setBuffNoDamage(int bufftype)
    {
        // Uses UnityEngine.Object's bool conversion: the body runs only when the label sprite is
        // assigned and not destroyed.
        if (mDamageNameUI == true)
        {
            // Hides the flag and the digits so only the label shows, centred at the local origin.
            mFlag.SetActive(false);
            mValueObj.SetActive(false);
            mDamageNameUI.gameObject.SetActive(true);
            mDamageNameUI.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);

            // Types other than 9, 10 and 11 keep whatever sprite the label already shows.
            switch (bufftype)
            {
                case 9:
                    mDamageNameUI.spriteName = "NewUI_v001_battalMainUI_Feng";
                    break;
                case 10:
                    mDamageNameUI.spriteName = "NewUI_v001_battalMainUI_Qing";
                    break;
                case 11:
                    mDamageNameUI.spriteName = "NewUI_v001_battalMainUI_Yun";
                    break;
            }
            mDamageNameUI.MakePixelPerfect();
            mAnimateName = "CritDamageAnimation";
        }
    }
    public void setAddDamageName(int type) 
    {
        if (mDamageNameUI == true)
        {
            mDamageNameUI.gameObject.SetActive(true);
            // Moves the whole controller, not just the label, to a fixed offset.
            transform.localPosition = new Vector3(125, 0, -1);
            switch (type)
            {
                case 3:
                    mDamageNameUI.spriteName = "NewUI_v001_battalMainUI_LiuXue";
                    break;
                case 4:
                    mDamageNameUI.spriteName = "NewUI_v001_battalMainUI_ZhongDu";
                    break;
                case 5:
                case 12:
                    mDamageNameUI.spriteName = "NewUI_v001_battalMainUI_GongJi";
                    break;
                case 6:
                case 13:
                    mDamageNameUI.spriteName = "NewUI_v001_battalMainUI_FangYu";
                    break;
                case 7:
                case 8:
                    mDamageNameUI.spriteName = "NewUI_v001_battalMainUI_NuQi";
                    break;
                // Any unlisted type keeps the current label sprite but still switches to the crit
                // animation.
                case 100:
                    mDamageNameUI.spriteName = "NewUI_v001_battalMainUI_Ke";
                    break;
            }
            mAnimateName = "CritDamageAnimation";
            mDamageNameUI.MakePixelPerfect();
        }
    }

	public void setNumberValue(int dmg, int type) {
		//设置标记
		if (mFlag) {
            mFlag.SetActive(true);
		}
        if (mValueObj)
        {
            mValueObj.SetActive(true);
        }

		//标记
		bool notShowNumber = false;
		bool usePrefix = false;
		string prefix = string.Empty;
		//根据类型设置标记和动画
		UISprite sprite = mFlag.GetComponent<UISprite>();
		switch (type) {
		// Healing switches to the g-prefixed sprite set: for dmg 35 the digit sprites become g3
		// and g5.
		case 0:	//body扣血
			sprite.spriteName = "-";
			mAnimateName = "DamageAnimation";
			break;
		case 1:	//body增血
			sprite.spriteName = "g+";
			sprite.transform.localScale = new Vector3(60,60,1);
			mAnimateName = "ReCureAnimation";
			prefix = "g";
			usePrefix = true;
			notShowNumber = true;
			break;
		case 2:	//暴击
			sprite.spriteName = "-";
			mAnimateName = "CritDamageAnimation";
			usePrefix = true;
			notShowNumber = true;
			break;
		case 3:	//body闪避
			// A dodge hides mRoot entirely, though the digits are still laid out under it.
			mRoot.SetActive(false);
			usePrefix = true;
			notShowNumber = true;
			break;
		default:
			break;
		}
		//显示数字
		dmg = Mathf.Abs(dmg);
		string svalue = dmg.ToString();
		//隐藏数字
		for (int i=0; i<mNumbers.Length; i++) {
			mNumbers[i].SetActive(false);
		}
		//显示数字
		for (int i=0; i<svalue.Length; i++) {
			int num = int.Parse(svalue.Substring(i, 1));
			UISprite num_sprite = mNumbers[i].GetComponent<UISprite>();
			num_sprite.gameObject.SetActive(true);
			num_sprite.spriteName = prefix + num.ToString();
		}
	}



    /// <summary>
    /// Same as the two-argument overload, except that each shown digit is also scaled to (x, y, 1).
    /// </summary>
    public void setNumberValue(int dmg, int type,float x,float y)
    {
        //设置标记
        if (mFlag)
        {
            mFlag.SetActive(true);
        }
        if (mValueObj)
        {
            mValueObj.SetActive(true);
        }

        //标记
        bool notShowNumber = false;
        bool usePrefix = false;
        string prefix = string.Empty;
        //根据类型设置标记和动画
        UISprite sprite = mFlag.GetComponent<UISprite>();
        switch (type)
        {
            case 0:	//body扣血
                sprite.spriteName = "-";
                mAnimateName = "DamageAnimation";
                break;
            case 1:	//body增血
                sprite.spriteName = "g+";
                sprite.transform.localScale = new Vector3(60, 60, 1);
                mAnimateName = "ReCureAnimation";
                prefix = "g";
                notShowNumber = true;
                break;
            case 2:	//暴击
                sprite.spriteName = "-";
                mAnimateName = "CritDamageAnimation";
                notShowNumber = true;
                usePrefix = true;

                break;
            case 3:	//body闪避
                mRoot.SetActive(false);
                notShowNumber = true;
                usePrefix = true;

                break;
            default:
                break;
        }
        //显示数字
        dmg = Mathf.Abs(dmg);
        string svalue = dmg.ToString();
        //隐藏数字
        for (int i = 0; i < mNumbers.Length; i++)
        {
            mNumbers[i].SetActive(false);
        }
        //显示数字
        for (int i = 0; i < svalue.Length; i++)
        {
            int num = int.Parse(svalue.Substring(i, 1));
            UISprite num_sprite = mNumbers[i].GetComponent<UISprite>();
            num_sprite.gameObject.SetActive(true);
            num_sprite.spriteName = prefix + num.ToString();
            num_sprite.transform.localScale = new Vector3(x,y,1);
        }
    }

	public void destroySelf(){
		Destroy(mRoot, 0.1f);
	}

	//播放动画
	public void play(){
		// Plays whichever clip the last setter chose, on this object's legacy Animation component.
		gameObject.animation.Play(mAnimateName);
	}


}

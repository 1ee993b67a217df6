/*
 * Controls one skill slot in the skill screen. InitData shows the level and icon of jueXue, and
 * Invisible and Visible hide or show the slot. Selection is tracked with isShow and seleteIcon.
 * SeleteJueXue calls mange.CloesAll(this) only when the slot is not already selected, while
 * SeleteItem marks the slot selected directly.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class JueXueItem : MonoBehaviour 
{ //武侠界面绝学项对象管理
    //---------------------------------------------------
    public JueXueMange mange;
    public UILabel lv;                  //绝学等级
    public UITexture icon;              //绝学图标
    public GameObject seleteIcon;       //绝学选中图标
    public bool isShow = false;         //绝学选中
    public JueXueObject jueXue;         //绝学对象
    public GameObject bg;               // 背景

    public GameObject lvBG;             // 等级背景
    //---------------------------------------------------

	void Start () {
	
	}
	
	void Update () {
	
	}
    //初始化武技项
    public void InitData()
    {
        // jueXue must be assigned before this call.
        lv.text = jueXue.level.ToString();

        icon.aynascMainTexture = IconManager.getSkillIcon(jueXue.icon);
    }

    public void Invisible()
    {
        lv.gameObject.SetActive(false);
        icon.gameObject.SetActive(false);
        seleteIcon.SetActive(false);
        bg.SetActive(false);

        lvBG.SetActive(false);
    }
    /// <summary>
    /// seleteIcon is not turned back on here. It reappears only through SeleteItem.
    /// </summary>
    public void Visible()
    {
        lv.gameObject.SetActive(true);
        icon.gameObject.SetActive(true);
        bg.SetActive(true);

        lvBG.SetActive(true);
    }


    //关闭选中
    public void CloesSelete()
    {
        isShow = false;
        seleteIcon.SetActive(isShow);
    }

    //选中绝学,包括发送压力
    public void SeleteJueXue()
    {
        if (!isShow)
        {
            mange.CloesAll(this);
        }
    }

    //选中武功,不发送压力
    public void SeleteItem()
    {
        isShow = true;
        seleteIcon.SetActive(isShow);
    }
}

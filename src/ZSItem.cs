/*
 * A slide-list tile for one hero. It shows the hero's head icon, level image, formation position
 * badge, type icons and quality background. A press and release with little sideways drag is
 * passed to the manager as a click. OnClick1 and Close keep one highlighted tile through the
 * ZhangSheng manager's seleteHero. OnEnable redraws the stored hero.
 */
using UnityEngine;

public class ZSItem : SlidePackItemBase,ITipsBase{
    public HeroObject hero;
    public UITexture heroIcon;
    public GameObject po;
    public UISprite poLable;
    public ZhangSheng mang;
    public UILabel lv;
    public GameObject gd;
    public GameObject isSelset;
    public ManagerBase manager;
    public HeroObject seleteObj;
    public UISprite heroType;
    public UISprite heroAttType;
    public GameObject type;
    public LevelImgManager levelImg;
    public UISprite background;


	// Use this for initialization
    void Start()
    {
    }
	
	// Update is called once per frame
	void Update () {
	}


    //拖拽点击
    private Vector2 offVec;

    public override void ShowSlidePackItem(object item)
    {
        base.ShowSlidePackItem(item);
        ShowHero(item as HeroObject);
    }
    void OnPress(bool press)
    {
        // Press-down falls into the else branch and resets the offset, so each gesture starts at
        // zero. A release after less than 10 units of horizontal drag counts as a click; vertical
        // drag is ignored.
        if (!press && Mathf.Abs(offVec.x) < 10)
        {
            manager.ClickItem(this);
        }
        else
        {
            offVec = Vector2.zero;
        }
    }
    void OnDrag(Vector2 delta)
    {
        this.offVec += delta;
    }


     public void ShowHero(HeroObject heroTemp)
    {
        //类型界面
        //level下面的是否开启..
        type.SetActive(heroTemp != null);
        if (background != null)
        {
            background.gameObject.SetActive(heroTemp != null);
        }
        // Level image, type group and background are shown only when a hero is given.
        levelImg.active = heroTemp != null;
        if (heroTemp != null)
        {
            //武将职业
            ZhangSheng zs = manager as ZhangSheng;
            if (zs.selectHero != null)
            {

            }
            heroIcon.gameObject.SetActive(true);
            po.SetActive(true);
            poLable.gameObject.SetActive(true);
            hero = heroTemp;
            // Displayed level is level plus specialLv.
            levelImg.show(heroTemp.level+heroTemp.specialLv);
            //显示是否出阵
            if (heroTemp.position != 0)
            {
                po.SetActive(true);
                // Positions 1–6 each pick a badge sprite; any other nonzero value keeps the
                // previous sprite.
                switch (heroTemp.position)
                {
                    case 1:
                            poLable.spriteName = "NewUI_v001_ShowHero_QianShang1";
                        break;
                    case 2:
                        poLable.spriteName = "NewUI_v001_ShowHero_QianXia1";
                        break;
                    case 3:
                        poLable.spriteName = "NewUI_v001_ShowHero_ZhongShang1";
                        break;
                    case 4:
                        poLable.spriteName = "NewUI_v001_ShowHero_ZhongXia1";
                        break;
                    case 5:
                        poLable.spriteName = "NewUI_v001_ShowHero_HouShang1";
                        break;
                    case 6:
                    poLable.spriteName = "NewUI_v001_ShowHero_HouXia1";
                        break;
                }
            }
            else
            {
                po.SetActive(false);
            }



            //武将侧面
            HeroObject baseHero = getHero(heroTemp.baseId);
            heroIcon.aynascMainTexture = IconManager.getHeadIcon(ClientResData.getClientRes(baseHero.modeId).iconName);
            // types[0] feeds the type sprite and types[1] the attack-type sprite; either UI slot
            // may be unassigned.
            string[] types=HeroObject.GetAttTypeAndType(heroTemp);
            if(heroType!=null)
            {
                heroType.gameObject.SetActive(true);
                heroType.spriteName = types[0];
            }
            if(heroAttType!=null)
            {
                heroAttType.gameObject.SetActive(true);
                heroAttType.spriteName = types[1];
            }
            if (background != null)
            {
               // Uses the hero field set just above, so it matches heroTemp.
               background.spriteName = ToolManager.GetHeroBackground(hero.qual);
            }

        }
        else
        {
            // The hero field is left unchanged here, so a later OnEnable redraws the last hero
            // shown.
            gd.SetActive(false);
            heroIcon.gameObject.SetActive(false);
            lv.text = string.Empty;
            po.SetActive(false);
            poLable.gameObject.SetActive(false);
        }


    }


    public void OnClick1()
    {
        // Clears the previous tile's highlight before taking over seleteHero, so only one tile
        // stays highlighted.
        if(((ZhangSheng)manager).seleteHero!=null)
        {
            ((ZhangSheng)manager).seleteHero.Close();
        }
        isSelset.SetActive(true);
        ((ZhangSheng)manager).seleteHero = this;
    }
    public void Close()
    {
        isSelset.SetActive(false);
    }
    public HeroObject getHero(int id)
    {
        // Indexes heroData2 directly, so the id must be present as a key.
        return GameData.heroData2[id];
    }

    //只有OnEnable的时候自动调用ShowHero
    void OnEnable()
    {
        ShowHero(hero);
    }


    //实现接口
    public void ShowTips(Vector3 vec, GameObject panel)
    {
        TipsBase.ShowTips(hero, vec, panel);
    }



}

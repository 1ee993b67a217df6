/*
 * One hero slot in the CG upgrade screen, showing a HeroObject. Slots in the backpack list can be
 * dragged sideways as a floating copy and dropped onto a non-backpack slot, and a tap works the
 * same way. Either action sets manager.SelectHero as the hero to level. Once a hero is chosen,
 * tapping other heroes toggles them, and the sum of every selected hero's addExp gives a preview
 * of the new level, exp and gold in the manager. offVec collects drag movement from press to
 * release, where under 10 px on both axes counts as a tap.
 */
using UnityEngine;

/// <summary>
/// 界面:CG,脚本：CGHeroItem，资源名: ,详细描述
/// </summary>
public class CGHeroItem : SlidePackItemBase,ITipsBase
{

    //ITESM数据
    public UISprite[] sprite;//品质背底01，强化等级02，背景响应本阵01，图标04齐袖，符文徽章05,，符文名字06，兵种07，信仰8
    public UITexture icon;
    public UILabel[] labText;//01 英雄名字，02战斗力
    public UISprite[] xin;
    /// <summary>
    /// 英雄升级界面：武将头像:ball，上阵状态:sprite[1]，01 01合击首图标，02，英雄列首图标（CG），03已上阵，04未上阵
    /// </summary>
    public GameObject[] gameObj;
    //ITEM数据
    public HeroObject heroObj;

    /// <summary>
    /// Re-enabled on every release.
    /// </summary>
    public UIDraggablePanel dragPanel;
    public CGManager manager;
    public LevelImgManager levelImg;
    /// <summary>
    /// Set by the first drag after a press and cleared on release, so the drag direction is decided
    /// only once per press.
    /// </summary>
    private bool isMove;
    private bool isSelect;
    /// <summary>
    /// True when the first drag delta is mostly vertical, which means the list scrolls. When false,
    /// the floating copy follows the finger instead.
    /// </summary>
    private bool isShowSelect;

    private Vector2 offVec;
    
    //是否是在背包列表里显示的
    public bool inBackpack = true;

    /// <summary>
    /// Cleared on press when this hero has an entry in GameData.SSGoods while a target hero is
    /// chosen. The release then skips the tap handling.
    /// </summary>
    public bool isNaked = true;

    /// <summary>
    /// Mirrors the flag onto heroObj, so the selection lives in the hero data across redraws.
    /// gameObj[0] is toggled only when its state actually differs.
    /// </summary>
    public bool IsSelect
    {
        get{ return isSelect; }
        set{
            isSelect = value;
            if (heroObj != null)
            {
                this.heroObj.isSelect = isSelect;
            }
            if (gameObj.Length >= 1 && gameObj[0].activeSelf != this.isSelect)
                gameObj[0].SetActive(this.isSelect);
        }
    }

    void Start()
    {

    }

    void Update()
    {
    }

    /// <summary>
    /// A value that is not a HeroObject becomes null and is shown as an empty slot.
    /// </summary>
    public override void ShowSlidePackItem(object item)
    {
        base.ShowSlidePackItem(item);
        heroObj = item as HeroObject;
        Show(heroObj);
    }

    /// <summary>
    /// 进入武将升级界面的时候，进入武将列表后武将数据获取
    /// </summary>
    /// <param name="hero">Hero.</param>
    public void Show(HeroObject hero)
    {
        heroObj = hero;
        if (sprite.Length > 1 && sprite[0] != null)
            sprite[0].gameObject.SetActive(hero != null);
        if (sprite.Length >= 3)
            sprite[2].gameObject.SetActive(heroObj != null);
        if (sprite.Length >= 4)
            sprite[3].gameObject.SetActive(heroObj != null);
        if (sprite.Length >= 5)
            sprite[4].gameObject.SetActive(heroObj != null);
        if (gameObj.Length >= 4)
            gameObj[3].SetActive(heroObj != null);

        if (levelImg)
			levelImg.active = hero != null;

        if (gameObj.Length >= 5 && gameObj[4] != null)
            gameObj[4].SetActive(heroObj != null);


        if (heroObj != null)
        {
            // Restores the highlight from the hero's own flag.
            this.IsSelect = hero.isSelect;
            Debug.Log(IsSelect);
			HeroObject.SetLvStar (xin, hero.qual, false); // 显示星星

            if (sprite.Length >= 8)
                sprite[7].spriteName = hero.canImpart == 1 ? "NewUI_v001_rw_cgd" : "NewUI_v001_rw_cgd1";
            // Heroes with canImpart == 1 get the yellow colour (233, 247, 75)/255. All others are
            // white.
            if (heroObj.canImpart == 1)
            {
                //可继承的武将显示为黄色
                labText[0].color = new Color(233/255f, 247/255f, 75/255f);
            }
            else
            {
                labText[0].color = Color.white;
            }
            labText[0].text = string.Format("!-@-!{0}",heroObj.name);
            if (levelImg)
                levelImg.show(heroObj.level + heroObj.specialLv);

            if (sprite.Length >= 1)
            {
                icon.gameObject.SetActive(true);
                icon.aynascMainTexture = IconManager.getHeadIcon(ClientResData.getClientRes(hero.modeId).iconName);
            }
            // A nonzero position shows the formation markers. Positions 1 to 6 pick a sprite, and
            // any other nonzero value keeps the previous sprite name.
            if (gameObj.Length >= 3)
                gameObj[2].SetActive(hero.position!=0);
            if (sprite.Length >= 2)
                sprite[1].gameObject.SetActive(hero.position != 0);
            if(sprite.Length >= 1)
            {
                //背景响应本阵 
                switch (hero.position)
                {
                    case 1:
                        sprite[1].spriteName = "NewUI_v001_ShowHero_QianShang1"; break;
                    case 2:
                        sprite[1].spriteName = "NewUI_v001_ShowHero_QianXia1"; break;
                    case 3:
                        sprite[1].spriteName = "NewUI_v001_ShowHero_ZhongShang1"; break;
                    case 4:
                        sprite[1].spriteName = "NewUI_v001_ShowHero_ZhongXia1"; break;
                    case 5:
                        sprite[1].spriteName = "NewUI_v001_ShowHero_HouShang1"; break;
                    case 6:
                        sprite[1].spriteName = "NewUI_v001_ShowHero_HouXia1"; break;
                    default:break;
                }
            }

            // Index 1 of the returned array goes to sprite 5 and index 0 to sprite 6.
            string[] atkType = HeroObject.GetAttTypeAndType(hero);
            sprite[5].spriteName = atkType[1];//攻击类型
            sprite[6].spriteName = atkType[0];//兵种
            if(sprite[0] != null)
            {
                sprite[0].spriteName = ToolManager.GetHeroBackground(hero.qual); // 英雄背底的设置
            }
         
        }
        else
        {
            IsSelect = false;
            if (xin.Length >= 6 && xin[5] != null)
            {
                xin[5].gameObject.SetActive(false);
            }
            for (int i = 0; i < labText.Length;i++ )
            {
                labText[i].text = string.Empty;
            }
            if (sprite.Length >= 1)
                icon.gameObject.SetActive(false);
            if (sprite.Length >= 8)
            {
                sprite[7].spriteName = "NewUI_v001_rw_cgd";
            }
            if (gameObj.Length >= 3)
                gameObj[2].SetActive(false);
        }
    }

    /// <summary>
    /// Loads the head icon for iconName. Nothing happens if any argument is null.
    /// </summary>
    public void SetImage(UITexture spriteTemp, string iconName, string iconNamePath)
    {
        if (spriteTemp == null || iconName == null || iconNamePath == null)
        {
            return;
        }
        spriteTemp.aynascMainTexture = IconManager.getHeadIcon(iconName);
    }

    private void OnDrag(Vector2 delta)
    {
        // Movement is added before the early returns, so the tap test on release sees every move.
        offVec += delta;

        if (!inBackpack)
        {
            return;
        }

        if (manager.SelectHero != null)
        {
            return;
        }
        // The first delta decides the mode. For example, (3, 8) is vertical, so the list keeps
        // scrolling. (8, 3) disables the list panel and starts the floating copy.
        if (!isMove)
        {
            isMove = true;
            isShowSelect = Mathf.Abs(delta.y) > Mathf.Abs(delta.x);
            manager.gameObj[0].GetComponent<UIDraggablePanel>().enabled = isShowSelect;
        }

        // The floating copy manager.gameObj[2] appears once, at this slot's position. Tips are
        // locked while it is shown.
        if (!isShowSelect && !manager.gameObj[2].activeSelf && heroObj != null)
        {
            manager.gameObj[2].gameObject.SetActive(true);
            manager.gameObj[2].GetComponent<CGHeroItem>().Show(heroObj);
            manager.gameObj[2].transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, manager.gameObj[2].transform.localPosition.z);
            TipsBase.LockTips();
        }

        if (!isShowSelect && heroObj != null)
        {
            manager.gameObj[2].transform.localPosition += (Vector3)delta;
        }

    }

    /// <summary>
    /// Only non-backpack slots accept drops, and only while no target hero is chosen.
    /// </summary>
    private void OnDrop(GameObject obje)
    {
        if (inBackpack)
        {
            return;
        }
        if (manager == null || manager.SelectHero != null)
        {
            return;
        }
        SetManagerPanelLeft(obje);
    }

    /// <summary>
    /// With no target chosen, heroes whose canImpart is not 1 are refused with message 120207.
    /// </summary>
    private void SetManagerPanelLeft(GameObject obje)
    {


        CGHeroItem item = obje.GetComponent<CGHeroItem>();
        if (item != null && item.heroObj != null)
        {
            if (manager.SelectHero == null && item.heroObj.canImpart != 1)
            {
                GameData.ShowMsgPanel(GameData.MsgData["120207"], string.Empty);
                return;
            }
            // Panels 0, 6 and 5 are toggled by level. For example, if the max level is 80, level
            // 65 shows panel 0, level 70 shows panel 6, and level 80 shows panel 5.
            if (manager.gameObj[0].activeSelf != (item.heroObj.level < 70 && item.heroObj.level < ToolManager.GetMaxLevel()))
            {
                manager.gameObj[0].SetActive(item.heroObj.level < 70 && item.heroObj.level < ToolManager.GetMaxLevel());
            }

            if (manager.gameObj[5].activeSelf != (item.heroObj.level >= ToolManager.GetMaxLevel()))
            {
                manager.gameObj[5].SetActive(item.heroObj.level >= ToolManager.GetMaxLevel());
            }

            if (manager.gameObj[6].activeSelf != (item.heroObj.level == 70 && item.heroObj.level < ToolManager.GetMaxLevel()))
            {
                manager.gameObj[6].SetActive(item.heroObj.level == 70 && item.heroObj.level < ToolManager.GetMaxLevel());
            }

            // Heroes above level 70 only get the panels toggled. The target and labels are not
            // set.
            if (item.heroObj.level <= 70)
            {
                GameData.HideIdtPanel();
                // During tutorial 1, step 4, a UIPanel is added to "CG000" before the step is
                // shown again.
                if (GameData.currIdtItem != null && GameData.currIdtItem.id == 1 && GameData.currIdtItem.stepId == 4)
                {
                    GameObject fistPanel = GameObject.Find("CG000");
                    fistPanel.AddComponent<UIPanel>();
                    GameData.ShowIdtPanel(1, 4);
                }
                if (manager.SelectHero == null)
                {
                    manager.SelectHero = item.heroObj;
                    manager.ReloadHero(false);
                }
                // Resets the preview to the hero's stored exp. For example, 300 exp out of a 1200
                // requirement puts the slider at 0.25.
                manager.slider.sliderValue = 0;
                manager.Gold = 0;
                manager.Exp = manager.SelectHero.exp;

                manager.labText[0].text = manager.SelectHero.level.ToString();
                manager.labText[1].text = (manager.SelectHero.level+1).ToString();
                manager.labText[5].text = GetHeroData(manager.SelectHero.baseId).maxlv.ToString();
                manager.labText[15].text = string.Format("EXP:{0}/{1}", manager.Exp, GameData.expData[200 + manager.SelectHero.qual][manager.SelectHero.level].exp);
                manager.slider.sliderValue = (float)manager.Exp / (float)GameData.expData[ 200+ manager.SelectHero.qual][manager.SelectHero.level].exp;
                manager.labText[16].text = "0";
                
                
            }
        }
    }



    /// <summary>
    /// Release re-enables scrolling, hides the floating copy and sets TipsBase.isRun.
    /// </summary>
    public void OnPress(bool press)
    {
        if (!press)
        {
            isMove = false;
            if (dragPanel != null)
            {
                dragPanel.enabled = true;
            }
            manager.gameObj[0].GetComponent<UIDraggablePanel>().enabled = true;
            if (manager.gameObj[2].activeInHierarchy)
            {
                manager.gameObj[2].SetActive(false);
            }
            TipsBase.isRun = true;
            if (manager.SelectHero != null && Mathf.Abs(offVec.y) < 10 && Mathf.Abs(offVec.x) < 10)
            {
                if (!isNaked)
                {
                    return;
                }

                // Only heroes with position 0 can be toggled, and nothing changes once the target
                // is at max level.
                if (heroObj != null && heroObj.position == 0)
                {
                    if (manager.SelectHero.level == ToolManager.GetMaxLevel())
                    {
                        return;
                    }
                    manager.ClickItem(this);
                    if (GameData.currIdtItem != null && this.IsSelect && GameData.currIdtItem.id == 1 && GameData.currIdtItem.stepId == 5)
                    {
                        GameData.HideIdtPanel();
                        GameData.ShowIdtPanel(1, 5);
                    }

                    manager.Gold = 0;
                    manager.Exp = manager.SelectHero.exp;
                    int addExp = 0;
                    for (int i = 0; i < GameData.heros.Length; i++)
                    {
                        if (GameData.heros[i].isSelect)
                        {
                            manager.Gold += (int)(GameData.expData[200 + GameData.heros[i].qual][GameData.heros[i].level].addExp * (15 - 0.3f * manager.SelectHero.qual));
                            addExp += GameData.expData[200 + GameData.heros[i].qual][GameData.heros[i].level].addExp;
                        }
                    }
                    manager.Exp += addExp;
                    // The Gold that reaches the label comes only from this formula on the summed
                    // addExp.
                    manager.Gold = Mathf.FloorToInt(addExp * (float)(2.10f * System.Math.Pow(2.72f, 0.72f * manager.SelectHero.qual)));

                    int count = 0;
                    // Subtracts one level requirement at a time while the exp covers it. For
                    // example, at level 10 with Exp 500 and requirements of 200, 250 and 300,
                    // count is 2 and 50 exp is left over.
                    while (GameData.expData[200 + manager.SelectHero.qual][manager.SelectHero.level + count].exp <= manager.Exp)
                    {
                        manager.Exp -= GameData.expData[200 + manager.SelectHero.qual][manager.SelectHero.level + count].exp;
                        count++;
                    }
                    // A predicted level above the max shows message 120202 and sets isMax.
                    if (ToolManager.GetMaxLevel() < manager.SelectHero.level + count)
                    {
                        GameData.ShowMsgPanel(GameData.MsgData["120202"], string.Empty);
                        manager.isMax = true;
                    }
                    else
                    {
                        manager.isMax = false;
                    }

                    manager.labText[15].text = string.Format("EXP:{0}/{1}", manager.Exp,
                        GameData.expData[200 + manager.SelectHero.qual][manager.SelectHero.level + count].exp);
                    manager.slider.sliderValue = (float)manager.Exp / (float)GameData.expData[200 + manager.SelectHero.qual][manager.SelectHero.level + count].exp;
                    manager.labText[0].text = (manager.SelectHero.level + count).ToString();
                    manager.labText[1].text = (manager.SelectHero.level + count + 1).ToString();
                    manager.labText[5].text = GetHeroData(manager.SelectHero.baseId).maxlv.ToString();

                    manager.labText[16].text = manager.Gold.ToString();
                }
            }
            // A tap while no target is chosen makes this slot's hero the target.
            if (manager.SelectHero == null && Mathf.Abs(offVec.y) < 10 && Mathf.Abs(offVec.x) < 10)
            {
                SetManagerPanelLeft(gameObject);
            }
            offVec = Vector2.zero;
        }
        else
        {
            // isNaked is reset on every press before the SSGoods check.
            this.isNaked = true;
            if (heroObj != null && manager != null && manager.SelectHero != null &&
                GameData.SSGoods.Find(x => x.heroId == heroObj.id) != null)
            {
                this.isNaked = false;
                GameData.ShowMsgPanel(GameData.MsgData["120208"], string.Empty);
                return;
            }
        }
    }

    /// <summary>
    /// 获取相同英雄不同品质的所有的hero.csv数据
    /// </summary>
    public HeroObject GetHeroData(int id)
    {
        // Returns null when the id is missing.
        HeroObject hero = null;
        if (GameData.heroData2.ContainsKey(id))
        {
            hero = GameData.heroData2[id];
        }
        return hero;
    }

    /// <summary>
    /// Redraws the current hero each time the slot is enabled.
    /// </summary>
    public void OnEnable()
    {
        Show(heroObj);
    }

    public void ShowTips(Vector3 vec,GameObject panel)
    {
        TipsBase.ShowTips(heroObj, vec, panel);   
    }
}

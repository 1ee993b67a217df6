/*
 * Lets the player pick one target hero and mark other heroes from GameData.heros, then sends the
 * marked ids to the server with command 300009. OnEnable rebuilds the hero grid through ReloadHero
 * and clears SelectHero. Assigning SelectHero shows its stats through ShowHero and toggles several
 * gameObj entries. Grid taps reach ClickItem, and the four quick buttons (SelectQuick to
 * SelectQuick3) mark or unmark whole groups by simulating presses. UpDataPanel reacts to code
 * 300010 with rs 1 by calling CallSendMessage, which reloads the list without the target and
 * resets the quick buttons.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CGManager : ManagerBase
{
    public UILabel[] labText;
    public UILabel2 labText2;
    public UISprite[] sprite;
    /// <summary>
    /// Used by index. [0] is the hero grid (UIGrid, UIPanel, SlidePack) and [7] the slot template
    /// cloned by ReloadHero. [3], [4] and [8] follow SelectHero, while [5] and [9] depend on the
    /// target's level against ToolManager.GetMaxLevel().
    /// </summary>
    public GameObject[] gameObj;
    public UISprite[] xin;
    /// <summary>
    /// One sprite per decimal digit of the power value computed in ShowHero; entries beyond the
    /// digit count are hidden.
    /// </summary>
    public UISprite[] zdl;
    public UITexture xingXiang;   //角色形象
    public HeroSkillItemInfo heroSkillItemInfo;
    public UIDraggablePanel DragPanel;
    public LevelImgManager levelImg;

    public int exp;
    public int gold;
    HeroObject selectHero;

    public UISlider slider;
    public UISlider slider1;

    public int Exp
    {
        get { return exp; }
        set { exp = value; }
    }

    public int Gold
    {
        get { return gold; }
        set { gold = value; }
    }

    /// <summary>
    /// A non-null value shows gameObj[3] and hides [4] and [8]; null does the reverse.
    /// ReloadHero(false), CreateHero(false) and SendMessage all read SelectHero.id, so they need a
    /// target set first.
    /// </summary>
    public HeroObject SelectHero
    {
        get { return selectHero; }
        set 
        {
            selectHero = value;
            if (selectHero != null)
            {
                ShowHero(selectHero);
                gameObj[3].SetActive(true);
                gameObj[4].SetActive(false);
                gameObj[8].SetActive(false);
            }
            else
            {
                gameObj[3].SetActive(false);
                gameObj[4].SetActive(true);
                gameObj[8].SetActive(true);
            }
        }
    }

    /// <summary>
    /// 参与融合的英雄ID集合
    /// </summary>
    public string ids
    {
        // Example: heroes with ids 7 and 9 selected build "7,9," and the trailing comma is cut,
        // giving "7,9". The result is empty when nothing is selected.
        get
        {
            string ids = string.Empty;
            for (int i = 0; i < GameData.heros.Length; i++)
            {
                if (GameData.heros[i].isSelect)
                {
                    ids += GameData.heros[i].id + ",";
            }
        }
            if (ids.Length > 0)
            {
                return ids.Substring(0, ids.Length - 1);
            }
            else
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// 是否选择的包含四星以上的英雄
    /// </summary>
    public bool isHaveAdvanced
    {
        // True as soon as one selected hero has qual 4 or more and canFight 1; SendMsg uses this
        // to ask for confirmation.
        get
        {
            for (int i = 0; i < GameData.heros.Length; i++)
            {
                if (GameData.heros[i].isSelect && GameData.heros[i].qual >= 4 && GameData.heros[i].canFight == 1)
                {
                    return true;
                }
            }
            return false;
        }
    }


    public UISprite[] quickSprite;
    /// <summary>
    /// One flag per quick button: [0] qual below 3, [1] qual 3, [2] qual 4 (all three with
    /// canImpart 1), and [3] canImpart 0. SetQuickSelect indexes quickSprite with this length, so
    /// quickSprite needs at least four entries.
    /// </summary>
    public bool[] quickSelect = new bool[4];
    string id;
    bool isIdt;
    /// <summary>
    /// One-shot guard: it is never set back to true, so the guide step is re-shown at most once per
    /// component instance.
    /// </summary>
    bool isShowIdt = true;
    /// <summary>
    /// Cache of the CGHeroItem children of the grid. It is rebuilt by ReloadHero and searched by
    /// the quick-select methods.
    /// </summary>
    List<CGHeroItem> hiList = new List<CGHeroItem>();
    /// <summary>
    /// While false, ClickItem skips ResetQuickSelect. The quick-select methods clear it during
    /// their batch of simulated presses and restore it on every exit.
    /// </summary>
    public bool isResetQuickSelect =  true;
    public bool isMax = false;

    // Use this for initialization
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {
     
    }

    void LateUpdate()
    {
        // When guide item 1 is at step 3, that step is hidden and shown again once.
        if (isShowIdt && GameData.currIdtItem != null && GameData.currIdtItem.id == 1 && GameData.currIdtItem.stepId == 3) {
            isShowIdt = false;
            GameData.HideIdtPanel();
            GameData.ShowIdtPanel(1,3);
        }
    }

    void OnEnable()
    {
        // ReloadHero(true) runs before SelectHero is cleared. Its init filter never reads
        // SelectHero, so a null target is fine here.
        ReloadHero(true);
        SelectHero = null;
        gameObj[0].SetActive(true);
        gameObj[5].SetActive(false);
        gameObj[6].SetActive(false);
        gameObj[8].SetActive(true);
        labText[17].text = GameData.role.gd.ToString();
        LoadDataBase.profilerPanel = this;
        // Reapplies the current flags to the sprites. Unlike ClearHero, OnEnable does not reset
        // quickSelect.
        SetQuickSelect();
        isMax = false;
    }

    void OnDisable()
    {

    }

    /// <summary>
    /// 清空当前选中英雄
    /// </summary>
    public void ClearHero()
    {
        // Does nothing when no target is chosen. Otherwise it rebuilds the init list and clears
        // the target, the quick flags and isMax.
        if (this.SelectHero != null)
        {
            gameObj[0].SetActive(true);
            gameObj[5].SetActive(false);
            gameObj[6].SetActive(false);
            ReloadHero(true);
            this.SelectHero = null;
            quickSelect = new bool[4];
            SetQuickSelect();
            isMax = false;
        }
    }

    public void Short()
    {
        gameObj[0].GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// 发送消息
    /// </summary>
    public void SendMsg()
    {
        if (isHaveAdvanced)
        {
            // SendMessage is passed as the confirm callback, which is why it has the (object,
            // EventArgs) signature.
            GameData.ShowMsgPanel(GameData.MsgData["120205"], SendMessage);
        }
        else
        {
            SendMessage(null, null);
        }
    }

    public void SendMessage(object sender,EventArgs e)
    {
        // No request is sent when no hero is marked.
        if (ids.Length == 0)
        {
            return;
        }
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 300009);
        json.setValue("heroId", SelectHero.id);
        json.setValue("ids", ids);
        LoadDataBase.loadDataBase.SendData(new CGDataInfo(json, SelectHero));
    }

    public override void UpDataPanel(DataBase data)
    {
        base.UpDataPanel(data);
        // Only code 300010 is handled, and only rs 1 leads on. The gd label below is refreshed for
        // every code.
        int c = data.C;
        switch (c)
        {
            case 300010:       //检测
                int rq = data.Json.getInt("rs");
                if (rq == 1)
                {
                    CallSendMessage();
                }
                break;

        }
        labText[17].text = GameData.role.gd.ToString();
    }

    public void CallSendMessage()
    {
        EffectsManager.createEffect("effect/effect/WX3D_tx/UI_cg", gameObject.transform,3.5f);
        // The effect lives 3.5 s and showMessage is invoked by name after 3 s, so the string must
        // keep matching the method name.
        Invoke("showMessage", 3f);
        GameData.HideIdtPanel();
        GameData.ShowIdtPanel(1,6);
        // This needs SelectHero to be set, because the non-init filter reads SelectHero.id. The
        // filter drops the target and any hero whose position is not 0.
        ReloadHero(false);
        labText[16].text = "0";
        if (this.SelectHero != null)
        {
            ShowHero(SelectHero);
            // At or above max level, the grid and gameObj[9] are hidden and gameObj[5] is shown.
            gameObj[0].SetActive((this.SelectHero.level < ToolManager.GetMaxLevel()));
            gameObj[5].SetActive((this.SelectHero.level >= ToolManager.GetMaxLevel()));
            gameObj[9].SetActive((this.SelectHero.level < ToolManager.GetMaxLevel()));
        }
        ResetQuickSelect();
    }

    public void showMessage()
    {
        GameData.CallMsgAnchor(1);
        GameData.ShowZDLMsg();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void CreateHero(bool isInit)
    {
        // With isInit, every hero is listed. Otherwise a hero is listed only if its position is 0,
        // it is not the target, and no SSGoods entry has its id as heroId. Only listed heroes get
        // isSelect cleared, and the list goes to the grid's SlidePack.
        List<object> heros = new List<object>();
        for (int i = 0; i < GameData.heros.Length; i++)
        {
            if (isInit || !isInit && GameData.heros[i].position == 0 && !GameData.heros[i].id.Equals(SelectHero.id) && GameData.SSGoods.Find(x => { return x.heroId == GameData.heros[i].id; }) == null)
            {
                GameData.heros[i].isSelect = false;
                heros.Add(GameData.heros[i]);
            }
        }
        Debug.Log(heros.Count);
        // Sorting a List<object> uses the default comparer, so it relies on HeroObject's own
        // comparison.
        heros.Sort();

        SlidePack pack = gameObj[0].GetComponent<SlidePack>();
        pack.InitSlidePackContent(heros);
    }

    public override void ClickItem(object obj)
    {
        base.ClickItem(obj);
        CGHeroItem item = obj as CGHeroItem;
        if (item != null)
        {
            // While isMax is set, only deselecting is allowed; a tap on an unselected item is
            // ignored.
            if (!item.IsSelect && isMax)
            {
                return;
            }
            item.IsSelect = !item.IsSelect;
            if (isResetQuickSelect)
            {
                ResetQuickSelect();
            }
        }

    }

    /// <summary>
    /// 显示英雄
    /// </summary>
    /// <param name="hero"></param>
    void ShowHero(HeroObject hero)
    {
        heroSkillItemInfo.show(hero);
        // rageSkill and normalSkill are strings parsed into int keys for GameData.skillData.
        // int.Parse throws on a non-numeric value.
        int qual = GameData.skillData[int.Parse(hero.rageSkill)].qual;
        float[] colors = HeroObject.GetSkillFontColor(qual);
        // The color channels come as 0–255 floats and are divided down to the 0–1 range that
        // Unity's Color expects.
        labText[2].color = new Color(colors[0] / 255, colors[1] / 255, colors[2] / 255, 1);
        labText[2].effectStyle = UILabel.Effect.Outline;
        labText[2].text = GameData.skillData[int.Parse(hero.rageSkill)].name;
        labText[3].text = GameData.skillData[int.Parse(hero.rageSkill)].level.ToString() + "级";
        labText[4].text = hero.att.ToString();
        int qual1 = GameData.skillData[int.Parse(hero.normalSkill)].qual;
        float[] colors1 = HeroObject.GetSkillFontColor(qual1);
        labText[6].color = new Color(colors1[0] / 255, colors1[1] / 255, colors1[2] / 255, 1);
        labText[6].effectStyle = UILabel.Effect.Outline;
        labText[6].text = GameData.skillData[int.Parse(hero.normalSkill)].name;
        labText[7].text = GameData.skillData[int.Parse(hero.normalSkill)].level.ToString() + "级";
        labText[8].text = hero.hp.ToString();
        labText[10].text = hero.name;
        // The suffix appears only when specialLv is above 0; for example, 2 gives "+(2级)".
        labText[11].text = string.Format("{0}", hero.specialLv > 0 ? "+(" + hero.specialLv + "级)" : string.Empty);

        if (levelImg)
            levelImg.show(hero.level + hero.specialLv);
        labText[12].text = hero.speed.ToString();
        labText[13].text = hero.def.ToString();
        HeroObject.SetLvStar(xin, hero.qual, true);
        xingXiang.aynascMainTexture = IconManager.getRoleImg(ClientResData.getClientRes(hero.modeId).banshenIcon);
        // Power is (att×1.5 + def×1.2 + hp×0.6)/10, truncated. Example: att 100, def 50, hp 200
        // gives 150+60+120 = 330, so 33, split into "3","3". Those digits become sprite names, and
        // any digits beyond zdl.Length are dropped.
        string[] strs = this.GetNumber((int)((hero.att * 1.5 + hero.def * 1.2 + hero.hp * 0.6) / 10.0));
        for (int i = 0; i < this.zdl.Length; i++)
        {
            if (i < strs.Length)
            {
                this.zdl[i].gameObject.SetActive(true);
                this.zdl[i].spriteName = strs[i];
            }
            else
            {
                this.zdl[i].gameObject.SetActive(false);
            }
        }

        // An attType outside 1–3 leaves the previous sprite unchanged; the same holds for type
        // below.
        switch (hero.attType)
        { 
            case 1://物理
                sprite[0].spriteName = "NewUI_v001_TX_W";
                break;
            case 2://魔法
                 sprite[0].spriteName = "NewUI_v001_TX_N";
                break;
            case 3://治疗
                sprite[0].spriteName = "NewUI_v001_TX_Q";
                break;
            default:
                break;
        }

        switch (hero.type)
        { 
            case 1://攻击
                sprite[3].spriteName = "NewUI_v001_TX_G";
                labText2.text = "攻击类";
                break ;
            case 2://防守
               sprite[3].spriteName = "NewUI_v001_TX_F";
               labText2.text = "防御类";
                break ;
            case 3://辅助
                sprite[3].spriteName = "NewUI_v001_TX_Fs";
                labText2.text = "辅助类";
                break;
            default:
                break;
        }
        // gameObj[9] is shown only when the level is below both 70 and the max level.
        gameObj[9].SetActive(hero.level < 70 && hero.level < ToolManager.GetMaxLevel() );
        // A levelExp of 0 skips the sliders, which keep their old value, avoiding a zero division.
        // Example: exp 30 with levelExp 120 gives 0.25.
        if (hero.levelExp > 0)
        {
            slider.sliderValue = slider1.sliderValue = (float)hero.exp / (float)hero.levelExp;
        }
        labText[14].text = string.Format("{0}/{1}", hero.exp, hero.levelExp); 
    }

    public string[] GetNumber(int number)
    {
        // Splits the decimal text into one-character strings, so 405 gives {"4","0","5"}. A
        // negative number yields "-" as the first element.
        int length = number.ToString().Length;
        string[] strs = new string[length];
        string strNum = number.ToString();
        for (int i = 0; i < length; i++)
        {
            strs[i] = strNum.Substring(i, 1);
        }
        return strs;
    }

    public void ReloadHero(bool isInit)
    {
        // Cutting is off while slots are rebuilt; SortBackpack turns it back on at the end.
        gameObj[0].GetComponent<UIGrid>().isCutObjects = false;
        List<HeroObject> heros = new List<HeroObject>();
        for (int i = 0; i < GameData.heros.Length; i++)
        {
            // Grouped as (isInit and canImpart 1) or (not isInit, position 0, and not the target).
            // Every hero's isSelect is cleared, listed or not.
            if (isInit && GameData.heros[i].canImpart == 1 || (!isInit && GameData.heros[i].position == 0 && !GameData.heros[i].id.Equals(SelectHero.id)))
            {
                heros.Add(GameData.heros[i]);
            }
            GameData.heros[i].isSelect = false;
        }
        heros.Sort();
        int childCount = gameObj[0].transform.GetChildCount();
        hiList.Clear();
        for (int i = 0; i < childCount; i++)
        {
            hiList.Add(gameObj[0].transform.GetChild(i).gameObject.GetComponent<CGHeroItem>());
        }
        // Slot count is at least 8, otherwise the hero count rounded up to a multiple of 4. For
        // example, 5 gives 8, 9 gives 12 and 12 gives 12.
        int make = heros.Count < 8 ? 8 : heros.Count % 4 == 0 ? heros.Count : (heros.Count / 4 + 1) * 4;
        for (int i = 0; i < make; i++)
        {
            GameObject go = null;
            // Existing children are reused first; the template gameObj[7] is cloned only for extra
            // slots.
            if (i < hiList.Count)
            {
                go = hiList[i].gameObject;
            }
            else
            {
                go = Instantiate(gameObj[7]) as GameObject;
                go.transform.parent = gameObj[0].transform;
                go.transform.localScale = Vector3.one;
            }

            // Names are zero-padded to three digits (CG007, CG042, CG123), so up to 999 they sort
            // alphabetically in slot order.
            go.name = "CG" + (i.ToString().Length < 3 ? (i.ToString().Length < 2 ? "00" + i.ToString() : "0" + i.ToString()) : i.ToString());
            CGHeroItem hi = go.GetComponent<CGHeroItem>();
            if (i < heros.Count)
            {
                hi.heroObj = heros[i];
            }
            else
            {
                hi.heroObj = null;
            }
            // Only the first 12 slots are active. An already active slot gets OnEnable called
            // directly, because SetActive(true) would not fire it again to show the new heroObj.
            // Later slots are deactivated.
            if (i < 12)
            {
                if (!NGUITools.GetActive(go))
                {
                    go.SetActive(true);
                }
                else
                {
                    go.GetComponent<CGHeroItem>().OnEnable();
                }
            }
            if (i >= 12 && NGUITools.GetActive(go))
            {
                go.SetActive(false);
            }
        }
        // Surplus slots left from a longer earlier list are detached and destroyed. Destroy only
        // takes effect later in the frame, so detaching keeps them out of the rebuilt hiList.
        if (hiList.Count > make && make >= 4)
        {
            for (int i = make; i < hiList.Count; i++ )
            {
                hiList[i].transform.parent = null;
                Destroy(hiList[i].gameObject);
            }
        }
       
   
   
        // Rebuilt from the live children after the surplus slots were detached, so it matches the
        // slots actually in the grid.
        hiList.Clear();
        for (int i = 0; i < gameObj[0].transform.childCount; i++)
        {
            hiList.Add(gameObj[0].transform.GetChild(i).gameObject.GetComponent<CGHeroItem>());
        }
        SortBackpack();

    }

    public void SortBackpack()
    {
        // Resets the grid to a fixed local y and clip center before repositioning, so each rebuild
        // starts from the same scroll position.
        Vector3 posistion = gameObj[0].transform.localPosition;
        posistion.y = 160;
        gameObj[0].transform.localPosition = posistion;

        Vector4 clip = gameObj[0].GetComponent<UIPanel>().clipRange;
        clip.y = -87;

        gameObj[0].GetComponent<UIPanel>().clipRange = clip;
        gameObj[0].GetComponent<UIGrid>().RepositionByAll();
        gameObj[0].GetComponent<UIGrid>().isCutObjects = true;
    }

    /// <summary>
    /// 设置获得经验或金币下的 选择背景显示 标识 
    /// </summary>
    public void SetQuickSelect()
    {
        for (int i = 0; i < this.quickSelect.Length; i++) 
        {
            quickSprite[i].gameObject.SetActive(quickSelect[i]);
        }
    }

    public void ResetQuickSelect()
    {
        // Each check can only clear a flag, never set one. A button's highlight turns off once
        // none of its group is selected. These filters match the SelectQuick groups but ignore the
        // SSGoods exclusion.
        if (hiList.FindAll(x => { return x.heroObj != null  && x.heroObj.qual < 3 && x.heroObj.canImpart == 1 && x.heroObj.isSelect; }).Count == 0)
        {
            quickSelect[0] = false;
            quickSprite[0].gameObject.SetActive(quickSelect[0]);
        }
        if (hiList.FindAll(x => { return x.heroObj != null && x.heroObj.qual == 3 && x.heroObj.canImpart == 1 && x.heroObj.isSelect; }).Count == 0)
        {
            quickSelect[1] = false;
            quickSprite[1].gameObject.SetActive(quickSelect[1]);
        }
        if (hiList.FindAll(x => { return x.heroObj != null && x.heroObj.qual == 4 && x.heroObj.canImpart == 1 && x.heroObj.isSelect; }).Count == 0)
        {
            quickSelect[2] = false;
            quickSprite[2].gameObject.SetActive(quickSelect[2]);
        }
        if (hiList.FindAll(x => { return x.heroObj != null && x.heroObj.canImpart == 0 && x.heroObj.isSelect; }).Count == 0)
        {
            quickSelect[3] = false;
            quickSprite[3].gameObject.SetActive(quickSelect[3]);
        }
    }

    /// <summary>
    /// 获得经验和金币快捷键
    /// </summary>
    public void SelectQuick()
    {
        // With isMax set, turning a group on is refused with message 120202, while turning it off
        // stays allowed.
        if (!quickSelect[0] && isMax)
        {
            GameData.ShowMsgPanel(GameData.MsgData["120202"], string.Empty);
            return;
        }

        quickSelect[0] = !quickSelect[0];
        quickSprite[0].gameObject.SetActive(quickSelect[0]);
        // Walks the group from the end. When switching on, it simulates a tap (press then release)
        // on each unselected hero that no SSGoods entry references. It stops as soon as isMax
        // becomes true, checked after every item, and that early return skips ResetQuickSelect.
        List<CGHeroItem> hi = hiList.FindAll(x => { return x.heroObj != null &&  x.heroObj.qual < 3 && x.heroObj.canImpart == 1; });
        isResetQuickSelect = false;
        for (int i = hi.Count - 1; i >= 0; i--)
        {
            if (quickSelect[0])
            {
                if (!hi[i].heroObj.isSelect)
                {
                    if (GameData.SSGoods.FindAll(x => { return x.heroId == hi[i].heroObj.id; }).Count == 0)
                    {
                        hi[i].OnPress(true);
                        hi[i].OnPress(false);
                    }
                }
                if (isMax)
                {
                    isResetQuickSelect = true;
                    return;
                }
            }
            else
            {
                // When switching off, each selected hero is tapped to unselect it, and isMax is
                // cleared.
                if (hi[i].heroObj.isSelect)
                {
                    hi[i].OnPress(true);
                    hi[i].OnPress(false);
                    isMax = false;
                }
            }
        }
        isResetQuickSelect = true;
        ResetQuickSelect();
    }
    /// <summary>
    /// 获得经验和金币快捷键
    /// </summary>
    public void SelectQuick1()
    {
        if (!quickSelect[1] && isMax)
        {
            GameData.ShowMsgPanel(GameData.MsgData["120202"], string.Empty);
            return;
        }

        quickSelect[1] = !quickSelect[1];
        quickSprite[1].gameObject.SetActive(quickSelect[1]);
        // Same flow as SelectQuick, for heroes with qual 3 and canImpart 1.
        List<CGHeroItem> hi = hiList.FindAll(x => { return x.heroObj != null && x.heroObj.qual == 3 && x.heroObj.canImpart == 1; });
        isResetQuickSelect = false;
        for (int i = hi.Count - 1; i >= 0; i--)
        {
            if (quickSelect[1])
            {
                if (!hi[i].heroObj.isSelect)
                {
                    if (GameData.SSGoods.FindAll(x => { return x.heroId == hi[i].heroObj.id; }).Count == 0)
                    {
                        hi[i].OnPress(true);
                        hi[i].OnPress(false);
                    }
                }
                if (isMax)
                {
                    isResetQuickSelect = true;
                    return;
                }
            }
            else
            {
                if (hi[i].heroObj.isSelect)
                {
                    hi[i].OnPress(true);
                    hi[i].OnPress(false);
                    isMax = false;
                }
            }
        }
        isResetQuickSelect = true;
        ResetQuickSelect();
    }

    /// <summary>
    /// 获得经验和金币快捷键
    /// </summary>
    public void SelectQuick2()
    {
        if (!quickSelect[2] && isMax)
        {
            GameData.ShowMsgPanel(GameData.MsgData["120202"], string.Empty);
            return;
        }

        quickSelect[2] = !quickSelect[2];
        quickSprite[2].gameObject.SetActive(quickSelect[2]);
        // Same flow as SelectQuick, for heroes with qual 4 and canImpart 1.
        List<CGHeroItem> hi = hiList.FindAll(x => { return x.heroObj != null && x.heroObj.qual == 4 && x.heroObj.canImpart == 1; });
        isResetQuickSelect = false;
        for (int i = hi.Count - 1; i >= 0; i--)
        {
            if (quickSelect[2])
            {
                if (!hi[i].heroObj.isSelect)
                {
                    if (GameData.SSGoods.FindAll(x => { return x.heroId == hi[i].heroObj.id; }).Count == 0)
                    {
                        hi[i].OnPress(true);
                        hi[i].OnPress(false);
                    }
                }
                if (isMax)
                {
                    isResetQuickSelect = true;
                    return;
                }
            }
            else
            {
                if (hi[i].heroObj.isSelect)
                {
                    hi[i].OnPress(true);
                    hi[i].OnPress(false);
                    isMax = false;
                }
            }
        }
        isResetQuickSelect = true;
        ResetQuickSelect();
    }

    DateTime time;
    /// <summary>
    /// 获得经验和金币快捷键
    /// </summary>
    public void SelectQuick3()
    {
        time = DateTime.Now;
        if (!quickSelect[3] && isMax)
        {
            GameData.ShowMsgPanel(GameData.MsgData["120202"], string.Empty);
            return;
        }

        quickSelect[3] = !quickSelect[3];
        quickSprite[3].gameObject.SetActive(quickSelect[3]);
        // Group of heroes with canImpart 0. Unlike the other buttons, it has no SSGoods exclusion,
        // and isMax is checked only right after a tap.
        List<CGHeroItem> hi = hiList.FindAll(x => { return x.heroObj != null && x.heroObj.canImpart == 0; });
        isResetQuickSelect = false;
        for (int i = hi.Count - 1; i >= 0; i--)
        {
            if (quickSelect[3])
            {
                if (!hi[i].heroObj.isSelect)
                {
                    hi[i].OnPress(true);
                    hi[i].OnPress(false);
                    if (isMax)
                    {
                        isResetQuickSelect = true;
                        return;
                    }
                }
            }
            else
            {
                if (hi[i].heroObj.isSelect)
                {
                    hi[i].OnPress(true);
                    hi[i].OnPress(false);
                    isMax = false;
                }
            }
        }
        isResetQuickSelect = true;
        ResetQuickSelect();
    }
}

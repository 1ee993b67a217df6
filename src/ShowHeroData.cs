/*
 * Shows the player's hero roster: fixed formation slots, a scrollable bench grid and a detail view
 * of one hero. Enabling the panel or calling UpDataPanel schedules ReloadHero1 after 0.05 s, and
 * that starts the ReloadHero coroutine. ReloadHero rebuilds the slots and the bench from GameData,
 * reuses or creates grid children, and then calls SetHeroData for the selected hero or a fallback
 * hero. SendPosition sends a formation change to the server. CallBackPosition copies the heroes in
 * the reply into GameData.heros and reloads the panel.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

public class ShowHeroData : ManagerBase
{
    public GameObject HerosPanle;
    public GameObject HeroTemp;
    public GameObject FullObject;
    public GameObject HeroItem;

    public UIDraggablePanel DragPanel;

    public System.Collections.ArrayList mothd = new System.Collections.ArrayList();

    private List<HeroIconItem> allHero = new List<HeroIconItem>();
    /// <summary>
    /// Formation slots. Index i shows the hero whose position is i + 1 and is locked or unlocked by
    /// GameData.role.owz[i].
    /// </summary>
    public HeroIconItem[] heroItem;
    /// <summary>
    /// Index 0 and index 1 are the two panes toggled by ShowParticular. Index 2 is the template
    /// cloned for new bench grid entries.
    /// </summary>
    public GameObject[] Right;
    public UILabel lv;
    public UISprite[] xing;
    public UISprite[] zdl;
    public UILabel[] pros;
    public UILabel[] heroLab;
    public UILabel[] heroParticular;
    private bool isParticular=false;
    public UISprite[] heroIcon;
    public UISlider slider;
    public UILabel szsx;
    public HeroSkillItemInfo heroSkillItemInfo;
    public UITexture xingXiang;
    private int szrs;
    public UILabel ExpLab;
    public UILabel2 heroAttType;
    public LevelImgManager levelImg;
    void Start()
    {
        UpDataPanel();
        GameData.HideIdtPanel();
    }

    public override void ClickItem(System.Object obj)
    {
        base.ClickItem(obj);
    }

    public override void UpDataPanel()
    {
        // The delay is scheduled by method name. OnEnable calls CancelInvoke before this, so
        // repeated enables do not queue several reloads.
        base.Invoke("ReloadHero1",0.05f);
        List<ExpData> _expList=GameData.expListData.FindAll(x=>x.posNum>0);
        for (int i = 0; i < _expList.Count; i++)
        {
            // posNum is 1-based, so ExpData with posNum 2 labels heroItem[1] with its unlock
            // level. A posNum larger than heroItem.Length throws.
            heroItem[_expList[i].posNum-1].labLock.text=string.Format("{0}级解锁",_expList[i].level);
        }
    }

    public void ReloadHero1()
    {
        StartCoroutine(ReloadHero());
    }
    HeroIconItem _currHeroItem;
    /// <summary>
    /// Setter only: it hides the highlight of the previously selected item and shows the new one.
    /// ReloadHero reads the backing field to decide which hero to detail.
    /// </summary>
    public HeroIconItem currHeroItem
    {   
        set
        {
            if (_currHeroItem != null &&_currHeroItem.seleteGame != null)
            {
                _currHeroItem.seleteGame.SetActive(false);
            }
            _currHeroItem = value;
            if (_currHeroItem != null && _currHeroItem.seleteGame != null)
            {
                _currHeroItem.seleteGame.SetActive(true);
            }
        }
    }
    bool isClear = false;
    public bool IsClear
    {
        get
        {
            return isClear;
        }
        set
        {
            isClear = value;
            if (isClear)
            {
                isClear = false;
            }
        }
    }
    bool isIdt=false;
    
    void Update()
    {
      
    }
    void LateUpdate()
    {
       
    }
    /// <summary>
    /// Calls cloes on every grid child, then on allHero and on every formation slot. It expects
    /// each grid child to carry a HeroIconItem.
    /// </summary>
    public void CloesAll()
    {
       GameObject var = HerosPanle;
        int tfCount = var.transform.GetChildCount();
        for (int i = 0; i < tfCount; ++i)
        {
           
           GameObject growFriendPanelBG = var.transform.GetChild(i).gameObject;
            growFriendPanelBG.GetComponent<HeroIconItem>().cloes();
        }
        foreach (HeroIconItem hii in allHero)
        {
            hii.cloes();
        }
        foreach (HeroIconItem hii in heroItem)
        {
            hii.cloes();
        }
    }
    DateTime time;

    public void Short()
    {
    }
    public void SetHeroData(HeroObject hero)
    {
        //HeroAttType（1攻2防3辅助）
        heroSkillItemInfo.show(hero);

        Debug.Log(string.Format("当前可上阵的人数：{0}",GameData.role.sz));
        // Shows fielded heroes (position > 0) against role.sz, which ReloadHero recomputes as the
        // number of unlocked slots.
        szsx.text = GameData.heros.ToList().FindAll(x => x.position > 0).Count.ToString()
            + "/" + GameData.role.sz;

        HeroObject.SetLvStar(xing, hero.qual, true);

        // The label order differs from the stat order: pros[3] shows attack, [0] defence, [1] hp
        // and [2] speed.
        pros[3].text =hero.att.ToString();
        pros[0].text =hero.def.ToString();
        pros[1].text =hero.hp.ToString();
        pros[2].text =hero.speed.ToString();

        string[] fet1 = hero.feture1 != string.Empty && hero.feture1 != null ? hero.feture1.Split(',') : null;
        string[] fet2 = hero.feture2 != string.Empty && hero.feture2 != null ? hero.feture2.Split(',') : null;
        string[] fet3 = hero.feture3 != string.Empty && hero.feture3 != null ? hero.feture3.Split(',') : null;
        string[] fet4 = hero.feture4 != string.Empty && hero.feture4 != null ? hero.feture4.Split(',') : null;
        string[] fet5 = hero.feture5 != string.Empty && hero.feture5 != null ? hero.feture5.Split(',') : null;
        int allRongHe = 0;

        string[] colors = new string[3] { "[23eb2c]", "[5f8bb0]", "[ffffff]" };

        heroLab[7].text = hero.name;
        // Combat power is (att*1.5 + def*1.2 + hp*0.6) / 10, truncated. For example, att 100, def
        // 50 and hp 200 give (150 + 60 + 120) / 10 = 33, so the digits "3" and "3" are returned.
        string[] num =GetNumber((int)((hero.att*1.5 +hero.def*1.2+hero.hp*0.6)/10));
        // Digit sprites are shown left to right and unused ones are hidden. Digits beyond
        // zdl.Length are dropped.
        for (int i = 0; i < zdl.Length; i++)
        {
            if (i < num.Length)
            {
                zdl[i].gameObject.SetActive(true);
                zdl[i].spriteName = num[i];
            }
            else
            {
                zdl[i].gameObject.SetActive(false);
            }
        }
        levelImg.show(hero.level);
        heroLab[8].text = string.Format("{0}", (hero.specialLv > 0 ? "(+" + hero.specialLv.ToString() + "级)" : string.Empty));
        heroLab[1].text = string.Format("{0}/{1}",GameData.heros.Length,GameData.role.wjsx);

        // The base hero record, found by baseId, supplies modeId for the half-body image lookup.
        HeroObject myhero = GameData.GetHeroData(hero.baseId);
        heroParticular[5].text = hero.name;
       
        xingXiang.aynascMainTexture = IconManager.getRoleImg(ClientResData.getClientRes(myhero.modeId).banshenIcon);
        // attType values 1 to 3 pick a sprite. Any other value leaves the sprite from the
        // previously shown hero.
        switch (hero.attType)
        {
            case 1:
                heroIcon[2].spriteName = "NewUI_v001_TX_W";
                break;
            case 2:
                heroIcon[2].spriteName = "NewUI_v001_TX_N";
                break;
            case 3:
                heroIcon[2].spriteName = "NewUI_v001_TX_Q";
                break;
            default:
                break;
        }
        // type values 1 to 3 set both the sprite and the class label. Other values leave both
        // unchanged.
        switch (hero.type)
        {
            case 1:
                heroIcon[1].spriteName = "NewUI_v001_TX_G";
                heroAttType.text = "攻击类";
                break;
            case 2:
                heroIcon[1].spriteName = "NewUI_v001_TX_F";
                heroAttType.text = "防御类";
                break;
            case 3:
                heroIcon[1].spriteName = "NewUI_v001_TX_Fs";
                heroAttType.text = "辅助类";
                break;
            default:
                break;
        }          
        // The guard avoids dividing by zero. With levelExp 120 and exp 30, the slider reads 0.25
        // and the label reads "30/120". When levelExp is 0, the slider and label keep their old
        // values.
        if (hero.levelExp > 0)
        {
            slider.sliderValue = (float)hero.exp / (float)hero.levelExp;
            ExpLab.text = string.Format("{0}/{1}",hero.exp,hero.levelExp);
        }
    }

    public void ResetAll() 
    {
    }

    /// <summary>
    /// isParticular holds the state for the next call. The first call shows Right[0] and hides
    /// Right[1], then sets the flag so the next call does the reverse.
    /// </summary>
    public void ShowParticular()
    {
        Right[0].SetActive(!isParticular);
        Right[1].SetActive(isParticular);
        isParticular = isParticular ? false : true;
    }

    public void SendPosition(HeroObject hero)
    {
        // Message 300017 carries the hero id and its position. hero.position must already hold the
        // wanted slot before this call.
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 300017);
        json.setValue("heroId", hero.id);
        json.setValue("position", hero.position);
        Debug.Log("上阵位置："+hero.position);
        LoadDataBase.loadDataBase.SendData(new ShowHeroDataInfo(json, hero));
        
    }

    bool isSend = false;

    public void CallBackPosition(EEJson json)
    {

        int result = json.getInt("rs");
        // Only rs == 1 is handled. Any other result leaves local data and the panel unchanged.
        if (result == 1)
        {
            isSend = false;
            HeroObject[] heros = HeroObject.GetArray(json, "heros");
            Debug.Log("返回的上阵人数改变：" + heros.Length);
            // Each returned hero is matched to local heroes by id and copied in. Local heroes
            // missing from the reply keep their old data.
            for (int i = 0; i < heros.Length; i++)
            {
                for (int j = 0; j < GameData.heros.Length; j++)
                {
                    if (heros[i].id.Equals(GameData.heros[j].id))
                    {
                         Debug.Log("copy");
                         GameData.heros[j].Copy(heros[i]);
                    }

                }
            }
            ReloadHero1();
            GameData.ShowZDLMsg();
        }
    }

     void OnEnable()
    {
        // Registers this panel as LoadDataBase.profilerPanel each time it becomes active.
        LoadDataBase.profilerPanel = this;
        CancelInvoke();
        UpDataPanel();
    }

     void OnDisable()
     {
         isFrist = true;
     }

    /// <summary>
    /// 获取访问玩家英雄数据
    /// </summary>
    public HeroObject GetHeroData(int id)
    {
        // Returns null when the id is not in heroData2, instead of throwing.
        HeroObject hero = null;
        if (GameData.heroData2.ContainsKey(id))
        {
            hero = GameData.heroData2[id];
        }
        return hero;
    }

    bool isFrist = true;
    /// <summary>
    /// Splits the decimal text into one-character strings, so 305 gives "3", "0", "5". A negative
    /// number would yield "-" as the first entry.
    /// </summary>
    public string[] GetNumber(int number)
    {
        int allLength = number.ToString().Length;
        string[] strs = new string[allLength];
        string strNumber = number.ToString();
        for (int i = 0; i < allLength; i++)
        {
            strs[i] = strNumber.Substring(i, 1);
        }

        return strs;
    }
    /// <summary>
    /// 购买梦幻之书 背包格子
    /// </summary>
    public void AddHeroMaxCount()
    {
        // Does nothing unless role.isOpenBuild("5") passes.
        if (!GameData.role.isOpenBuild("5") ) return;
        
        Debug.Log("购买背包格");
        GameData.ShowMsgPanel(GameData.MsgData["100206"], string.Format("{0}|0", GameData.storeDicList[211024].exp_price_subpoint));
        // Shoping removes itself on the first event, so each call to this method handles one
        // shopping result.
        GameData.shoppingHandler += new EventHandler(Shoping);
    }

    public void Shoping(object sender, EventArgs e)
    {
        GameData.shoppingHandler -= new EventHandler(Shoping);
        // Refreshes the hero count and capacity label 0.1 s later.
        Invoke("ResetShoppingResult", 0.1f);
    }

    public void ResetShoppingResult()
    {
        heroLab[1].text = string.Format("{0}/{1}", GameData.heros.Length, GameData.role.wjsx);
    }

    public IEnumerator ReloadHero()
    {
        time = DateTime.Now;
        // isCutObjects stays off while the grid is rebuilt and is switched back on at the end.
        HerosPanle.GetComponent<UIGrid>().isCutObjects = false;

        allHero.Clear();
        // sz is recounted as the number of slots with owz[i] > 0. owz needs at least
        // heroItem.Length entries.
        GameData.role.sz = 0;
        ///初始化所有位置
        for (int i = 0; i < heroItem.Length; i++)
        {
            heroItem[i].heroObj = null;
            heroItem[i].lockImg.SetActive(GameData.role.owz[i] == 0);
            // heroObj was just cleared, so the add marker shows exactly when the slot is unlocked.
            heroItem[i].addImg.SetActive(heroItem[i].heroObj == null && GameData.role.owz[i] > 0);
            heroItem[i].photoFrame.SetActive(false);
            heroItem[i].Show(heroItem[i].heroObj);
            
            if (GameData.role.owz[i] > 0)
            {
                GameData.role.sz++;
            }
        }


        List<HeroObject> heroList = new List<HeroObject>();
        ///赋值
        for (int i = 0; i < GameData.heros.Length; i++)
        {
            // Fielded heroes go to their slot. Unfielded heroes go to the bench only when canFight
            // == 1, and all others are not shown.
            if (GameData.heros[i].position > 0)
            {
                heroItem[GameData.heros[i].position - 1].Show(GameData.heros[i]);
            }
            else if (GameData.heros[i].canFight == 1)
            {
                heroList.Add(GameData.heros[i]);
            }
        }
        heroList.Sort();
        int tfCount = HerosPanle.transform.GetChildCount();
       
        List<GameObject> hei = new List<GameObject>();
        for (int i = 0; i < tfCount; ++i)
        {
            hei.Add(HerosPanle.transform.GetChild(i).gameObject);  
        }
        bool isSort=false;
        // The grid has at least 5 entries. With 3 bench heroes it has 5 entries, and the last 2
        // are empty.
        int gridCount= heroList.Count < 5 ? 5 : heroList.Count;
        for (int i = 0; i < gridCount; i++)
        {
            GameObject heroItem =null;
            // Existing children are reused in child order. Missing ones are cloned from Right[2].
            if (i < hei.Count)
            {
                heroItem=hei[i].gameObject;
            }
            else
            {
                 heroItem = Instantiate(Right[2]) as GameObject;
                 heroItem.transform.parent = HerosPanle.transform;
                 heroItem.transform.localScale = Vector3.one;
                 isSort=true;
            }
            // Names are zero-padded to three digits (7 becomes HeroItem007, 42 becomes
            // HeroItem042), so name order follows the index up to 999.
            heroItem.name = "HeroItem" + ((i.ToString().Length < 3) ? ((i.ToString().Length < 2) ? "00" + i.ToString() : "0" + i.ToString()) : i.ToString());
            HeroIconItem hii = heroItem.GetComponent<HeroIconItem>();

            if (i < heroList.Count)
            {
                hii.heroObj = heroList[i];
            }
            else 
            {
                hii.heroObj = null;
            } 
            // Only the first 7 entries are displayed. An inactive one is activated without calling
            // Show, and entries from index 7 onward are deactivated.
            if (i < 7)
            {
                if (heroItem.activeInHierarchy)
                {
                    if ( i < heroList.Count)
                    {
                        hii.Show(heroList[i]);
                    }
                    else
                    {
                        hii.Show(null);
                    }
                }
                else
                {
                    heroItem.SetActive(true);
                }
            }
            if (i >= 7 && NGUITools.GetActive(heroItem))
            {
                heroItem.SetActive(false);
            }
        }
        // After a 0.05 s wait, children beyond gridCount are destroyed.
        yield return new WaitForSeconds(0.05f);
        if(hei.Count>gridCount && gridCount>=5)
        {
            for (int i = gridCount; i < hei.Count; i++)
            {
                Destroy(hei[i].gameObject);
            }
            isSort=true;
        }
        // Keeps the current selection when it still holds a hero. Otherwise it clears its
        // highlight and details the first bench hero, or else the first fielded hero.
        if (_currHeroItem != null && _currHeroItem.heroObj != null)
        {
            SetHeroData(_currHeroItem.heroObj);
        }
        else
        {
            if (_currHeroItem != null)
            {
                _currHeroItem.seleteGame.SetActive(false);
            }
            if (heroList.Count != 0)
            {
                SetHeroData(heroList[0]);
            }
            else
            {
                SetHeroData(GameData.heros.ToList().FindAll(x => x.position > 0)[0]);
            }
        }

        // Resets the grid's x offset to -30 before repositioning the grid.
        Vector3 temp=HerosPanle.transform.localPosition;
        temp.x=-30;
        HerosPanle.transform.localPosition=temp;
        HerosPanle.GetComponent<UIGrid>().RepositionByAll();
        
        if (GameData.IdtPanel == null)
        {
            Invoke("ResetHeroPanel", 0.05f);
        }
        HerosPanle.GetComponent<UIGrid>().isCutObjects = true;
        // isShowIdt is cleared after these calls and is not set back in this class, so they run on
        // only one reload that finds currIdtItem set.
        if (GameData.currIdtItem != null && isShowIdt)
        {
            GameData.ShowIdtPanel(4, 2);
            GameData.ShowIdtPanel(2, 2);
            GameData.ShowIdtPanel(3, 4);
            GameData.ShowIdtPanel(1, 2);
            isShowIdt = false;
        }
    }
    bool isShowIdt = true;
    void ResetHeroPanel()
    {
        // Sets the clip range x to 250, scheduled only when GameData.IdtPanel is null.
        Vector4 temp = HerosPanle.GetComponent<UIPanel>().clipRange;
        temp.x = 250;
        HerosPanle.GetComponent<UIPanel>().clipRange = temp;
    }
}

/*
 * Builds the formation detail view for a set of heroes. A static create call loads the prefab
 * asynchronously, and the load callback instantiates it under GameData.IdtParent, hands it the
 * heroes, player name and limit text, lays out the slots with CreateHero and hides the main
 * panels. Slot cards and show items call SetHeroData on press to fill the detail area with power
 * digits, type, level, experience and a half-body image. Method names queued through useMothd run
 * a tenth of a second later from Update. CloseChaKan restores the hidden panels and destroys the
 * view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TGShowHero : MonoBehaviour
{

    public GameObject HerosPanle;
    public GameObject HeroTemp;
    public GameObject FullObject;
    public GameObject HeroItem;
    public UIDraggablePanel DragPanel;
    public TGHeroItem[] heroItem;
    public GameObject[] Right;
    public UILabel RoleNameAndLevel;
    public UILabel lv;
    public LevelImgManager levelImg;
    public UISprite heroType;
    public UISprite[] xing;
    public UISprite[] zdl;
    public UILabel[] heroLab;
    public UISprite[] heroIcon;
    public UISlider slider;
    public UILabel szsx;
    public UITexture xingXiang;
    private int szrs;
    public HeroSkillItemInfo heroSkillItem;
    public UILabel ExpLab;
    public UILabel2 heroAttType;
    private bool isClear;
    public HeroObject[] heros;

    private List<HeroIconItem> allHero = new List<HeroIconItem>();

    private bool isParticular = true;//精简版or详细版

    private GameObject nextPanel;
    private GameObject nextClose;
    private GameObject title;

    /// <summary>
    /// Item清除状态
    /// </summary>
    public bool IsClear
    {
        get { return isClear; }
        // Setting true runs ClearItem at once and drops the flag back to false, so the property
        // acts as a one-shot trigger and always reads false afterwards.
        set
        {
            isClear = value;
            if (isClear)
            {
                ClearItem();
                isClear = false;
            }
        }
    }

    /// <summary>
    /// Static reference to the one open instance. CreateTGShowHero loads nothing while it is set.
    /// </summary>
    public static GameObject tgShowHero;

    public ArrayList mothd = new ArrayList();
    private bool isFrist = true;

    void Start()
    {
    }
    /// <summary>
    /// 调用方法
    /// </summary>
    /// <param name="mothdName"></param>
    public void useMothd(string mothdName)
    {
        mothd.Add(mothdName);
    }
    // Update is called once per frame
    void Update()
    {
        // i stays at 0. Each pass removes the first entry and schedules it by name with Invoke
        // after 0.1 seconds, so the queue empties every frame. The names must be methods of this
        // class.
        int i = 0;
        while (i < mothd.Count)
        {
            string mothd1 = (string)mothd[i];
            mothd.Remove(mothd1);
            Invoke(mothd1, 0.1f);
        }
    }

    private void Cloes()
    {
        // GetComponentsInChildren includes the panel's own transform, so the test skips the root
        // unless it carries the cell render name.
        Transform[] all = HerosPanle.transform.GetComponentsInChildren<Transform>();
        for (int i = 0; i < all.Length; i++)
        {
            if (!HerosPanle.transform.Equals(all[i]) || all[i].name.Equals("ShowHerePanel_HereCellRender"))
            {
                Destroy(all[i].gameObject);
            }
        }
    }

    /// <summary>
    /// 创建HeroItem方法
    /// </summary>
    private void CreateHero()
    {
        // Every slot is reset to empty and pointed back at this view before any hero is placed, so
        // slots without a hero show the empty look.
        foreach (TGHeroItem item in heroItem)
        {
            item.heroObj = null;
            item.Show(null);
            item.heroData = this;
        }
        for (int i = 0; i < heros.Length; i++)
        {
            heros[i].Copy();
            // The slot index is position minus one, so each hero's position must lie between 1 and
            // the number of slots. Position 3 fills heroItem[2].
            heroItem[heros[i].position - 1].Show(heros[i]);
        }
        // The first hero fills the detail area. With no heroes, SetHeroData(null) leaves the area
        // unchanged.
        if (heros.Length > 0)
        {
            SetHeroData(heros[0]);
        }
        else
        {
            SetHeroData(null);
        }
    }
    public void Short()
    {
        HerosPanle.GetComponent<UIGrid>().repositionNow = true;
    }
    public void SetHeroData(HeroObject hero)
    {
        if (hero != null)
        {
            heroSkillItem.show(hero);
            HeroObject.SetLvStar(xing, hero.qual, true);
            // Power is (att*1.5 + def*1.2 + hp*0.6)/10, truncated to int and drawn as one sprite
            // per digit. With att 100, def 50 and hp 200 this gives 330/10 = 33, so two sprites
            // named 3 are shown and the rest are hidden.
            string[] nums = GetNumber((int)((hero.att * 1.5 + hero.def * 1.2 + hero.hp * 0.6) / 10));
            for (int i = 0; i < zdl.Length; i++)
            {
                if (i < nums.Length)
                {
                    zdl[i].gameObject.SetActive(true);
                    zdl[i].spriteName = nums[i];
                }
                else
                {
                    zdl[i].gameObject.SetActive(false);
                }
            }
            heroLab[7].text = hero.name;
            // Both this label and heroLab[8] show the bonus level only when it is positive.
            // specialLv 2 gives (+2) here and (+2级) there.
            lv.text = string.Format("{0}", (hero.specialLv > 0 ? "(+" + hero.specialLv + ")" : string.Empty));
            if (levelImg != null)
            {
                levelImg.show(hero.level);
            }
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

            HeroObject data = GameData.GetHeroData(hero.baseId);
            if (levelImg != null)
            {
                levelImg.show(hero.level);
            }
            heroLab[8].text = string.Format("{0}", hero.specialLv > 0 ? ("(+" + hero.specialLv + "级)") : string.Empty);
            // Shows how many heroes the player owns against the role's limit, not the heroes in
            // this view.
            heroLab[1].text = string.Format("{0}/{1}", GameData.heros.Length, GameData.role.wjsx);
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

            // The experience bar is updated only when levelExp is positive, which avoids dividing
            // by zero. Otherwise it keeps the previous values.
            if (hero.levelExp > 0)
            {
                slider.sliderValue = (float)hero.exp / hero.levelExp;
                heroLab[9].text = string.Format("{0}/{1}", hero.exp, hero.levelExp);
            }
            // The half-body image comes from the base hero data looked up by baseId, not from the
            // shown hero itself.
            xingXiang.aynascMainTexture = IconManager.getRoleImg(ClientResData.getClientRes(data.modeId).banshenIcon);
        }

    }

    public void ResetAll()
    {
        HerosPanle.GetComponent<UIGrid>().repositionNow = true;
    }

    public void ShowParticular()
    {
        // isParticular starts true, so the first call shows Right[1] and hides Right[0], and each
        // later call swaps them.
        Right[0].SetActive(!isParticular);
        Right[1].SetActive(isParticular);
        isParticular = !isParticular;
    }
    /// <summary>
    /// 位置调整方法
    /// </summary>
    /// <param name="hero"></param>
    public void SendPosition(HeroObject hero)
    {
        EEJson json = EEJsonCreator.createJson();

        // Sends command 300017 with the hero's id and the position already stored on it, so the
        // position must be changed before the call.
        json.setValue("c", 300017);
        json.setValue("heroId", hero.id);
        json.setValue("position", hero.position);
        LoadDataBase.loadDataBase.SendData(new ShowHeroDataInfo(json, hero));
    }

    public void CallBackPosition(EEJson json)
    {
        int rs = json.getInt("rs");
        // Only rs 1 rebuilds. The rebuild is queued, so CreateHero runs from Update after 0.1
        // seconds rather than inside this callback.
        if (rs == 1)
        {
            HeroObject[] hs = HeroObject.GetArray(json, "heros");
            useMothd("CreateHero");
        }
    }
    void OnEnable()
    {
    }
    private void ClearItem()
    {

        // Unlike Cloes, this destroys every descendant and always keeps the root, then runs
        // GameData.CloesLoad.
        Transform[] all = HerosPanle.GetComponentsInChildren<Transform>();

        for (int i = 0; i < all.Length; i++)
        {
            if (!HerosPanle.transform.Equals(all[i]))
            {
                Destroy(all[i].gameObject);
            }
        }
        GameData.CloesLoad();

    }

    void OnDisable()
    {
    }

    /// <summary>
    /// 返回HeroObject对象
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public HeroObject GetHeroData(int id)
    {
        HeroObject hero = null;
        if (GameData.heroData2.ContainsKey(id))
        {
            hero = GameData.heroData2[id];
        }
        return hero;
    }

    /// <summary>
    /// 关闭封装好的TGShowHero对象
    /// </summary>
    public void CloseChaKan()
    {
        // Shows again the panels that creteUI hid, then destroys the view.
        ToolManager.prefabPanel.SetActive(true);
        SZBuildingManager.DownPanel.SetActive(true);
        CloseTGShowHero();
    }
    public string[] GetNumber(int number)
    {
        // Splits the number into one-character digit strings, so 407 gives 4, 0 and 7.
        int num = number.ToString().Length;
        string[] strs = new string[num];
        string str = number.ToString();
        for (int i = 0; i < num; i++)
        {
            strs[i] = str.Substring(i, 1);
        }
        return strs;
    }

    #region 静态方法
    public static void CreateTGShowHero(HeroObject[] heros, string name, string length)
    {
        if (tgShowHero == null)
        {
            string url = "WXQY/assets/ui/ShowHero.ui";
            // tgShowHero is set only when the load finishes in creteUI.
            ResManager.createRes(url, "ViewDetailed", "GUI/RolePanel/prefab/ShowHero/ViewDetailed", creteUI, heros, name, length);
        }
    }

    public static void creteUI(Object resObj, params object[] parm)
    {
        // Nothing is created when the load yields no object.
        if (resObj)
        {
            tgShowHero = Instantiate(resObj) as GameObject;
            tgShowHero.transform.parent = GameData.IdtParent.transform;
            tgShowHero.transform.localScale = Vector3.one;
            tgShowHero.transform.localPosition = Vector3.zero;
            TGShowHero temp = tgShowHero.GetComponent<TGShowHero>();
            // parm holds the hero array, the player name and the limit text in that order, as
            // passed to CreateTGShowHero. szsx shows the hero count over that limit, for example
            // 5/6.
            temp.heros = parm[0] as HeroObject[];
            temp.RoleNameAndLevel.text = (parm[1] as string);
            temp.szsx.text = string.Format("{0}/{1}", temp.heros.Length, (parm[2] as string));
            
            // CreateHero runs after heros is assigned because it reads that array.
            temp.CreateHero();
            ToolManager.prefabPanel.SetActive(false);
            SZBuildingManager.DownPanel.SetActive(false);
            tgShowHero.SetActive(true);
            

        }
    }

    public static void CloseTGShowHero()
    {
        if (tgShowHero != null)
        {
            GameObject temp = tgShowHero;
            // The static is cleared before Destroy, so a new create call can proceed at once.
            tgShowHero = null;

            Destroy(temp);
        }
    }
    #endregion


}

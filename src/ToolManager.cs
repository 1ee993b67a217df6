/*
 * Static helpers shared across the UI: number and quality formatting, item, hero and upgrade-cost
 * arithmetic over GameData tables, EEJson array conversion, and navigation between panels. A panel
 * whose BtnTypeInfo has isUnified "0" is a prefab panel, and prefabPanel holds at most one.
 * OpenPrefabUI hands such a panel to CreatePrefabUI, which loads it through ResManager.createRes
 * with creteUI as the callback, and ClosePrefabUI tears it down. The other panels are four system
 * singletons opened and closed directly. PrefabList records replaced panels so ReDo can reopen the
 * most recent one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ToolManager
{
    //转换界面 
    public static BtnType? CallBackOpenPanel;
    public static BuildingType? CallBackBuildingType;
    //建筑点击事件产生的面板
    public static BtnType? currPanelBtnType;
    /// <summary>
    /// The one prefab panel currently open, or null; creteUI sets it, ClosePrefabUI clears it
    /// before destroying the object, and CreatePrefabUI only loads a new panel while it is null.
    /// </summary>
    public static GameObject prefabPanel;
    /// <summary>
    /// BtnTypeInfo of the panel being opened or shown; CreatePrefabUI sets it and ClosePrefabUI
    /// resets it to null.
    /// </summary>
    public static BtnTypeInfo currBtnTypeInfo;
    //记录经过的面板
    public static List<BtnTypeInfo> PrefabList = new List<BtnTypeInfo>();

    public static bool CanEquipment = false;

    public static int count = 0;
    //网络锁
    public static bool isShow = false;
    public static string errorTxt = string.Empty;

    //显示隐藏界面

    public static bool isShowPanel = true;

    public static bool isLoadingPanel = false;

    public void ProcessExceptionReport(string condition, string stackTrace, LogType type)
    {
    }

    public void callBack(EEJson json)
    {
    }

    /// <summary>
    /// Left-pads the decimal digits of num with '0' to exactly length characters: 7 with length 3
    /// gives k = 2 and "007". When the digits already fill length, the plain ToString is returned.
    /// With more digits than length, an error is logged and k goes negative, so bn[i - k] copies
    /// only the last length digits: 12345 with length 3 gives "345". A minus sign counts as a
    /// digit, so -5 with length 3 gives "0-5".
    /// </summary>
    public static string NumToString(int num, int length = 2)
    {
        char[] numStr = new char[length];
        char[] bn = num.ToString().ToCharArray();
        if (numStr.Length < bn.Length)
            Debug.LogError("待转换数字的长度大于转换出来的字符串长度");
        if (numStr.Length == bn.Length)
            return num.ToString();
        int k = length - bn.Length;
        for (int i = 0; i < length; i++)
        {
            if (i < k)
                numStr[i] = '0';
            else
            {
                numStr[i] = bn[i - k];
            }
        }
        return new string(numStr);
    }

    /// <summary>
    /// 改成秘籍
    /// </summary>
    /// <param name="number"></param>
    /// <returns></returns>
    public static string BookBonus(int number)
    {
        // Divides by 100 and formats with one decimal place before the percent sign, so 1234 gives
        // "12.3%".
        return string.Format("{0}%", (number / 100f).ToString("0.0"));
    }

    public static void GetBooks()
    {
        // Row for the current level of the ChuanGongTa building; both dictionary lookups expect
        // the building to be in MyBuilds and its level to exist in buildLocaData.
        BuildLocaData _build = GameData.buildLocaData[BuildingType.ChuanGongTa][GameData.MyBuilds[BuildingType.ChuanGongTa].level];
        // The list is rebuilt from scratch on every call, so a level with a null lockBook leaves
        // it empty.
        GameData.allMiJiGoods.Clear();
        if (_build.lockBook != null)
        {
            for (int i = 0; i < _build.lockBook.Length; i++)
            {
                Debug.Log(string.Format("加载秘籍{0}", _build.lockBook[i]));
                // Each entry of lockBook is a key into allGoods; the matching goods are added in
                // lockBook order.
                GameData.allMiJiGoods.Add(GameData.allGoods[_build.lockBook[i]]);
            }
        }

    }

    /// <summary>
    /// 资质背景
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static string GetQualName(int type)
    {
        // Maps a type of 1 to 5 to a sprite name; any other value is logged and yields an empty
        // string.
        string _pre = string.Empty;
        switch (type)
        {
            case 1:
                _pre = "NewUI_v001_rw_fp";
                break;
            case 2:
                _pre = "NewUI_v001_rw_lp";
                break;
            case 3:
                _pre = "NewUI_v001_rw_yp";
                break;
            case 4:
                _pre = "NewUI_v001_rw_jp1";
                break;
            case 5:
                _pre = "NewUI_v001_rw_jp";
                break;
            default:
                Debug.Log(string.Format("无法取到值，type超出范围：{0}", type));
                break;
        }
        return _pre;
    }

    /// <summary>
    /// 武将头像背景
    /// </summary>
    /// <param name="qual"></param>
    /// <returns></returns>
    public static string GetHeroBackground(int qual)
    {
        // Qualities 1 to 5 each have their own sprite, 6 to 10 share one and 11 to 15 share
        // another; any other value returns an empty string without logging.
        string _name = string.Empty;
        switch (qual)
        {
            case 1:
                _name = "NewUI_v001_rw_bs";
                break;
            case 2:
                _name = "NewUI_v001_rw_ns";
                break;
            case 3:
                _name = "NewUI_v001_rw_ls";
                break;
            case 4:
                _name = "NewUI_v001_rw_zs";
                break;
            case 5:
                _name = "NewUI_v001_rw_cs";
                break;
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
                _name = "NewUI_v001_rw_hs";
                break;
            case 11:
			case 12:
			case 13:
			case 14:
			case 15:
                _name = "NewUI_v001_rw_Hs1";
                break;
        }
        return _name;
    }


    /// <summary>
    /// 计算武将attr 
    /// </summary>
    /// <param name="growProp"></param>
    /// <param name="num"></param>
    /// <returns></returns>
    public static string GetGrowthNum(string growProp, int num)
    {
        // growProp is parsed as a float multiplier and the product is floored: "1.5" with num 7
        // gives 10.5, returned as "10".
        return Mathf.FloorToInt(num * float.Parse(growProp)).ToString();
    }

    /// <summary>
    /// 计算武将成长系数 
    /// </summary>
    /// <param name="growProp"></param>
    /// <param name="num"></param>
    /// <returns></returns>
    public static string GetGrowthCoefficient(string growProp, int num)
    {
        // Same product as GetGrowthNum, but divided by 100 and shown with one decimal: "150" with
        // num 7 gives 10.5, returned as "10.5".
        return (num * float.Parse(growProp) / 100f).ToString("0.0");
    }


    /// <summary>
    /// 配置强化所能配置的最大等级
    /// </summary>
    /// <returns></returns>
    public static int GetMaxLevel()
    {
        // The cap is twice the role's level, so a level 30 role may go up to 60.
        return GameData.role.lv * 2;
    }

    /// <summary>
    /// 获取背包中道具的总数量
    /// </summary>
    /// <param name="baseId"></param>
    public static int GetGoodsCount(string baseId)
    {
        // A null or empty id counts as zero items without searching the bag.
        if (baseId == null || baseId == string.Empty)
        {
            return 0;
        }
        int _length = 0;
        // Several stacks can share a baseId, so every match in BBGoods adds its num: stacks of 5
        // and 3 give 8.
        List<Goods> _types = GameData.BBGoods.FindAll(x => x.baseId.Equals(baseId));
        for (int i = 0; i < _types.Count; i++)
        {
            _length += _types[i].num;
        }
        return _length;
    }

    /// <summary>
    /// 获取仓库中中的道具的总数
    /// </summary>
    /// <param name="baseId"></param>
    public static int GetGoodsCPCount(string baseId)
    {
        int _length = 0;
        // Same summation as GetGoodsCount but over CPGoods, and without the null or empty check.
        List<Goods> _types = GameData.CPGoods.FindAll(x => x.baseId.Equals(baseId));
        for (int i = 0; i < _types.Count; i++)
        {
            _length += _types[i].num;
        }
        return _length;
    }

    //创建界面
    #region
    public static void CreatePrefabUI(BtnTypeInfo btnType, Transform tf)
    {
        // Set before the comparison below, so the incoming panel is recorded even when nothing new
        // needs loading.
        currBtnTypeInfo = btnType;

        // Panel names come from GetPrefabName, so an open panel with a matching name is the same
        // panel and is kept rather than reloaded.
        string _uiName = GetPrefabName(btnType);
        if (prefabPanel != null && !prefabPanel.name.Equals(_uiName))
        {
            DestroyPrefabUIManager _destroyPanel = prefabPanel.GetComponent<DestroyPrefabUIManager>();
            // The outgoing panel's BtnTypeInfo, stored by creteUI, is pushed onto PrefabList so
            // ReDo can return to it.
            if (_destroyPanel.BtnType != null)
            {
                OnDo(_destroyPanel.BtnType);
            }
            ClosePrefabUI();
            // ClosePrefabUI resets currBtnTypeInfo to null, so it is assigned again here.
            currBtnTypeInfo = btnType;
        }

        if (btnType.page != null && btnType.page.Length > 0)
        {
            // page holds comma-separated integers, copied in order into NavPanelBase.NavLevel;
            // without a page every level is reset to 0.
            string[] _navBtnTypes = btnType.page.Split(',');
            for (int i = 0; i < _navBtnTypes.Length; i++)
            {
                NavPanelBase.NavLevel[i] = int.Parse(_navBtnTypes[i]);
            }
        }
        else
        {
            for (int i = 0; i < NavPanelBase.NavLevel.Length; i++)
            {
                NavPanelBase.NavLevel[i] = 0;
            }
        }
        // The panel is null here either because none was open or because a different one was just
        // closed; a same-named open panel skips loading.
        if (prefabPanel == null)
        {
            string[] _name = btnType.prefabPath.Split('/');
            // Only the last segment of prefabPath names the file, e.g. a path ending in "/Shop"
            // loads "WXQY/assets/ui/Shop.ui".
            string _fullName = string.Format("WXQY/assets/ui/{0}.ui", _name[_name.Length - 1]);
            Debug.Log(_fullName);
            // creteUI reads parm[0] as the parent transform, parm[1] as the panel name, parm[2] as
            // the stored path and parm[3] as the BtnTypeInfo, matching the order of the last four
            // arguments here.
            ResManager.createRes(_fullName, _name[_name.Length - 1], btnType.prefabPath, creteUI, tf, _uiName, _fullName, btnType);
        }
    }

    /// <summary>
    ///添加撤销记录
    /// </summary>
    /// <param name="btnType"></param>
    public static void OnDo(BtnTypeInfo btnType)
    {
        // Appends to the end of PrefabList, which ReDo treats as the top of a stack.
        PrefabList.Add(btnType);
    }

    /// <summary>
    /// 撤销操作
    /// </summary>
    public static void ReDo()
    {
        // With an empty history nothing is closed or opened; only the count is logged.
        if (PrefabList.Count > 0)
        {
            BtnTypeInfo _types = PrefabList[PrefabList.Count - 1];
            PrefabList.RemoveAt(PrefabList.Count - 1);
            // Closing first leaves prefabPanel null, so the reopened panel is loaded fresh and
            // CreatePrefabUI pushes no history entry for the panel being left.
            ClosePrefabUI();
            // Only the stored entry's type is used; OpenPrefabUI looks the BtnTypeInfo up again in
            // GameData.btnTypeData.
            OpenPrefabUI(_types.type);
        }
        Debug.Log(string.Format("UnDo  ReDo Count  {0}", PrefabList.Count));
    }

    public static void creteUI(UnityEngine.Object resObj, params object[] parm)
    {

        // A null or destroyed resource leaves prefabPanel unchanged and creates nothing.
        if (resObj)
        {
            prefabPanel = UnityEngine.Object.Instantiate(resObj) as GameObject;
            prefabPanel.transform.parent = (Transform)parm[0];
            prefabPanel.transform.localScale = UnityEngine.Vector3.one;
            prefabPanel.transform.localPosition = Vector3.zero;
            prefabPanel.name = (string)parm[1];
            prefabPanel.SetActive(true);
            // The added DestroyPrefabUIManager carries the load path and BtnTypeInfo that
            // ClosePrefabUI and CreatePrefabUI read back later.
            DestroyPrefabUIManager _destroyPanel = prefabPanel.AddComponent<DestroyPrefabUIManager>();
            _destroyPanel.uiPath = parm[2].ToString();

            _destroyPanel.BtnType = parm[3] as BtnTypeInfo;
            // Tips and building explanations are switched off while a prefab panel is shown;
            // ClosePrefabUI turns tips back on.
            MsgRoot.isTips = false;
			SZBuildingManager.IsShowExplain = false;
        }
    }

    public static void ClosePrefabUI()
    {
        if (prefabPanel != null)
        {
            string _path = string.Empty;
            // The path is read before the object is destroyed, because it is needed afterwards to
            // release the loaded resource.
            DestroyPrefabUIManager _destroyPanel = prefabPanel.GetComponent<DestroyPrefabUIManager>();
            if (_destroyPanel != null)
            {
                _path = _destroyPanel.uiPath;
            }
            MsgRoot.isTips = true;
            GameObject _go = prefabPanel;
            ManagerBase[] _objs = _go.GetComponentsInChildren<ManagerBase>();
            if (_objs != null)
            {
                for (int i = 0; i < _objs.Length; i++)
                {
                    // Each ManagerBase below the panel releases its own resources before the panel
                    // goes away.
                    _objs[i].clearRes();
                }
            }
            // prefabPanel is cleared before DestroyImmediate, so the field never refers to the
            // destroyed object.
            prefabPanel = null;
            GameObject.DestroyImmediate(_go, true);
            DestroyPrefabUIManager.DestroyRes(_path);
        }
        // These steps run even when no prefab panel was open, so ClosePrefabUI also resets
        // navigation panels and mail and unloads unused assets.
        NavBtn.DestroyAllPanel();
        currBtnTypeInfo = null;
		MailSystem.getInstance().close(true);
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// 关闭非统一管理界面 或排除某界面
    /// </summary>
    public static void CloseNoUnifiedPrefabUI(BtnType? btnType = null)
    {
        // For each of the four systems, a null btnType closes it; otherwise it is closed unless
        // btnType is that system's own type or equals currPanelBtnType. With btnType forging and
        // currPanelBtnType null, the eatRice, activity and casting systems close while the melting
        // system stays open.
        if (btnType == null || (btnType != null && btnType.Value != BtnType.eatRice && (currPanelBtnType == null || (currPanelBtnType !=  null && btnType.Value != currPanelBtnType.Value))))
        {
            BigMealSystem _bigMealSystem = BigMealSystem.getInstance();
            if (_bigMealSystem != null)
            {
				// IsShowExplain is turned back on only when a system instance exists to close.
				SZBuildingManager.IsShowExplain = true;
                _bigMealSystem.close(true);
            }
        }
        if (btnType == null || (btnType != null && btnType.Value != BtnType.activity && (currPanelBtnType == null || (currPanelBtnType != null && btnType.Value != currPanelBtnType.Value))))
        {
            HeroWantedSystem _heroWantedSystem = HeroWantedSystem.getInstance();
            if (_heroWantedSystem != null)
            {
				SZBuildingManager.IsShowExplain = true;
                _heroWantedSystem.close(true);
            }
        }
        if (btnType == null || (btnType != null && btnType.Value != BtnType.forging && (currPanelBtnType == null || (currPanelBtnType != null && btnType.Value != currPanelBtnType.Value))))
        {
            MeltingSystem _meltingSystem = MeltingSystem.getInstance();
            if (_meltingSystem != null)
            {
				SZBuildingManager.IsShowExplain = true;
                _meltingSystem.close(true);
            }
        }
        if (btnType == null || (btnType != null && btnType.Value != BtnType.casting && (currPanelBtnType == null || (currPanelBtnType != null && btnType.Value != currPanelBtnType.Value))))
        {

            WorkshopSystem _workshopSystem = WorkshopSystem.getInstance();
            if (_workshopSystem != null)
            {
				SZBuildingManager.IsShowExplain = true;
                _workshopSystem.close(true);
            }
        }
    }

    public static void CloseAllMsgPanel()
    {
        BiWuLosePrf.CloseBiWuLosePrf();
        BiWuWinPrf.CloseBiWuWinPrf();
        DismissPrf.CloseDismissPrf();
        LostZhaolanPrf.CloseLostZhaolanPrf();
        RevoltPrf.CloseRevoltPrf();
        SuccessZhaolanPrf.CloseSuccessZhaolanPrf();
        ZhaolanPrf.CloseZhaolanPrf();
        ZXManager.CloseZXManager();
		PartRivalManager.ClosePartRival();
        Resources.UnloadUnusedAssets();
    }

    public static void OpenPrefabUI(BtnType btnType)
    {
        // Defaults the parent to GameData.IdtParent.
        OpenPrefabUI(btnType, GameData.IdtParent.transform);
    }

    public static void OpenPrefabUI(BtnType btnType, Transform tf)
    {
        // btnTypeData is keyed by the enum's integer value as a string, so type 12 is looked up
        // under "12".
        BtnTypeInfo _btnInfo = GameData.btnTypeData[((int)btnType).ToString()];
        if (_btnInfo.isUnified.Equals("0"))
        {
            // Prefab panels open only for enum values above 4; a value of 4 or less with isUnified
            // "0" opens nothing here but still reaches the down panel handling below.
            if ((int)btnType > 4)
            {
                CreatePrefabUI(_btnInfo, tf);
            }
        }
        else
        {
            // Before a system panel opens, the prefab panel and every system panel are closed, so
            // only one panel is shown.
            ClosePrefabUI();
            CloseNoUnifiedPrefabUI(null);
            switch (_btnInfo.type)
            {
                case BtnType.eatRice:
                    BigMealSystem _bigMealSystem = BigMealSystem.getInstance();
                    if (_bigMealSystem != null)
                    {
                        _bigMealSystem.open();
                    }
                    break;
                case BtnType.activity:
                    HeroWantedSystem _heroWantedSystem = HeroWantedSystem.getInstance();
                    if (_heroWantedSystem != null)
                    {
                        _heroWantedSystem.open();
                    }
                    break;
                case BtnType.forging:
                    MeltingSystem _meltingSystem = MeltingSystem.getInstance();
                    if (_meltingSystem != null)
                    {
                        _meltingSystem.open();
                    }
                    break;
                case BtnType.casting:
                    WorkshopSystem _workshopSystem = WorkshopSystem.getInstance();
                    if (_workshopSystem != null)
                    {
                        // The casting system opens on page 1 rather than through open().
                        _workshopSystem.openByPage(1);
                    }
                    break;
                default:
                    break;
            }
        }
        // isFullScreen "0" opens the down panel only in scenes of type 2 or 4, "1" closes it, and
        // any other value leaves it as it is.
        if (GameData.btnTypeData[((int)btnType).ToString()].isFullScreen.Equals("0"))
        {
            if (SceneManager.curScene.sceneType == 2 || SceneManager.curScene.sceneType == 4)
            {
                SZUpData _upData = null;
                if(GameData.mainMange.main != null)
                {
                    for (int i = 0; i < GameData.mainMange.main.szUpDatas.Length; i++)
                    {
                        // There is no break, so the last szUpData with a matching bType wins; with
                        // no match or no main, OpenDownPanel receives null.
                        if (GameData.mainMange.main.szUpDatas[i].bType == _btnInfo.bType)
                        {
                            _upData = GameData.mainMange.main.szUpDatas[i];
                        }
                    };
                }
                SZBuildingManager.OpenDownPanel(_upData);
            }
        }
        if (GameData.btnTypeData[((int)btnType).ToString()].isFullScreen.Equals("1"))
        {
            SZBuildingManager.CloseDownPanel();
        }
        // Reached on every path, including when nothing was opened.
        SZBuildingManager.IsShowExplain = false;
    }

    //接口预留
    public static void OpenPrefabUI(BtnType btnType, GameObject nextPanel)
    {

    }
    #endregion

    public static string GetPrefabName(BtnTypeInfo btnType)
    {
        // Builds the panel name from the numeric id padded to three digits: id "7" gives
        // "UIPanel007".
        return "UIPanel" + NumToString(int.Parse(btnType.id), 3);
    }

    public static void ToShanZhuang()
    {
        // If building "6" is not open, a message is shown and nothing else happens.
        if (!GameData.role.isOpenBuild("6"))
        {
            GameData.ShowMsgPanel(GameData.MsgData["100012"], "1|0");
            return;
        }
        // When no building data is loaded yet, a request with c set to 200003 is sent through
        // LoadDataBase and the Idt panel is hidden; otherwise the scene change happens at once.
        if (GameData.buildLocaData.Count == 0)
        {
            EEJson _json = EEJsonCreator.createJson();
            _json.setValue("c", 200003);
            GameData.HideIdtPanel();
            LoadDataBase.loadDataBase.SendData(new ToShanZhuangInfo(_json));
        }
        else
        {
            NavLoading.NavToScene("shanZhuang", false);
        }
    }

    /// <summary>
    /// 根据基础武将克隆一个等级武将
    /// </summary>
    /// <param name="lv"></param>
    /// <param name="specialLv"></param>
    /// <returns></returns>
    public static HeroObject GetHero(HeroObject currHero, int lv, int specialLv)
    {
        HeroObject _hero = new HeroObject();

		// Only currHero.baseId is used; the stats start from the heroData2 template via Copy.
		_hero.Copy(GameData.heroData2[currHero.baseId]);

        _hero.level = lv;
        _hero.specialLv = specialLv;
        // Each stat grows linearly by its grow value for every level beyond the first, counting
        // specialLv: lv 3, specialLv 1 and attGrow "5" add 3 * 5 = 15 to att, while lv 1 with
        // specialLv 0 keeps the template values.
        _hero.att = _hero.att + (lv + specialLv - 1) * int.Parse(_hero.attGrow);
        _hero.def = _hero.def + (lv + specialLv - 1) * int.Parse(_hero.defGrow);
        _hero.hp = _hero.hp + (lv + specialLv - 1) * int.Parse(_hero.hpGrow);
        _hero.speed = _hero.speed + (lv + specialLv - 1) * int.Parse(_hero.speedGrow);

        return _hero;
    }

    public static Goods GetNextQuelGoods(Goods goods)
    {
        Debug.Log(goods.baseId);
        Debug.Log(GameData.allGoods[goods.baseId].nextItem);
        // Looks up the current item's nextItem in allGoods and works on the result of its Copy().
        Goods _goods = GameData.allGoods[GameData.allGoods[goods.baseId].nextItem].Copy();
        // Each stat is the next item's base plus the current itemLevel times the per-level
        // strength value for the new subType and quality divided by 100, then cut by 2 percent and
        // floored: base 100, level 10 and strength att 50 give (100 + 5) * 0.98 = 102.9, so 102.
        _goods.att = Mathf.FloorToInt((_goods.att + goods.itemLevel * GameData.strengthData[_goods.subType][_goods.qual].att / 100f) * 0.98f);
        _goods.def = Mathf.FloorToInt((_goods.def + goods.itemLevel * GameData.strengthData[_goods.subType][_goods.qual].def / 100f) * 0.98f);
        _goods.hp = Mathf.FloorToInt((_goods.hp + goods.itemLevel * GameData.strengthData[_goods.subType][_goods.qual].hp / 100f) * 0.98f);

        // evolutionStone is the extra stone cost of reaching the same level at the new quality:
        // the difference between the two cumulative costs from getUpLvQHS.
        _goods.evolutionStone = (getUpLvQHS(_goods, goods.itemLevel) - getUpLvQHS(goods, goods.itemLevel)).ToString();
        return _goods;
    }



    /// <summary>
    /// 强化消耗强化石
    /// </summary>
    public static int getUpLvQHS(Goods goods, int lv)
    {
        int _qhs = 0;
        for (int i = 0; i < lv; i++)
        {
            // Sums the cost of steps 0 to lv - 1: the base 2 rises by 2 every 20 steps, grows by
            // 1.8^(0.03 * i) per step and scales with 1.8^qual, and each step is floored on its
            // own. For qual 1, step 0 costs floor(2 * 1 * 1.8) = 3 and step 1 costs floor(2 *
            // 1.018 * 1.8) = 3, so lv 2 totals 6; lv 0 returns 0.
            _qhs += Mathf.FloorToInt((2 + 2 * Mathf.FloorToInt(i / 20f)) * Mathf.Pow(1.8f, 0.03f * i) * Mathf.Pow(1.8f, (float)goods.qual));
        }

        return _qhs;
    }

    /// <summary>
    /// 装备解析
    /// </summary>
    public static string GetQualStr(int qual)
    {
        // Qualities 1 to 7 map to a color name; any other value returns an empty string.
        string _qual = string.Empty;
        switch (qual)
        {
            case 1:
                _qual = "白色";//白
                break;
            case 2:
                _qual = "绿色"; //绿
                break;
            case 3:
                _qual = "蓝色"; //蓝
                break;
            case 4:
                _qual = "紫色"; //紫
                break;
            case 5:
                _qual = "橙色"; //橙
                break;
            case 6:
                _qual = "红色"; //红
                break;
            case 7:
                _qual = "黄色";
                break;
            default:
                break;
        }
        return _qual;
    }

    /// <summary>
    /// 设置建筑点击后状态
    /// </summary>
    /// <param name="type"></param>
    public static void SetBtnSprite(BtnType type, bool isShow)
    {
        if (SZBuildingManager.DownPanel != null)
        {

            // Expects the down panel to contain ListView/Panel; its children are matched by a name
            // ending in the enum name, and the last match wins.
            GameObject _panel = SZBuildingManager.DownPanel.transform.FindChild("ListView").FindChild("Panel").gameObject;
            GameObject _obj = null;
            for (int i = 0; i < _panel.transform.childCount; i++)
            {
                if (_panel.transform.GetChild(i).gameObject.name.EndsWith(type.ToString()))
                {
                    _obj = _panel.transform.GetChild(i).gameObject;
                }
            }
            // When no child matches, nothing changes.
            if (_obj != null)
                _obj.transform.FindChild("DisSprite").gameObject.SetActive(isShow);
        }
    }

    public static bool IsEquipment()
    {
        bool _isEquipment = false;
        // Only heroes with a position above 0 are counted.
        List<HeroObject> _heroObjs = new List<HeroObject>(GameData.heros).FindAll(x => x.position > 0);
        for (int i = 1; i <= 4; i++)
        {
            // Checks equipment types 1 to 4 and returns true as soon as one type has fewer
            // equipped items in SSGoods than positioned heroes while the bag holds an item of that
            // type with quality 2 or higher. For example, 3 positioned heroes, 2 equipped items of
            // type 1 and one quality 2 type 1 item in the bag give true.
            if (GameData.SSGoods.FindAll(x => x.subType == i).Count < _heroObjs.Count && GameData.BBGoods.FindAll(x => x.subType == i && x.qual >= 2).Count > 0)
            {
                _isEquipment = true;
                break;
            }
        }
        return _isEquipment;
    }

    public static string[] GetStringArray(EEJson json, string key)
    {
        EEJson _json = null;
        // Whatever getValue puts in _json is passed on; the overload below returns null for null.
        json.getValue(key, out _json);
        return GetStringArray(_json);
    }

    public static string[] GetStringArray(EEJson json)
    {
        if (json == null)
        {
            return null;
        }

        // Elements are read in index order with getString; an empty json array yields an empty
        // result.
        string[] _array = new string[json.Count()];
        for (int i = 0; i < _array.Length; i++)
        {
            _array[i] = json.getAt(i).getString();
        }
        return _array;
    }

    public static int[] GetIntArray(EEJson json,string key)
    {
        EEJson _json = null;
        json.getValue(key, out _json);
        return GetIntArray(_json);
    }

    public static int[] GetIntArray(EEJson json)
    {
        if (json == null)
        {
            return null;
        }

        // Same as GetStringArray, but each element is read with getInt.
        int[] _array = new int[json.Count()];
        for (int i = 0; i < _array.Length; i++)
        {
            _array[i] = json.getAt(i).getInt();
        }
        return _array;
    }
}

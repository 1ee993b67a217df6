/*
 * Drives two-stage startup loading from the data.gd resource bundle. doStartInit runs
 * callByLoadAseertsBundle, which loads the base tables and then starts a named coroutine on the
 * caller. InitData is polled by callers and runs theadToLoadData once to fill the rest of
 * GameData, moving ladingScript's progress bar between tables. Start publishes the singleton
 * mInstance and GameData.IdtParent. Each frame, Update drains the mothd queue and schedules every
 * queued method name on this object with Invoke after 0.1 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManges : MonoBehaviour
{
    public enum StateShow
    {
        Login,
        MainUI,
        War,
    }

    public LoginMange login;

    public MainMange main;
    public GameObject msgPanel;
    /// <summary>
    /// Holds names queued by useMothd; Update removes and invokes every entry.
    /// </summary>
    public ArrayList mothd = new ArrayList();
    public ArrayList npc = new ArrayList();

    public GameObject idtParent;
    public static GameManges mInstance;

    public bool isInitData = false;
    public bool isInitLoginData = false;
    /// <summary>
    /// Set while theadToLoadData runs, so repeated InitData polls start it only once; it is cleared
    /// at the end, together with setting isInitData.
    /// </summary>
    private bool isLoadingData = false;

    /// <summary>
    /// The caller object and coroutine name given to doStartInit; the coroutine is started on mobj
    /// only after callByLoadAseertsBundle has loaded the base tables.
    /// </summary>
    private MonoBehaviour mobj;
    private string funcName;
    public GameObject showPressIn;
    public BoxCollider disBox;
    public GameObject showPercent;
    /// <summary>
    /// Must be assigned before InitData is first polled, because theadToLoadData reports progress
    /// through it from its first line; it is set to null when loading finishes.
    /// </summary>
    public NavLoading ladingScript = null;

    /// <summary>
    /// Pause in seconds between loading steps, which spreads table parsing across many frames.
    /// </summary>
    private float theadTime = 0.05f;

    void OnEnable()
    {
    }

    public StateShow now;


    void Start()
    {
        // Assigned in Start, so code that reads mInstance earlier, such as another object's Awake,
        // sees no instance yet; GameData.IdtParent is the parent that JueXueMange.ShowJueXue
        // attaches its panel to.
        mInstance = this;
        GameData.IdtParent = idtParent;
    }


    void delegateForLoadBundleOk(AssetBundle bun)
    {
        this.callByLoadAseertsBundle();
    }

    /// <summary>
    /// Stores the callback target first because callByLoadAseertsBundle reads mobj and funcName
    /// only after its loads complete; isInitLoginData is set as soon as the coroutine starts, not
    /// when it finishes.
    /// </summary>
    public void doStartInit(MonoBehaviour obj, string func)
    {
        mobj = obj;
        funcName = func;
        IconManager.Init(); // 初始化图片

        isInitLoginData = true;
        this.StartCoroutine(this.callByLoadAseertsBundle());
    }

    private IEnumerator callByLoadAseertsBundle()
    {
        // Frees unused assets before the bundle is requested and waits for the unload to finish.
        AsyncOperation ays = Resources.UnloadUnusedAssets();
        yield return ays;
        string path = "WXQY/assets/data.gd";
        // The loop polls isDone every 0.05 seconds; a null result skips the wait, and the getData
        // calls below run at once.
        ResData data = ResManager.instance.getRes(path, 99999f);
        while (data != null)
        {
            if (data.isDone) break;
            yield return new WaitForSeconds(0.05f);
        }
        // After the bundle is done, the model, gate, gate path, market and message tables are read
        // in this fixed order, with the QuickLoadSystem and SceneManager initData calls between
        // them.
        ClientResData.initData(ResManager.getData("ModelTemplate"));

        QuickLoadSystem.getInstance().initData();
        SceneManager.getInstance().initData();
        GameData.initCensorshipData(ResManager.getData("GateTemplate"));
        GameData.InitGatePath(ResManager.getData("gatePathData"));
        GameData.InitSC(ResManager.getData("MarketTemplate"));
        GameData.InitMsgData(ResManager.getData("MessageTemplate"));
        ays = Resources.UnloadUnusedAssets();
        yield return ays;
        // Unity's bool test is false for a destroyed object, so a caller removed during loading
        // gets no callback.
        if (mobj)
        {
            mobj.StartCoroutine(funcName);
        }
        yield return 1;
    }

    /// <summary>
    /// Polled until it returns true; calls made while loading is still running do not start another
    /// theadToLoadData coroutine.
    /// </summary>
    public bool InitData()
    {
        // Once the coroutine has set isInitData, every later call returns true and takes no other
        // action.
        if (!isInitData && !isLoadingData)
        {
            isLoadingData = true;
            this.StartCoroutine(this.theadToLoadData());
        }
        return isInitData;
    }


    IEnumerator theadToLoadData()
    {
        // Each progress value is a random number inside a band that rises step by step, from
        // 0.01–0.05 here to 0.58–0.60 near the end; the bar never passes 0.60 in this method, and
        // several later steps reuse that same band.
        ladingScript.setProcessValue(UnityEngine.Random.Range(0.01f, 0.05f));
        yield return new WaitForSeconds(theadTime);

        GameData.initHeroData(ResManager.getData("HeroTemplate"));
        yield return new WaitForSeconds(theadTime);

        // GC.Collect is called between groups of tables to release parsing garbage before the next
        // group is read.
        System.GC.Collect();
        GameData.InitRobotHeroData(ResManager.getData("RobotHero"));
        yield return new WaitForSeconds(theadTime);

        ladingScript.setProcessValue(UnityEngine.Random.Range(0.06f, 0.1f)); 
        GameData.initData(ResManager.getData("BuildingUpgrade"));
        yield return new WaitForSeconds(theadTime);

        GameData.initSkillData(ResManager.getData("SkillTemplate"));
        yield return new WaitForSeconds(theadTime);

        GameData.initGoodsData(ResManager.getData("ItemTemplate"));
        yield return new WaitForSeconds(theadTime);

        System.GC.Collect();
        ladingScript.setProcessValue(UnityEngine.Random.Range(0.11f, 0.16f)); 
        yield return new WaitForSeconds(theadTime);
        GameData.InitTeXingData(ResManager.getData("HeroFeturesTemplate"));
        yield return new WaitForSeconds(theadTime);

        yield return new WaitForSeconds(theadTime);

        ladingScript.setProcessValue(UnityEngine.Random.Range(0.17f, 0.24f));
        System.GC.Collect();
        GameData.initExpData(ResManager.getData("Exp"));
        yield return new WaitForSeconds(theadTime);

        GameData.initJueXueData(ResManager.getData("GiftTemplate"));
        yield return new WaitForSeconds(theadTime);

        ladingScript.setProcessValue(UnityEngine.Random.Range(0.24f, 0.28f));
        GameData.InitJY(ResManager.getData("PurifiedGateTemplate"));
        yield return new WaitForSeconds(theadTime);

        yield return new WaitForSeconds(theadTime);

        ladingScript.setProcessValue(UnityEngine.Random.Range(0.29f, 0.32f));
        System.GC.Collect();

        yield return new WaitForSeconds(theadTime);
        GameData.InitIdtItems(ResManager.getData("IdtTemplate"));
        yield return new WaitForSeconds(theadTime);
        GameData.InitPlotItems(ResManager.getData("StoryTemplate"));
        yield return new WaitForSeconds(theadTime);

        ladingScript.setProcessValue(UnityEngine.Random.Range(0.32f, 0.35f));
        // The message panel is handed to GameData here, partway through loading, not in Start.
        GameData.MsgPanel = this.msgPanel;
        System.GC.Collect();
        GameData.initWorldBuildData(ResManager.getData("worldBuild"));
        ladingScript.setProcessValue(UnityEngine.Random.Range(0.36f, 0.38f));
        yield return new WaitForSeconds(theadTime);
        
        GameData.falseWarSayData(ResManager.getData("warSay"));
        yield return new WaitForSeconds(theadTime);
        GameData.InitSortName(ResManager.getData("SortNameTemplate"));

        yield return new WaitForSeconds(theadTime);


        ladingScript.setProcessValue(UnityEngine.Random.Range(0.4f, 0.45f));
        GameData.InitMonsterObject(ResManager.getData("GateMobTemplate"));
        System.GC.Collect();
        GameData.InitStrengthData(ResManager.getData("ItemStrengthTemplate"));
        yield return new WaitForSeconds(theadTime);

        GameData.InitFightRewardInfo(ResManager.getData("FightingWinReward"));

        ladingScript.setProcessValue(UnityEngine.Random.Range(0.45f, 0.48f));
        yield return new WaitForSeconds(theadTime);

        yield return new WaitForSeconds(theadTime);
        GameData.InitHeroLotteryData(ResManager.getData("GateRollTemplate"));

        ladingScript.setProcessValue(UnityEngine.Random.Range(0.49f, 0.53f));
        System.GC.Collect();
        yield return new WaitForSeconds(theadTime);

        GameData.InitRoleNameData(ResManager.getData("NameConfig"));
        GameData.InitPayData(ResManager.getData("Recharge"));
        ladingScript.setProcessValue(UnityEngine.Random.Range(0.54f, 0.58f));
        yield return new WaitForSeconds(theadTime);

        GameData.InitRewardSystemData(ResManager.getData("SystemRewardTemplate"));
        ladingScript.setProcessValue(UnityEngine.Random.Range(0.58f, 0.60f));

        GameData.InitVIPInfoData(ResManager.getData("VipTemplate"));
        System.GC.Collect();
        yield return new WaitForSeconds(theadTime);

        ladingScript.setProcessValue(UnityEngine.Random.Range(0.58f, 0.60f));
        GameData.InitChanelData(ResManager.getData("ChanelTemplate"));
        System.GC.Collect();
        yield return new WaitForSeconds(theadTime);

        ladingScript.setProcessValue(UnityEngine.Random.Range(0.58f, 0.60f));
        DiggerTempInfo.InitDiggerTempData(ResManager.getData("TreasureTemplate"));

        yield return new WaitForSeconds(theadTime);

        ladingScript.setProcessValue(UnityEngine.Random.Range(0.58f, 0.60f));
        GameData.InitBtnTypeData(ResManager.getData("BtnTypeTemplate"));

        yield return new WaitForSeconds(theadTime);

        ladingScript.setProcessValue(UnityEngine.Random.Range(0.58f, 0.60f));
        GameData.InitBulidingMethodData(ResManager.getData("BuildingMethodTemplate"));
        FunctionButtonSystem.InitFunctionData(ResManager.getData("ButtonOn"));
        WorldPathSystem.getInstance().initData();
        HeroWantedSystem.getInstance().initStaticData();
        yield return new WaitForSeconds(theadTime);

        ladingScript.setProcessValue(UnityEngine.Random.Range(0.58f, 0.60f));
        GameData.InitDuelRules(ResManager.getData("duelRules"));
        // The task table is loaded only while GameData.taskTemplateData is empty, so a later run
        // does not read it again.
        if (GameData.taskTemplateData.Count == 0)
        {
            GameData.InitTaskTemplateData(ResManager.getData("TaskTemplate"));
        }

        System.GC.Collect();
        yield return new WaitForSeconds(theadTime);

        ladingScript.setProcessValue(UnityEngine.Random.Range(0.58f, 0.60f));
        SkillUPGradeInfo.InitSkillUPGradeData(ResManager.getData("SkillUpgradeTemplate"));

        // demoBattle is optional: when getData yields no asset, warJson keeps its previous value.
        TextAsset text = ResManager.getData("demoBattle");
        if (text)
        {
            GameData.warJson = EEJsonCreator.parse(text.text);
        }
        System.GC.Collect();
        // Clears the same bundle path that callByLoadAseertsBundle requested, after the last
        // getData call in this method.
        ResManager.instance.clear("WXQY/assets/data.gd");
        Resources.UnloadUnusedAssets();

        // The flags are set last, so an InitData poll sees true only after every table above has
        // loaded.
        isInitData = true;
        isLoadingData = false;
        ladingScript = null;
        
    }

    /// <summary>
    /// Names queued here run on this GameManges, because Update passes them to its own Invoke; a
    /// name queued twice is invoked twice.
    /// </summary>
    public void useMothd(string mothdName)
    {
        this.mothd.Add(mothdName);
    }

    void Update()
    {
        int i = 0;
        // i stays 0: each pass removes the first entry, so Count shrinks until the queue is empty.
        // Example: with ["A","B"], A is removed and scheduled, then B, both within one Update.
        while (i < this.mothd.Count)
        {
            String method = (String) mothd[i];
            mothd.Remove(method);
            Invoke(method, 0.1f);
        }
    }

    public void ChangeStateShow(StateShow need)
    {
        // Records the requested state only when it differs from now; none of the switch cases
        // takes any action.
        if (need != now)
        {
            now = need;
            switch (now)
            {
                case StateShow.Login:
                    break;
                case StateShow.MainUI:
                    break;
                case StateShow.War:
                    break;
                default:
                    break;
            }
        }
    }
}

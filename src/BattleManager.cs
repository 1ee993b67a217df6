/*
 * Plays back a battle whose full course is already recorded in GameData.warJson. Start delays
 * loading, then initBattle parses the fighters and the per-round action list, creates one model
 * per fighter and mounts it in the formation, and schedules startBattle. Update then runs a
 * flag-driven state machine over mRoundIndex and mActIndex: showRound applies each round's opening
 * buffs, ActionObject sets up one action on the attacker's AnimationController, and endForGo,
 * endForAttack and endForAll apply that action's results and let Update move on. reStart replays
 * from the start and quikeGame applies every remaining HP change at once. Both end in onBattleEnd,
 * which opens the result screen, and GameOver then picks the next scene or panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Static fields carry data into the battle from outside; sResultData goes to the result screen at
/// the end and is checked again in GameOver, and GameOver clears sBattleExtraData on its normal
/// exit path.
/// </summary>
public class BattleManager : MonoBehaviour {

    /**被攻击的数据*/
    static public ResultDataBase sResultData;
    /**类型*/
    static public BattleType sBattleType;
    /**额外的数据*/ //缘分屋，第一次押镖(直接战斗)
    static public object sBattleExtraData;

    /// <summary>
    /// One entry per fighter, parsed from the "actinfo" array of GameData.warJson; ClearResource
    /// walks it again to release the same models.
    /// </summary>
    private WarHeroData[] mWarObjectData;

    /// <summary>
    /// Recorded rounds from the "battleInfo" array; each ProcessObject holds round-start buffs plus
    /// a roundInfo array of actions, indexed by mRoundIndex and mActIndex.
    /// </summary>
    private ProcessObject[] mBattleRoundsInfo;

    /// <summary>
    /// Copied from the first fighter entry. 1 also sets up the right-side panel; 3 skips SetLeft,
    /// never shows the skip button, enables the scripted lines in ActionObject and sends GameOver
    /// to hero selection.
    /// </summary>
    private int mBattleType;

    /**信息面板*/
    public WarMainUI mBattleMainUI;

    /**战斗是否开始*/
    private bool mIsStartBattle = false;
    /**照相机*/
    public GameObject mMainCamera;
    /**照相机原始坐标*/
    private Vector3 mCameraSavePos;

    /**攻击提示效果*/
    public TextAnimate mAngreEffect;

    /**队形*/
    public Formation mFormation;

    /**回合数UI*/
    public NumberTools mRoundUI;

    /**信息文件*/
    public TextAsset mBattleInfoText;

    /**再玩一次按钮*/
    public GameObject mRePlayBtn;
    /**跳过战斗按钮*/
    public GameObject mSkipBtn;

    /**退出战斗按钮，断线重连用*/
    public GameObject mContinueBtn;

    /**游戏管理器,主要控制buff动画和死人动画*/
    public BattleCameraController mBattleCameraCtrl;

    /**出屏时说话UI面板*/
    public Transform mTalkPanelParent;

    /**UICamera*/
    public Camera mUICamera;

    /**主体特效节点*/
    private Transform mEffectTrans;

    /**伤害状态UI*/
    public GameObject mTopState;

    /**对话状态UI*/
    public GameObject mSayText;

    /**伤害状态UI*/
    public GameObject mDamageObj;

    /// <summary>
    /// Scratch fields shared between the async load callbacks and initBattle: a callback writes the
    /// new fighter into temp and obj, and initBattle reads them after its wait loop, so only one
    /// model load may be pending at a time.
    /// </summary>
    private BattleObject obj;
    private GameObject hero;
    /// <summary>
    /// initBattle clears this before each async load, so a load that returns no object leaves it
    /// null and the fighter is skipped.
    /// </summary>
    private BattleObject temp;

    /**战斗对象集合*/
    private List<BattleObject> mBattleObjectSet = new List<BattleObject>();

    /**当前回合索引*/
    private int mRoundIndex = -1;
    /**当前行动索引*/
    private int mActIndex = -1;
    /**开始行动*/
    private bool mIsEndAct = true;

    /**开始回合开始*/
    private bool mIsEndRound = true;

    /**是否显示完回合了*/
    private bool mIsEndShowRound = true;

    /**已经初始化完返回特效*/
    public List<string> mInitedEffect = new List<string>();

    #region 开始
    private static string[] sBattleMapSet = { "battle_map002", "battle_map003", "battle_map004" };
    public static string sBattleMapName = "battle_map003";
    /// <summary>
    /// Maps a battle id to a map name, stores it in sBattleMapName and switches scene. btId 0 picks
    /// one of the three maps at random, and 1 to 3 select directly: btId 2 gives index 1,
    /// "battle_map003". Ids above the table length keep index 0.
    /// </summary>
    public static void changeToBattleMap(int btId)
    {
        int mapIndex = 0;
        if (btId <= sBattleMapSet.Length)
        {
            // Integer Random.Range(1, 1000) returns 1 to 999, and % 3 folds that to 0, 1 or 2.
            if (btId == 0)
            { mapIndex = Random.Range(1, 1000) % 3; }
            else
            { mapIndex = btId - 1; }
        }
        sBattleMapName = sBattleMapSet[mapIndex];
        SceneManager.getInstance().changeToScene("zj");
    }
    /// <summary>
    /// Completion callback for an async monster model load. parm holds what initBattle passed to
    /// createRes: the formation index, the ClientResData and the MonsterObject. isContinueLoadModel
    /// is set whether or not resObj arrived, so the wait loop in initBattle always resumes.
    /// </summary>
    void onLoadOKMonster(Object resObj, params System.Object[] parm)
    {
        int index = (int)parm[0];
        ClientResData rsData = parm[1] as ClientResData;
        MonsterObject tampMonster = parm[2] as MonsterObject;
        if (resObj != null)
        {
            hero = Instantiate(resObj) as GameObject;
            temp = hero.GetComponent<BattleObject>();
            temp.mResData = rsData;
            temp.mSex = tampMonster.sex;
            obj = temp;
            // Mounted at the fighter's formation index; initBattle sets the side and calls
            // InitData only after this callback returns.
            mFormation.mountObject(obj.gameObject, index);
        }
        isContinueLoadModel = true;
    }
    /// <summary>
    /// Same steps as onLoadOKMonster for a player hero, with sex taken from the HeroObject in
    /// parm[2].
    /// </summary>
    void onLoadOKHero(Object resObj, params System.Object[] parm)
    {
        int index = (int)parm[0];
        ClientResData rsData = parm[1] as ClientResData;
        HeroObject tampHero = parm[2] as HeroObject;
        if (resObj != null)
        {
            hero = Instantiate(resObj) as GameObject;
            temp = hero.GetComponent<BattleObject>();
            temp.mResData = rsData;
            temp.mSex = tampHero.sex;
            obj = temp;
            mFormation.mountObject(obj.gameObject, index);
        }
        isContinueLoadModel = true;
    }

    /// <summary>
    /// Same steps for a robot entry, whose parm[2] is a RobotObject.
    /// </summary>
    void onLoadOKRobot(Object resObj, params System.Object[] parm)
    {
        int index = (int)parm[0];
        ClientResData rsData = parm[1] as ClientResData;
        RobotObject tampHero = parm[2] as RobotObject;
        if (resObj != null)
        {
            hero = Instantiate(resObj) as GameObject;
            temp = hero.GetComponent<BattleObject>();
            temp.mResData = rsData;
            temp.mSex = Random.Range(0, 1);
            obj = temp;
            mFormation.mountObject(obj.gameObject, index);
        }
        isContinueLoadModel = true;
    }
    #endregion

    /// <summary>
    /// 重新开始
    /// </summary>
    public void reStart()
    {
        // Puts every fighter back in its opening state: visible, at full HP, at initial anger,
        // with no buffs, animation stopped and reset, and at local position zero. Left-side
        // fighters get unit scale and right-side ones are mirrored on x, the same split initBattle
        // applies to indices above 10.
        for (int i = 0; i < mBattleObjectSet.Count; ++i)
        {
            BattleObject tampObj = mBattleObjectSet[i];
            tampObj.gameObject.SetActive(true);
            tampObj.mCurHp = tampObj.mMaxHp;
            tampObj.mTopState.clearBuffs();
            tampObj.mTopState.SetHpPersent(1f);
            tampObj.mTopState.SetAngrePower(tampObj.mInitAngerPower);
            tampObj.mTopState.updateBuffs();
            tampObj.mAniController.stop();
            tampObj.mAniController.resetAnimation();
            tampObj.transform.localPosition = Vector3.zero;
            if (tampObj.mIsLeft)
            { tampObj.transform.localScale = Vector3.one; }
            else
            { tampObj.transform.localScale = new Vector3(-1f, 1f, 1f); }
            tampObj.mAniController.changeLayer(tampObj.gameObject, 8);
        }

        // Restores the culling mask that Start saved in AnimationController.mSaveCameraMask and
        // zeroes the shared shadow count, as Start did.
        Camera tampCamera = mMainCamera.GetComponent<Camera>();
        if (tampCamera != null)
        {
            tampCamera.cullingMask = AnimationController.mSaveCameraMask;
            AnimationController.mShadowCount = 0;
        }

        // Ends any running showRound, ActionObject or delayShowSkipBtn, and drops a pending
        // startBattle or onRealBattleEnd, so the old playback cannot change state after the reset.
        this.StopAllCoroutines();
        this.CancelInvoke();
        // These are the fields' starting values, so once startBattle runs, the next Update moves
        // mRoundIndex to 0 and shows round 1.
        mRoundIndex = -1;
        mActIndex = -1;
        mIsStartBattle = false;
        mIsEndAct = true;
        mIsEndRound = true;
        mIsEndShowRound = true;
        mMainCamera.transform.localPosition = mCameraSavePos;
        mRoundUI.gameObject.SetActive(false);

        // On a replay the skip button shows at once, without the delay delayShowSkipBtn adds on
        // the first play.
        mSkipBtn.SetActive(true);
        mRePlayBtn.SetActive(false);
        mContinueBtn.SetActive(false);
        // startBattle is called directly here, not invoked after a delay as in initBattle.
        startBattle();
    }
    /// <summary>
    /// 快速战斗
    /// </summary>
    public void quikeGame()
    {

        // Skips the animated playback. It resets every fighter as reStart does, then walks every
        // recorded round and writes its HP effects directly, and finally opens the result screen.
        for (int i = 0; i < mBattleObjectSet.Count; ++i)
        {
            BattleObject tampObj = mBattleObjectSet[i];
            tampObj.gameObject.SetActive(true);
            tampObj.mCurHp = tampObj.mMaxHp;
            tampObj.mTopState.clearBuffs();
            tampObj.mTopState.SetHpPersent(1f);
            tampObj.mTopState.SetAngrePower(tampObj.mInitAngerPower);
            tampObj.mTopState.updateBuffs();
            tampObj.mAniController.stop();
            tampObj.mAniController.resetAnimation();
            tampObj.transform.localPosition = Vector3.zero;
            if (tampObj.mIsLeft)
            { tampObj.transform.localScale = Vector3.one; }
            else
            { tampObj.transform.localScale = new Vector3(-1f, 1f, 1f); }
            tampObj.mAniController.changeLayer(tampObj.gameObject, 8);
        }

        Camera tampCamera = mMainCamera.GetComponent<Camera>();
        if (tampCamera != null)
        {
            tampCamera.cullingMask = AnimationController.mSaveCameraMask;
            AnimationController.mShadowCount = 0;
        }

        this.StopAllCoroutines();
        this.CancelInvoke();
        mRoundIndex = -1;
        mActIndex = -1;
        mIsStartBattle = false;
        mIsEndAct = true;
        mIsEndRound = true;
        mIsEndShowRound = true;
        mMainCamera.transform.localPosition = mCameraSavePos;
        mRoundUI.gameObject.SetActive(false);
        // The skip button is hidden instead of shown, and the replay and continue buttons are left
        // as they are.
        mSkipBtn.SetActive(false);
        mBattleCameraCtrl.resetCameraPos();

        // For each round, the round-start buffs are applied first, then each action in order
        // followed by that action's buffs. This is the order showRound and endForAttack follow
        // during animated playback.
        for (int j = 0; j < mBattleRoundsInfo.Length; ++j)
        {
            ProcessObject roundInfo = mBattleRoundsInfo[j];
            Buff[] tampBuffs = roundInfo.buff;
            if (tampBuffs != null)
            {
                for (int k = 0; k < tampBuffs.Length; ++k)
                {
                    Buff tempBuff = tampBuffs[k];
                    BattleObject tampWar = getBattleObjByIndex(tempBuff.target);
                    if (tampWar != null)
                    {
                        // Only buff types 1 to 4 change HP on this path; other types are ignored.
                        if (tempBuff.type >= 1 && tempBuff.type <= 4)
                        {
                            tampWar.changeHpNoDeathEffect(tempBuff.value);
                        }
                    }
                }
            }
            for (int n = 0; n < roundInfo.roundInfo.Length; ++n)
            {
                BattleInfo actInfo = roundInfo.roundInfo[n];
                BattleObject attacker = getBattleObjByIndex(actInfo.operateIndex);
                // The acting fighter is made visible and its HP is overwritten with the recorded
                // operatorHp before changeHp(0) runs, so each action starts from the stored figure
                // rather than the sum of earlier changes.
                attacker.gameObject.SetActive(true);
                attacker.mCurHp = actInfo.operatorHp;
                attacker.changeHp(0);
                for (int m = 0; m < actInfo.battleTargetInfos.Length; ++m)
                {
                    BattleTagInfo target = actInfo.battleTargetInfos[m];
                    BattleObject tagObj = getBattleObjByIndex(target.targetIndex);
                    // Targets lose the same cut value that endForAttack passes to changeHp, but
                    // through changeHpNoDeathEffect.
                    tagObj.changeHpNoDeathEffect(target.cut);
                }
                tampBuffs = actInfo.buffs;
                if (tampBuffs != null)
                {
                    for (int k = 0; k < tampBuffs.Length; ++k)
                    {
                        Buff tempBuff = tampBuffs[k];
                        BattleObject tampWar = getBattleObjByIndex(tempBuff.target);
                        if (tampWar != null)
                        {
                            if (tempBuff.type >= 1 && tempBuff.type <= 4)
                            {
                                tampWar.changeHpNoDeathEffect(tempBuff.value);
                            }
                        }
                    }
                }
            }
        }
        // Runs after the CancelInvoke above, so the delayed onRealBattleEnd it schedules is not
        // cancelled.
        onBattleEnd();
    }

    /// <summary>
    /// 重新打
    /// </summary>
    public void RsetGame()
    {
        // Replay entry point; it simply calls reStart.
        reStart();
    }
    /// <summary>
    /// Every async load callback sets this, on success or failure. initBattle clears it before each
    /// load and checks it once per frame.
    /// </summary>
    bool isContinueLoadModel = false;
    /// <summary>
    /// Lets GameOver run at most once per instance.
    /// </summary>
    bool isOver = false;
    /// <summary>
    /// 结束战斗
    /// </summary>
    public void GameOver()
    {
        // Routes the exit from the battle. Type 3 hands over to CreatePlayer's hero selection. A
        // return target of "GKXZ" destroys the fighters and opens stage selection in place. A
        // BattleResultNormalData with rs 1 and isEndStage plays the stage transition. Any other
        // case either reopens a pending panel or changes to GameData.warToScene.
        if (!isOver)
        {
            isOver = true;
            if (mBattleType == 3)
            {
                CreatePlayer mCreatePlayer = FindObjectOfType(typeof(CreatePlayer)) as CreatePlayer;
                if (mCreatePlayer)
                    mCreatePlayer.startSelectHero();
            }
            else
            {
                if (!string.IsNullOrEmpty(GameData.warToScene) && GameData.warToScene.Equals("GKXZ"))
                {
                    clearModleAndUI();
                    StageChooseSystem.getInstance().open(false);
                }
                else
                {
                    if (sResultData != null)
                    {
                        BattleResultNormalData resultData = sResultData as BattleResultNormalData;
                        if (resultData != null)
                        {
                            // This path returns before sBattleExtraData is cleared and passes
                            // resultData.toScene on to the GKGCManager created in
                            // createEndStageShow.
                            if (resultData.rs == 1 && resultData.isEndStage)
                            {
                                //这里播放过场动画
                                ResManager.createRes("WXQY/assets/ui/GuanKaGuoChang.ui", "uiRoot", "GUI/GuanKaGuoChang/prefab/uiRoot", createEndStageShow, resultData.toScene);
                                return;
                            }
                        }
                    }

                    sBattleExtraData = null;
                    // After a duel the pending panel request is left to MainUI.Start, back in the
                    // scene the duel started from, which shows the duel's result in its place.
                    if (ToolManager.CallBackOpenPanel != null && !DuelSystemInfo.isDuel)
                    {
                        ToolManager.OpenPrefabUI((BtnType)ToolManager.CallBackOpenPanel);
                        ToolManager.CallBackOpenPanel = null;
                    }
                    else
                        SceneManager.getInstance().changeToScene(GameData.warToScene);
                }
            }
        }
    }
    /// <summary>
    /// Callback for the stage transition UI. It parents the panel under GameData.IdtParent, resets
    /// its scale and position, gives GKGCManager the toScene string that GameOver passed as
    /// parm[0], and shows GameData.currPlotItem.
    /// </summary>
    void createEndStageShow(Object resObj, params System.Object[] parm)
    {
        if (resObj != null)
        {
            GameData.PlotPanel = Instantiate(resObj) as GameObject;
            GameData.PlotPanel.transform.parent = GameData.IdtParent.transform;
            GameData.PlotPanel.transform.localScale = Vector3.one;
            GameData.PlotPanel.transform.localPosition = Vector3.zero;
            GKGCManager exlGkgc = GameData.PlotPanel.GetComponent<GKGCManager>();
            if (exlGkgc)
            {
                exlGkgc.toScene = (string)parm[0];
                exlGkgc.Show(GameData.currPlotItem);
            }
        }
    }
    /// <summary>
    /// 开始战斗
    /// </summary>
    public void startBattle()
    {
        // Only raises the flag; Update stays idle until it is set and then starts from mRoundIndex
        // + 1, which is 0 after initBattle or a reset.
        mIsStartBattle = true;
    }
    /// <summary>
    /// Saves the main camera's culling mask in the shared AnimationController field so reStart and
    /// quikeGame can restore it, finds the effect parent node by name, hides both buttons, and
    /// starts asset loading 0.6 s later through Invoke.
    /// </summary>
    void Start()
    {
        QuickLoadSystem loader = QuickLoadSystem.getInstance();
        if (loader)
            loader.endLoad();
        Camera tampCamera = mMainCamera.GetComponent<Camera>();
        if (tampCamera != null)
        {
            AnimationController.mSaveCameraMask = tampCamera.cullingMask;
            AnimationController.mShadowCount = 0;
        }
        GameObject tampNode = GameObject.Find("effectTransNode");
        if (tampNode)
        {
            mEffectTrans = tampNode.transform;
        }
        mRePlayBtn.SetActive(false);
        mSkipBtn.SetActive(false);
        Invoke("asyncLoadResoource", 0.6f);
    }
    //异步加载资源
    public void asyncLoadResoource()
    {
        // StopAllCoroutines in reStart and quikeGame also stops this coroutine if it is still
        // loading.
        StartCoroutine("initBattle");
    }
    /// <summary>
    /// Builds the battle from GameData.warJson. Missing data, a missing camera or a missing UI logs
    /// an error and ends the coroutine, which leaves mIsStartBattle false so Update stays idle.
    /// Fighters are created one at a time; then the skip button timer starts and startBattle is
    /// invoked one second later.
    /// </summary>
    public IEnumerator initBattle()
    {
        if (mRoundUI)
        {
            mRoundUI.gameObject.SetActive(false);
        }
        mWarObjectData = WarHeroData.GetArray(GameData.warJson, "actinfo");
        if (mWarObjectData == null || mWarObjectData.Length == 0)
        {

            Debug.LogError(" 数据错误1!!!!!!!!!!!!");
            yield break;
        }
        mBattleRoundsInfo = ProcessObject.GetArray(GameData.warJson, "battleInfo");
        if (mBattleRoundsInfo == null || mBattleRoundsInfo.Length == 0)
        {
            Debug.LogError(" 数据错误2!!!!!!!!!!!!");
            yield break;
        }
        // Only the first entry's battleType is read.
        mBattleType = mWarObjectData[0].battleType;
        if (mMainCamera == null)
        {
            Debug.LogError(" 摄像机错误!!2!!!!!!!!!!!!");
            yield break;
        }
        // Saved so reStart and quikeGame can put the camera back.
        mCameraSavePos = mMainCamera.transform.localPosition;
        if (mBattleMainUI == null)
        {
            Debug.LogError(" mBattleMainUI错误!!2!!!!!!!!!!!!");
            yield break;
        }
        /**玩家*/
        if (mBattleType == 1)
        {
            // Type 1 sets up both side panels, type 3 neither, and any other type only the left
            // one.
            mBattleMainUI.SetRigth();
        }
        if (mBattleType != 3)
        {
            mBattleMainUI.SetLeft();
        }
        //先加载模型在加载特效
        bool canInitEffectFirst = false;
        for (int i = 0; i < mWarObjectData.Length; ++i)
        {
            WarHeroData data = mWarObjectData[i];
            // With disk resources, models load asynchronously through ResManager with a callback;
            // otherwise createBattleObject loads them synchronously from Resources.
            if (ResManager.sIsUseDiskResources)
            {
                // Indices below 10 are the left team; isSameTeam and the speech bubble alignment
                // use the same split.
                bool isLeft = data.index < 10;
                temp = null;
                bool isHero = false;
                if ((isLeft && mBattleType != 3) || 
                    (!isLeft && mBattleType == 1))
                {
                    isHero = true;
                }
                if (data.actorType == 2)
                {
                    MonsterObject tampMonster = GetMonster(data.pid);
                    // Only monsters whose isMaster is "1" are passed to the main UI for their
                    // side.
                    if (tampMonster.isMaster.Equals("1"))
                    {
                        mBattleMainUI.SetMonster(tampMonster, data.name, isLeft);
                    }
                    isContinueLoadModel = false;
                    ClientResData rsData = ClientResData.getClientRes(tampMonster.modeId);
                    // ClearResource rebuilds this same path to release the model.
                    string path = "WXQY/assets/model/HeroObject/" + rsData.modeName + ".model";
                    ResManager.createRes(path, rsData.modeName, string.Empty, onLoadOKMonster, data.index, rsData, tampMonster);
                    // Waits one frame at a time until the callback runs. Because the callback
                    // writes into shared fields, the next load must not start before this loop
                    // ends.
                    while (!isContinueLoadModel)
                    {
                        yield return null;
                    }
                }
                else if (data.actorType == 1)
                {
                    HeroObject tampHero = GetHero(data.pid);
                    isContinueLoadModel = false;
                    ClientResData rsData = ClientResData.getClientRes(tampHero.modeId);
                    string path = "WXQY/assets/model/HeroObject/" + rsData.modeName + ".model";
                    ResManager.createRes(path, rsData.modeName, string.Empty, onLoadOKHero, data.index, rsData, tampHero);
                    while (!isContinueLoadModel)
                    {
                        yield return null;
                    }
                }
                else if (data.actorType == 3)
                {
                    RobotObject tampHero = getRobot(data.pid.ToString());
                    isContinueLoadModel = false;
                    ClientResData rsData = ClientResData.getClientRes(tampHero.resId);
                    string path = "WXQY/assets/model/HeroObject/" + rsData.modeName + ".model";
                    ResManager.createRes(path, rsData.modeName, string.Empty, onLoadOKRobot, data.index, rsData, tampHero);
                    while (!isContinueLoadModel)
                    {
                        yield return null;
                    }
                }
                // temp is null if this actorType matched none of the branches above or the model
                // failed to load; such a fighter is skipped.
                if (temp == null)
                {
                    continue;
                }
                // Side, list membership and InitData are applied only after the callback has
                // mounted the model, so a skipped fighter never enters mBattleObjectSet.
                temp.mIsLeft = isLeft;
                mBattleObjectSet.Add(temp);
                temp.InitData(data, mTopState);
            }
            else
            {
                // Here createBattleObject has already added the fighter to mBattleObjectSet and
                // called InitData; the 0.05 s wait separates one instantiation from the next.
                obj = createBattleObject(data);
                mFormation.mountObject(obj.gameObject, data.index);
                yield return new WaitForSeconds(0.05f);
            }
            // obj holds the fighter just created, on either path.
            obj.mDamageObj = mDamageObj;
            obj.createShadow();
            // Indices above 10 are turned around by negating the x scale; reStart applies the same
            // rule through mIsLeft.
            if (data.index > 10)
            {
                Vector3 tampScale = obj.transform.localScale;
                tampScale.x = -tampScale.x;
                obj.transform.localScale = tampScale;
            }

            if (canInitEffectFirst)
            {
                obj.initEffects(mInitedEffect, mEffectTrans);
            }
        }

        // Type 3 never shows the skip button; other types show it only when delayShowSkipBtn
        // finishes.
        if (mBattleType == 3)
        {
            mSkipBtn.SetActive(false);
        }
        else
        {
            mSkipBtn.SetActive(false);
            StartCoroutine("delayShowSkipBtn");
        }
        // Reset before startBattle fires, so the first round step in Update lands on index 0.
        mRoundIndex = -1;
        mBattleCameraCtrl.setMainCamera(mMainCamera);
        // Invoked rather than called, so playback begins one second after loading finishes.
        Invoke("startBattle", 1f);
        yield return 1;
    }
    /// <summary>
    /// Shows the skip button after a wait that depends on VIP level: 10 s when there is no role or
    /// VIP is 0, otherwise the battleSkip seconds from VipInfos[vip]; for example, 5 s if that
    /// entry holds 5.
    /// </summary>
    private IEnumerator delayShowSkipBtn()
    {
        int second = 10;
        if (GameData.role != null && GameData.role.vip > 0)
        {
            VIPInfo info = GameData.VipInfos[GameData.role.vip];
            second = info.battleSkip;
        }

        yield return new WaitForSeconds((float)second);
        mSkipBtn.SetActive(true);
        yield return 1;
    }
    #region 展示
    /// <summary>
    /// Started by Update for each new round. It shows the round number, 1-based, for one second,
    /// resets every fighter's position and buff icons, and applies the round's opening buffs. It
    /// waits half a second if there were any, then hands control back to Update's action loop with
    /// mActIndex at -1.
    /// </summary>
    public IEnumerator showRound()
    {
        if (mIsStartBattle)
        {
            ProcessObject round = mBattleRoundsInfo[mRoundIndex];
            mRoundUI.gameObject.SetActive(true);
            mRoundUI.values = mRoundIndex + 1;
            yield return new WaitForSeconds(1f);
            mRoundUI.gameObject.SetActive(false);

            for (int i = 0; i < mBattleObjectSet.Count; ++i)
            {
                // Icons cleared here are added back from round.buff and then refreshed for every
                // fighter with updateBuffs.
                mBattleObjectSet[i].mAniController.resetPosition();
                mBattleObjectSet[i].mTopState.clearBuffs();
            }
            Buff[] buffs = round.buff;
            if (buffs != null)
            {
                int j = 0;
                int maxCount = buffs.Length;
                while (j < maxCount)
                {
                    Buff tempBuff = buffs[j++];
                    BattleObject buffWar = getBattleObjByIndex(tempBuff.target);
                    if (buffWar != null)
                    {
                        buffWar.mTopState.addBuff(tempBuff.type);
                        buffWar.createBuffDamage(tempBuff);
                    }
                }
            }
            for (int j = 0; j < mBattleObjectSet.Count; ++j)
            {
                mBattleObjectSet[j].mTopState.updateBuffs();
            }
            if (buffs != null && buffs.Length != 0)
            {
                yield return new WaitForSeconds(0.5f);
            }
            // Until this point the action branch of Update cannot run, because mIsEndShowRound was
            // cleared when the round started.
            mIsEndShowRound = true;
            mActIndex = -1;
            mIsEndAct = true;
        }
    }
    #endregion
    #region 行动
    /// <summary>
    /// Releases each fighter's model from the ResManager cache, using the same path rule as
    /// initBattle; entries whose actorType is not 1, 2 or 3 are left alone.
    /// </summary>
    public IEnumerator ClearResource()
    {
        for (int i = 0; i < mWarObjectData.Length; ++i)
        {
            WarHeroData data = mWarObjectData[i];
            if (data.actorType == 2)
            {
                MonsterObject tampMonster = GetMonster(data.pid);
                ClientResData rsData = ClientResData.getClientRes(tampMonster.modeId);
                string path = "WXQY/assets/model/HeroObject/" + rsData.modeName + ".model";
                ResManager.instance.clear(path);
            }
            else if (data.actorType == 1)
            {
                HeroObject tampHero = GetHero(data.pid);
                ClientResData rsData = ClientResData.getClientRes(tampHero.modeId);
                string path = "WXQY/assets/model/HeroObject/" + rsData.modeName + ".model";
                ResManager.instance.clear(path);
            }
            else if (data.actorType == 3)
            {
                RobotObject tampHero = getRobot(data.pid.ToString());
                ClientResData rsData = ClientResData.getClientRes(tampHero.resId);
                string path = "WXQY/assets/model/HeroObject/" + rsData.modeName + ".model";
                ResManager.instance.clear(path);
            }
        }
        yield return 1;
    }
    /// <summary>
    /// Plays one recorded action. It first waits for Resources.UnloadUnusedAssets and then 0.3 s,
    /// and shows any scripted lines in type 3 battles. It then configures the attacker's
    /// AnimationController with targets, per-target damage and damage type, start and stop
    /// positions and an animation name, and calls begin.
    /// </summary>
    public IEnumerator ActionObject()
    {
        if (mIsStartBattle)
        {
            AsyncOperation ays = Resources.UnloadUnusedAssets();
            yield return ays;
            yield return new WaitForSeconds(0.3f);
            BattleInfo actInfo = mBattleRoundsInfo[mRoundIndex].roundInfo[mActIndex];
            int round = mRoundIndex + 1;
            int ordrt = mActIndex;
            BattleObject userHero = getBattleObjByIndex(actInfo.operateIndex);
            BattleObject tagHero = null;
            // Scripted lines are keyed by the 1-based round and the 0-based action index, so the
            // first action of round 2 looks up [2][0]. Speakers are found by mId, not by formation
            // index.
            if (mBattleType == 3 && GameData.falseWarSay[1].ContainsKey(round) && GameData.falseWarSay[1][round].ContainsKey(ordrt))
            {
                List<WarSay> says = GameData.falseWarSay[1][round][ordrt];
                for (int i = 0; i < says.Count; i++)
                {
                    BattleObject sayObj = getBattleObjById(says[i].sayID);

                    if (sayObj != null)
                    {
                        GameObject heroStateUp = Instantiate(mSayText) as GameObject;
                        SayHill sayHill = heroStateUp.GetComponent<SayHill>();
                        sayHill.SetDestoyTime(3f);
                        sayHill.SetText(says[i].say, 0);
                        if (sayObj.mIndex < 10)
                        {
                            sayHill.SetArng();
                        }
                        heroStateUp.transform.parent = mTalkPanelParent;
                        Camera cam = mMainCamera.GetComponent<Camera>();
                        // The bubble sits under the UI camera, so mStatePoUpNode is projected to
                        // screen space with the main camera and back to world space with the UI
                        // camera, with z zeroed in between.
                        Vector3 po = cam.WorldToScreenPoint(sayObj.mStatePoUpNode.position);
                        po.z = 0f;
                        Vector3 wroldPo = mUICamera.ScreenToWorldPoint(po);
                        heroStateUp.transform.position = wroldPo;
                        heroStateUp.transform.localScale = Vector3.one;
                        // Each line holds up the action for 3 s, the same time the bubble is given
                        // before it is destroyed.
                        yield return new WaitForSeconds(3f);
                    }
                    else
                        Debug.Log("错误者ID：" + says[i].sayID);
                }
            }
            BattleObject attacker = getBattleObjByIndex(actInfo.operateIndex);
            AnimationController ani = attacker.mAniController;
            if (ani != null)
            {
                // Shared references are filled in only when missing, so a controller reused across
                // actions keeps its first assignment; the round and action indices are refreshed
                // every time.
                ani.mBattleObject = attacker;
                if (ani.mMainCamera == null)
                {
                    ani.mMainCamera = mMainCamera;
                }
                if (ani.mAngreEffect == null)
                {
                    ani.mAngreEffect = mAngreEffect;
                }
                if (ani.mManager == null)
                {
                    ani.mManager = this;
                }
                if (ani.mBattlrContrl == null)
                {
                    ani.mBattlrContrl = mBattleCameraCtrl;
                }
                ani.mActIndex = mActIndex;
                ani.mRoundIndex = mRoundIndex;
                ani.mDestTarget = new GameObject[actInfo.battleTargetInfos.Length];
                for (int inf = 0; inf < actInfo.battleTargetInfos.Length; ++inf)
                {
                    BattleTagInfo target = actInfo.battleTargetInfos[inf];
                    // The movement mode is overwritten for each target, so the last target
                    // decides. An ally with cut 0 sets isMove false and isRecureHpOrBuff true; any
                    // other target does the reverse.
                    if (target.cut == 0 && isSameTeam(target.targetIndex, attacker.mIndex))
                    {
                        ani.isMove = false;
                        ani.isRecureHpOrBuff = true;
                    }
                    else
                    {
                        ani.isMove = true;
                        ani.isRecureHpOrBuff = false;
                    }
                    BattleObject tarObj = getBattleObjByIndex(target.targetIndex);
                    ani.mDestTarget.SetValue(tarObj.gameObject, inf);
                    AnimationController tarAni = tarObj.mAniController;
                    if (tarAni != null)
                    {
                        tarAni.mBattleObject = tarObj;
                        tarAni.mManager = this;
                        // Damage and its display type are stored on the target's controller, keyed
                        // by the attacker's controller, so a later action by the same attacker
                        // replaces the earlier entry.
                        if (tarAni.mDamages.ContainsKey(ani))
                        {
                            tarAni.mDamages[ani] = target.cut1;
                        }
                        else
                        {
                            tarAni.mDamages.Add(ani, target.cut1);
                        }
                        // A critical hit wins over a dodge, and a dodge over plain damage: isCrit
                        // > 0 gives 2, otherwise isDodge > 0 gives 3, otherwise cut > 0 gives 1,
                        // and anything else gives 0.
                        int damagType = 0;
                        if (target.isCrit > 0)
                        {
                            damagType = 2;
                        }
                        else if (target.isDodge > 0)
                        {
                            damagType = 3;
                        }
                        else if (target.cut > 0)
                        {
                            damagType = 1;
                        }
                        else
                        {
                            damagType = 0;
                        }
                        if (tarAni.mDamageTypes.ContainsKey(ani))
                        {
                            tarAni.mDamageTypes[ani] = damagType;
                        }
                        else
                        {
                            tarAni.mDamageTypes.Add(ani, damagType);
                        }
                        if (tarAni.mTopHp == null)
                        {
                            tarAni.mTopHp = tarObj.mTopState;
                        }
                        tarAni.mMaxHp = tarObj.mMaxHp;
                        tarAni.mCurHp = tarObj.mCurHp;
                    }
                }
                // The stop point comes from getMoveEndPostion; the start point is the attacker's
                // own formation position.
                ani.mDestActionPos = getMoveEndPostion(actInfo.operateIndex, actInfo.battleTargetInfos);
                ani.mSrcActionPos = mFormation.getPosition(actInfo.operateIndex);
                ani.mIsEndAction = false;
                //action
                if (actInfo.skillSort == 1)
                {
                    // A skillSort of 1 always plays Attack. Other skills play Skill only when the
                    // model has a clip with that name.
                    ani.mEndMoveAnimate = "Attack";
                }
                else
                {
                    bool isMan = userHero.mSex == 1;
                    // The legacy Animation indexer returns null when no clip has that name. Such
                    // models fall back to Attack and show the skill's name as floating text above
                    // the attacker.
                    AnimationState state = ani.gameObject.animation["Skill"];

                    if (state == null)
                    {
                        string tampName = string.Empty;
                        tampName = GameData.skillData[actInfo.skillId].name;
                        ani.textName = tampName;
                        if (mAngreEffect)
                        {
                            mAngreEffect.setSide(attacker.mIndex < 10);
                            mAngreEffect.setBgColor(int.Parse(attacker.mResData.skillBackGround));
                            mAngreEffect.setText(tampName);
                            mAngreEffect.setRoleImg(attacker.mResData.banshenIcon);
                        }
                        GameObject heroStateUp = Instantiate(mSayText) as GameObject;
                        SayHill sayHill = heroStateUp.GetComponent<SayHill>();
                        sayHill.SetDestoyTime(0.9f);
                        sayHill.SetText(tampName, 1);
                        GameObject ob = Resources.Load("Fonts/fONT35") as GameObject;
                        sayHill.sayText.font = ob.GetComponent<UIFont>();
                        heroStateUp.transform.parent = attacker.mStatePoUpNode;
                        if (attacker.mIndex < 10)
                        {
                            sayHill.SetArng();
                            // Left-side fighters turn the text 270 degrees about y and right-side
                            // ones 90 degrees; SetArng is applied only on the left.
                            heroStateUp.transform.localRotation = Quaternion.Euler(new Vector3(0f, 270f, 0f));
                        }
                        else
                        {
                            heroStateUp.transform.localRotation = Quaternion.Euler(new Vector3(0f, 90f, 0f));
                        }
                        sayHill.sayText.transform.localPosition = new Vector3(-60f, 12f, 0f);
                        heroStateUp.transform.localPosition = new Vector3(0f, 3f, 0f);
                        heroStateUp.transform.localScale = new Vector3(0.05f, 0.05f, 1f);
                        ani.mEndMoveAnimate = "Attack";
                    }
                    else
                    {
                        string tampName = string.Empty;
                        tampName = GameData.skillData[actInfo.skillId].skillIconName;
                        ani.textName = tampName;
                        if (mAngreEffect)
                        {
                            mAngreEffect.setSide(attacker.mIndex < 10);
                            mAngreEffect.setBgColor(int.Parse(attacker.mResData.skillBackGround));
                            mAngreEffect.setText(tampName);
                            mAngreEffect.setRoleImg(attacker.mResData.banshenIcon);
                        }
                        ani.mEndMoveAnimate = "Skill";
                    }
                }
                ani.begin();
            }

            // Consecutive normal attacks by one team overlap. When the next action is a normal
            // attack by the same team, mIsEndAct is set here after 0.4 s and this controller's
            // mIsEndAction stays false. In every other case mIsEndAction is set true, and Update
            // waits for endForAll to set mIsEndAct.
            if (actInfo.skillSort == 1 && mActIndex + 1 < mBattleRoundsInfo[mRoundIndex].roundInfo.Length)
            {
                BattleInfo nextInfo = mBattleRoundsInfo[mRoundIndex].roundInfo[mActIndex + 1];
                if (isSameTeam(actInfo.operateIndex, nextInfo.operateIndex)
                    && nextInfo.skillSort == 1)
                {
                    yield return new WaitForSeconds(0.4f);
                    mIsEndAct = true;
                }
                else
                {
                    ani.mIsEndAction = true;
                }
            }
            else
            {
                ani.mIsEndAction = true;
            }
        }
    }
    /// <summary>
    /// Looks up the recorded action by round and action index and spawns the createEffectKE effect
    /// on each target whose cut2 is nonzero.
    /// </summary>
    public void endForGo(int roundIndex, int actIndex)
    {
        BattleInfo actInfo = mBattleRoundsInfo[roundIndex].roundInfo[actIndex];
        for (int inf = 0; inf < actInfo.battleTargetInfos.Length; ++inf)
        {
            BattleTagInfo target = actInfo.battleTargetInfos[inf];
            BattleObject tarObj = getBattleObjByIndex(target.targetIndex);
            //特效
            if (target.cut2 != 0)
            {
                tarObj.createEffectKE();
            }
        }
    }
    /// <summary>
    /// Applies one action's results in this order: attacker anger from operatorXp; for each target,
    /// the HP change cut, the createDamageKE effect when cut2 is nonzero, and anger from targetXp;
    /// then the action's buffs. quikeGame applies the same cut values without animation.
    /// </summary>
    public void endForAttack(int roundIndex, int actIndex)
    {
        BattleInfo actInfo = mBattleRoundsInfo[roundIndex].roundInfo[actIndex];
        BattleObject attacker = getBattleObjByIndex(actInfo.operateIndex);
        attacker.changeAnger(actInfo.operatorXp);

        for (int inf = 0; inf < actInfo.battleTargetInfos.Length; ++inf)
        {
            BattleTagInfo target = actInfo.battleTargetInfos[inf];
            BattleObject tarObj = getBattleObjByIndex(target.targetIndex);
            if (tarObj != null)
            {
                tarObj.changeHp(target.cut);
                //特效
                if (target.cut2 != 0)
                {
                    tarObj.createDamageKE(target.cut2);
                }
                tarObj.changeAnger(target.targetXp);
            }
        }
        Buff[] buffs = actInfo.buffs;
        if (buffs != null)
        {
            for (int i = 0; i < buffs.Length; ++i)
            {
                Buff tempBuff = buffs[i];
                BattleObject buffWar = getBattleObjByIndex(tempBuff.target);
                if (buffWar != null)
                {
                    // Unlike showRound, these icons are added without clearing first, so they join
                    // the round's icons until the next round clears them.
                    buffWar.mTopState.addBuff(tempBuff.type);
                    buffWar.createBuffDamage(tempBuff);
                    buffWar.mTopState.updateBuffs();
                }
            }
        }
    }
    /// <summary>
    /// Lets Update move to the next action only when isEndAct is true; a false call leaves
    /// mIsEndAct unchanged.
    /// </summary>
    public void endForAll(int roundIndex, int actIndex, bool isEndAct)
    {
        if (isEndAct)
        {
            mIsEndAct = true;
        }
    }
    #endregion
    #region 执行
    /// <summary>
    /// Runs each frame once mIsStartBattle is set. When a round has ended it advances mRoundIndex
    /// and either finishes the battle or starts showRound. After the round is shown, each time the
    /// current action ends it advances mActIndex and starts ActionObject.
    /// </summary>
    void Update()
    {
        if (!mIsStartBattle)
        {
            return;
        }
        if (mIsEndRound)
        {
            mIsEndRound = false;
            mRoundIndex++;
            // Past the last round, all playback stops and the result screen follows; with
            // mIsStartBattle false, later frames return at once.
            if (mRoundIndex >= mBattleRoundsInfo.Length)
            {
                mSkipBtn.SetActive(false);
                this.StopAllCoroutines();
                this.CancelInvoke();
                mIsStartBattle = false;
                onBattleEnd();
            }
            else
            {
                mIsEndShowRound = false;
                StartCoroutine("showRound");
            }

        }
        else if (mIsEndShowRound)
        {
            if (mIsEndAct)
            {
                mIsEndAct = false;
                mActIndex++;
                // An index past the round's action list ends the round. With 3 actions, indices 0,
                // 1 and 2 run and index 3 sets mIsEndRound; the next showRound then sets mIsEndAct
                // again.
                if (mActIndex >= mBattleRoundsInfo[mRoundIndex].roundInfo.Length)
                {
                    mIsEndRound = true;
                }
                else
                {
                    StartCoroutine("ActionObject");
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Clears each fighter's effects and destroys its GameObject immediately, with asset
    /// destruction allowed.
    /// </summary>
    private void clearModleAndUI()
    {
        for (int i = 0; i < mBattleObjectSet.Count; ++i)
        {
            mBattleObjectSet[i].mAniController.clearEffects();
            DestroyImmediate(mBattleObjectSet[i].gameObject, true);
        }
    }
    /// <summary>
    /// Synchronous counterpart of the disk load in initBattle. It instantiates the prefab at
    /// "HeroObject/" plus the model name, copies sex and ClientResData, records the side, adds the
    /// fighter to mBattleObjectSet and calls InitData. Unlike initBattle, it treats any actorType
    /// other than 1 or 2 as a robot.
    /// </summary>
    private BattleObject createBattleObject(WarHeroData data)
    {
        bool isLeft = data.index < 10;
        bool isHero = false;
        if ((isLeft && mBattleType != 3) ||
            (!isLeft && mBattleType == 1))
        {
            isHero = true;
        }
        GameObject tampObj = null;
        BattleObject battleObj = null;
        if (data.actorType == 2)
        {
            MonsterObject tampMonster = GetMonster(data.pid);
            if (tampMonster.isMaster.Equals("1"))
            {
                mBattleMainUI.SetMonster(tampMonster, data.name, isLeft);
            }
            tampObj = Instantiate(Resources.Load("HeroObject/" + ClientResData.getClientRes(tampMonster.modeId).modeName)) as GameObject;
            battleObj = tampObj.GetComponent<BattleObject>();
            battleObj.mSex = tampMonster.sex;
            battleObj.mResData = ClientResData.getClientRes(tampMonster.modeId);
        }
        else if (data.actorType == 1)
        {
            HeroObject tampHero = GetHero(data.pid);
            tampObj = Instantiate(Resources.Load("HeroObject/" + ClientResData.getClientRes(tampHero.modeId).modeName)) as GameObject;
            battleObj = tampObj.GetComponent<BattleObject>();
            battleObj.mResData = ClientResData.getClientRes(tampHero.modeId);
            battleObj.mSex = tampHero.sex;
        }
        else
        {
            RobotObject tampHero = getRobot(data.pid.ToString());
            tampObj = Instantiate(Resources.Load("HeroObject/" + ClientResData.getClientRes(tampHero.resId).modeName)) as GameObject;
            battleObj = tampObj.GetComponent<BattleObject>();
            battleObj.mResData = ClientResData.getClientRes(tampHero.resId);
            battleObj.mSex = Random.Range(0, 1);
        }
        battleObj.mIsLeft = isLeft;
        mBattleObjectSet.Add(battleObj);
        battleObj.InitData(data, mTopState);
        return battleObj;
    }
    private HeroObject GetHero(int id)
    {
        Debug.Log(id);
        return GameData.heroData2[id];
    }
    private MonsterObject GetMonster(int id)
    {
        return GameData.guaiWu[id];
    }
    private RobotObject getRobot(string id)
    {
        return GameData.robotData[id];
    }
    /// <summary>
    /// Linear search on mIndex, the value the recorded actions use as operateIndex and targetIndex;
    /// returns the first match, or null if none.
    /// </summary>
    private BattleObject getBattleObjByIndex(int index)
    {
        for (int i = 0; i < mBattleObjectSet.Count; ++i)
        {
            if (index == mBattleObjectSet[i].mIndex)
            {
                return mBattleObjectSet[i];
            }
        }
        return null;
    }
    /// <summary>
    /// The same search on mId, used for scripted speakers.
    /// </summary>
    private BattleObject getBattleObjById(int id)
    {
        for (int i = 0; i < mBattleObjectSet.Count; ++i)
        {
            if (id == mBattleObjectSet[i].mId)
            {
                return mBattleObjectSet[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Both indices above 10 or both below 10 count as one team: 3 and 7 are teammates, 3 and 12
    /// are not.
    /// </summary>
    private bool isSameTeam(int index1, int index2)
    {
        if ((index1 > 10 && index2 > 10) || (index1 < 10 && index2 < 10))
        {
            return true;
        }
        return false;
    }
    //获取动作停留的坐标
    private Vector3 getMoveEndPostion(int attakerIndex, BattleTagInfo[] targets)
    {
        // Chooses where the attacker stops. With one target it is the formation position at
        // targetIndex - 2, so target 13 gives position 11.
        if (targets == null)
        {
            return Vector3.zero;
        }
        if (targets.Length == 1)
        {
            return mFormation.getPosition(targets[0].targetIndex - 2);
        }
        // With two or three targets it starts from the lowest index minus 2. When their indices
        // mix odd and even, z moves by getHalfDisZ, up for an even lowest index and down for an
        // odd one. Targets 12 and 13 give position 10 plus the half distance; targets 12 and 14
        // give position 10 unchanged.
        if (targets.Length > 1 && targets.Length < 4)
        {

            bool isSanmiTeam = true;
            int firstIndex = targets[0].targetIndex;
            int firstRange = firstIndex % 2;
            for (int i = 1; i < targets.Length; i++)
            {
                int nextIndex = targets[i].targetIndex;
                if (firstRange != nextIndex % 2)
                {
                    isSanmiTeam = false;
                }
                if (firstIndex > nextIndex)
                {
                    firstIndex = nextIndex;
                }
            }
            Vector3 tampVec = mFormation.getPosition(firstIndex - 2);
            if (!isSanmiTeam)
            {
                if (firstIndex % 2 == 0)
                {
                    tampVec.z += mFormation.getHalfDisZ();
                }
                else
                {
                    tampVec.z -= mFormation.getHalfDisZ();
                }
            }
            return tampVec;
        }
        // With four or more targets the z shift is always applied, its direction set by the parity
        // of the lowest index.
        int firstTargetIndex = targets[0].targetIndex;
        for (int i = 1; i < targets.Length; i++)
        {
            int nextIndex = targets[i].targetIndex;
            if (firstTargetIndex > nextIndex)
            {
                firstTargetIndex = nextIndex;
            }
        }
        Vector3 tampVec1 = mFormation.getPosition(firstTargetIndex - 2);
        if (firstTargetIndex % 2 == 0)
        {
            tampVec1.z += mFormation.getHalfDisZ();
        }
        else
        {
            tampVec1.z -= mFormation.getHalfDisZ();
        }
        return tampVec1;
    }
    /// <summary>
    /// Both end paths lead here: the Update branch after the last round, and quikeGame. The result
    /// screen opens 0.5 s later with sResultData.
    /// </summary>
    public void onBattleEnd()
    {
        Invoke("onRealBattleEnd", 0.5f);
    }
    public void onRealBattleEnd()
    {
        BattleResultSystem.getInstance().open(sResultData);
    }
}

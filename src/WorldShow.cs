/*
 * Controls the world-map screen. Start wires back-references into the building loader, screen
 * switcher and main manager, shuts down stage resources and auto loading, and hooks
 * WorldPathSystem callbacks so each reached path point can shift the screen and the final point
 * enters the chosen building. Selecting a building through GetActVO shows the selection buttons
 * once the St mover stops; Send either enters immediately when already on the target point or
 * starts a path walk. It also refreshes digger icons and hoe counts and can send an act request.
 */
using UnityEngine;
using System;

public class WorldShow : ManagerBase
{
    public ActVO[] acts;
    public GameObject seletc;
    public int id;
    public MainMange mange;
    public static ActVO actId;
    public static int seleteId = 0;
    public GameObject DiggerWbc;
    public UILabel2[] wbcNum;
    public LoadBuildMange builds;
    public UnityEngine.GameObject main;
    public UnityEngine.GameObject leftAndRigth;
    public WroldChangeScreen screenChange;
    public UILabel2[] hoeCount;
    public GameObject diggerBtn;
    public GameObject hoeObj;
    public GameObject diggerIcon;

    void Start()
    {
        // Both scene lookups must succeed, because their results are dereferenced on the next
        // lines.
        builds = UnityEngine.Object.FindObjectOfType(typeof(LoadBuildMange)) as LoadBuildMange;
        builds.world = this;
        screenChange = UnityEngine.Object.FindObjectOfType(typeof(WroldChangeScreen)) as WroldChangeScreen;
        screenChange.UIMange = this;
        mange = GameData.mainMange;
        mange.worldMain = this;
        //stop world sence
        StageChooseSystem.getInstance().shutdownResource();
        //close auto load
        QuickLoadSystem.getInstance().endLoad();
        WorldPathSystem path = WorldPathSystem.getInstance();
        // Path callbacks and the starting screen are set only when a path system instance exists.
        if (path)
        {
            //show path
            path.mOnMoveAllEndCall = new WorldPathSystem.onMoveAllPathEnd(onMoveAllEnd);
            path.mOnMoveEndCall = new WorldPathSystem.onMovePathEnd(onMovePerEnd);
            path.initInWorld();

            //show screen
            if (CensorshipSet.isNewBuild == 1)
            {
                WorldBuild build = GameData.getBuildingById(UIState.nowBuildID);
                if (build != null)
                {
                    screenChange.X = build.actId - 1;
                }
            }
            else
            {
                screenChange.X = path.mCurScreenIndex;
            }
            // Invoke defers the camera move until after Start has finished rather than running it
            // inline.
            Invoke("delayMoveCamera", 0.0f);
        }
        SetDiggerBtn(GameData.role.isOpenBuild("20"));

        RoleItemSystem.getInstance().open();
        RoleItemSystem.getInstance().setShowBut = "shijie";
    }

    private void delayMoveCamera()
    {
        screenChange.MoveTo(screenChange.X);
    }

    void Update()
    {

    }

    /// <summary>
    /// Stores the chosen building id, swaps the selection buttons for the side arrows, then hands
    /// off to ShowUI.
    /// </summary>
    public void GetActVO(int idi)
    {
        if (id != idi)
        {
            id = idi;
        }
        if (seletc != null)
        {
            leftAndRigth.SetActive(true);
            seletc.SetActive(false);
        }
        Invoke("ShowUI", 0.01f);
    }

    public void ShowUI()
    {
        leftAndRigth.SetActive(false);

        // While St.nowMove is true, ShowUI reschedules itself every 0.01 s, so the buttons appear
        // only after movement stops.
        if (St.nowMove)
        {
            Invoke("ShowUI", 0.01f);
        }
        else
        {
            showButtons(true);
            GameData.ShowIdtPanel(3, 2);
        }
    }

    public void OnEnable()
    {
        LoadDataBase.currPanelBase = this;
        DiggerPanelInfo.SetDiggerGoodsName();
        // Requires at least three labels in hoeCount and three counts in DiggerPanelInfo.hoeCount.
        for (int i = 0; i < 3; i++)
        {
            DiggerPanelInfo.SetHoeCount(hoeCount[i], DiggerPanelInfo.hoeCount[i]);
        }

    }

    public void SetDiggerMap()
    {
        bool show = false;
        DiggerPanelInfo.SetDiggerGoodsName();
        // Entries from index 3 on are checked; the icon shows if any of those goods is held and
        // building "20" is open.
        for (int i = 3; i < DiggerPanelInfo.diggerGoodsName.Length; i++)
        {
            if (ToolManager.GetGoodsCount(DiggerPanelInfo.diggerGoodsName[i]) > 0)
            {
                show = true;
            }
        }
        diggerIcon.SetActive(show && GameData.role.isOpenBuild("20"));
    }

    public override void UpDataPanel(DataBase data)
    {
        base.UpDataPanel(data);
        int C = data.C;
        switch (C)
        {
            // Reply 700004 passes its JSON to CensorshipMange.GetGateVO; other codes get only the
            // base handling.
            case 700004:
                {
                    CensorshipMange.GetGateVO(data.Json, false, false);
                    break;
                }
        }
    }

    public void Send()
    {
        onButtonMove();
    }

    public void EnterBuliding()
    {
        // An id of 0 or less means no building is selected, which shows a toast instead.
        if (id > 0)
        {
            // Order: hide the panel, store the id globally, reset building clicks and the
            // selection UI, move St to the saved location, then open the stage chooser and close
            // other prefab UIs.
            GameData.HideIdtPanel();
            GameData.gateBuildId = id;
            seleteId = id;
            builds.resetOnClick();
            InivibelToast();
            St st = UnityEngine.Object.FindObjectOfType(typeof(St)) as St;
            if (st)
            {
                st.Move(WroldChangeScreen.lco);
            }

            StageChooseSystem.getInstance().open(true);
            ToolManager.ClosePrefabUI();
            ToolManager.CloseNoUnifiedPrefabUI();
        }
        else
        {
            Toast.ShowToast("未选中建筑");
        }
    }

    public void InitData()
    {
        RoleItemSystem.getInstance().updata = true;
    }

    public void SendAct()
    {
        if (actId != null)
        {
            // Request 700003 goes out only when an act is set and its isPass is not 2.
            if (actId.isPass != 2)
            {
                EEJson json = EEJsonCreator.createJson();

                json.setValue("c", 700003);
                json.setValue("actId", actId.actId);

                LoadDataBase.loadDataBase.SendData(new EmptyInfo(json));
            }
        }

    }

    public void InivibelToast()
    {
        leftAndRigth.SetActive(true);
        seletc.SetActive(false);
    }

    public void Inivisble()
    {
        main.SetActive(true);
    }


    public void CameraBack()
    {
        builds.resetOnClick();
        InivibelToast();

        St st = UnityEngine.Object.FindObjectOfType(typeof(St)) as St;
        if (st)
        {
            st.Move(WroldChangeScreen.lco);
        }
    }

    public void OnDisable()
    {


        // Clears the static act so a later SendAct does nothing until a new one is assigned.
        actId = null;
    }

    void OnDestroy()
    {
        if (mange != null)
        {
            mange.worldMain = null;
        }
    }

    /// <summary>
    /// Shortens a number with Chinese units by truncating, not rounding: nine or more digits drop
    /// eight and add 亿, five to eight digits drop four and add 万. For example 123456789 gives "1亿"
    /// and 56789 gives "5万".
    /// </summary>
    public string ChangeNo(int how)
    {
        string no = how.ToString();
        if (no.Length >= 9)
        {
            no = no.Substring(0, no.Length - 8);
            no += "亿";
        }
        else if (no.Length >= 5)
        {
            no = no.Substring(0, no.Length - 4);
            no += "万";
        }
        return no;
    }

    void showButtons(bool show)
    {
        // Reveals the selection panel and restarts its alpha tween and every child position tween
        // from the beginning.
        if (seletc != null && show)
        {
            seletc.SetActive(true);
            TweenAlphaAll ta = seletc.GetComponent<TweenAlphaAll>();
            if (ta)
            {
                ta.enabled = true;
                ta.Reset();
                ta.Play(true);
            }
            TweenPosition[] tpa = seletc.GetComponentsInChildren<TweenPosition>();
            if (tpa != null)
            {
                foreach (TweenPosition tp in tpa)
                {
                    if (tp)
                    {
                        tp.enabled = true;
                        tp.Reset();
                        tp.Play(true);
                    }
                }
            }
            GameData.ShowIdtPanel(4, 2);
        }

    }

    void onMovePerEnd(pathPointData data)
    {
        WorldPathSystem path = WorldPathSystem.getInstance();
        if (path)
        {
            //move screen ui by directin
            if ((data.parm == 2 && path.getDirection() == -1) || (data.parm == 3 && path.getDirection() == 1))
            {
                path.mCurScreenIndex = path.getNextScreenIndex();
                // The camera moves only when the screen index actually changes.
                if (screenChange.X != path.mCurScreenIndex)
                {
                    screenChange.X = path.mCurScreenIndex;
                    screenChange.MoveTo(screenChange.X);
                }
            }
            // Every reached point sends a WorldMoveMessage with "pathIndex,screenIndex", for
            // example "12,3".
            new WorldMoveMessage() { mLoc = path.mCurIndex.ToString() + "," + path.mCurScreenIndex.ToString() }.Send();
        }
    }

    void onMoveAllEnd(pathPointData data)
    {
        EnterBuliding();
    }

    void onButtonMove()
    {
        WorldPathSystem path = WorldPathSystem.getInstance();
        if (path)
        {
            // Already on the target point: enter at once. Otherwise walk there along the screen
            // path and reset the view; arrival fires onMoveAllEnd, which enters the building.
            if (CameraLook.sPathId == path.mCurIndex)
            {
                EnterBuliding();
            }
            else
            {
                path.moveByScreenPath(path.mCurScreenIndex, screenChange.X, CameraLook.sPathId);
                CameraBack();
            }
        }
    }

    public void ShowDiggerPanel()
    {
        // While building "20" is locked, shows message 190303 if it is defined and returns without
        // opening the panel.
        if (!GameData.role.isOpenBuild("20"))
        {
            if (GameData.MsgData.ContainsKey("190303"))
            {
                GameData.ShowMsgPanel(GameData.MsgData["190303"], string.Empty);
            }
            return;
        }
        ToolManager.OpenPrefabUI(BtnType.digger);
    }

    public void SetDiggerBtn(bool isOpen)
    {
        // The hoe display follows the open state, and the button image switches between the WB3
        // sprite when closed and WB when open.
        hoeObj.SetActive(isOpen);
        if (!isOpen)
        {
            diggerBtn.transform.FindChild("image").gameObject.GetComponent<UISprite>().spriteName = "NewUI_v001_SJ_WB3";
        }
        else
        {
            diggerBtn.transform.FindChild("image").gameObject.GetComponent<UISprite>().spriteName = "NewUI_v001_SJ_WB";
        }
    }
}

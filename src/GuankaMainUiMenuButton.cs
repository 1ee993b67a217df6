/*
 * Drives a wheel-shaped menu whose buttons sit on a rotating box. OnDrag sums vertical drag, and
 * OnPress on release turns a swipe into goUp or goDown; each of these steps the ring index,
 * relabels the buttons from ress via goTo, grows the new focus and shrinks the old, and turns the
 * box and both backgrounds by ang. Update counter-rotates every button so it stays upright.
 * shutDown opens or closes the wheel with scale tweens, and a finished close runs goZero. The
 * isStop flag allows one animation at a time, and SetNewBox shows a badge on the renwu entry from
 * GameData state.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuankaMainUiMenuButton : MonoBehaviour
{
    /// <summary>
    /// goUp and goDown do nothing while GameData.currIdtItem is set.
    /// </summary>
    public bool IsEnabled
    {
        get
        {
            return GameData.currIdtItem == null;
        }
    }

    public GameObject[] buttons;

    public GameObject buttonBox;

    public GameObject backGroud1;

    public GameObject backGroud2;

    /// <summary>
    /// Each entry is "iconSprite,textSprite", split on the comma in goTo; SetNewBox and
    /// gotoFunction match on the text sprite name.
    /// </summary>
    string[] ress = new string[] { "NewUI_v001_GK_shangcheng1,NewUI_v001_GK_shangcheng", "NewUI_v001_GK_renwu1,NewUI_v001_GK_renwu", "NewUI_v001_GK_shanzhuang1,NewUI_v001_GK_shanzhuang", "NewUI_v001_GK_huodong1,NewUI_v001_GK_huodong" };

    /// <summary>
    /// Index into ress of the entry shown at nowBtnIndex; goTo keeps it in 0..ress.Length-1.
    /// </summary>
    int nowSit = 0;
    /// <summary>
    /// Element of buttons that is offset 0 of the ring, kept in 0..buttons.Length-1 by the wrapping
    /// in goUp and goDown.
    /// </summary>
    int nowBtnIndex = 0;

    /// <summary>
    /// 72 degrees is one fifth of a turn, one step for each of the five buttons goZero sets.
    /// </summary>
    float ang = 72f;

    TweenRotation rt;
    TweenRotation rtBG1;
    TweenRotation rtBG2;

    TweenScale tsBG1;
    TweenScale tsBox;

    /// <summary>
    /// shutDown and the swipes set this false, and it turns true again when the background scale
    /// tween or the box rotation ends.
    /// Swipes and further toggles are ignored in between.
    /// </summary>
    bool isStop = true;

	// Use this for initialization
	void Start () {
        // Only the rotation tweens are made here; the scale tweens are added on first use in goUp,
        // goDown and shutDown.
        buttonBox.AddComponent<TweenRotation>();
        rt = buttonBox.GetComponent<TweenRotation>();

        backGroud1.AddComponent<TweenRotation>();
        backGroud2.AddComponent<TweenRotation>();
        rtBG1 = backGroud1.GetComponent<TweenRotation>();
        rtBG2 = backGroud2.GetComponent<TweenRotation>();

        nowSit = 0;
        nowBtnIndex = 0;
        goTo(0);
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(buttons.Length > 0 && buttonBox != null)
        {
            for(int i = 0; i < buttons.Length; i ++)
            {
                if(buttons[i] != null)
                {
                    // Cancels the box's z angle on each button: with the box at 72, a button's
                    // local rotation becomes -72, so its net angle is 0.
                    buttons[i].transform.localRotation = Quaternion.Euler(0f, 0f, -buttonBox.transform.localEulerAngles.z);
                }
            }
        }
	}
    //归0
    public void goZero()
    {
        // Resets nowBtnIndex and relabels from entry 0, then snaps the angles and scales:
        // buttons[1] is full size and the rest are 0.7. buttons needs at least five entries.
        nowBtnIndex = 0;
        goTo(0);
        // These angles are set directly, with no tween; backGroud2 keeps its angle.
        buttonBox.transform.localEulerAngles = new Vector3(0, 0, 0);
        backGroud1.transform.localEulerAngles = new Vector3(0, 0, 0);
        buttons[0].transform.localScale = new Vector3(0.7f, 0.7f, 1);
        buttons[1].transform.localScale = new Vector3(1f, 1f, 1);
        buttons[2].transform.localScale = new Vector3(0.7f, 0.7f, 1);
        buttons[3].transform.localScale = new Vector3(0.7f, 0.7f, 1);
        buttons[4].transform.localScale = new Vector3(0.7f, 0.7f, 1);

        SetNewBox();
    }
    
    //上移
    public void goUp()
    {
        // Needs the wheel open (box scale above 0.7), no animation running, and IsEnabled.
        if(isOpen() && isStop && IsEnabled)
        {
            isStop = false;
            // Wraps backward: 0 becomes buttons.Length-1.
            nowBtnIndex = nowBtnIndex - 1 < 0 ? buttons.Length -1 : nowBtnIndex -1;
            // From nowSit 0 this passes -1, which goTo maps to the last ress entry.
            goTo(nowSit -1);
            //放大变换
            int curTarget = (nowBtnIndex +1) % buttons.Length;
            TweenScale ts = buttons[curTarget].GetComponent<TweenScale>();
            if(ts == null)
            {
                buttons[curTarget].AddComponent<TweenScale>();
                ts = buttons[curTarget].GetComponent<TweenScale>();
            }
            ts.from.Set(0.7f,0.7f,1);
            ts.to.Set(1,1,1);
            ts.method = UITweener.Method.EaseOut;
            ts.duration = 0.5f;
            ts.Reset();
            ts.enabled = true;

            //缩小变换
            int curTarget2 = (nowBtnIndex + 2) % buttons.Length;
            TweenScale ts2 = buttons[curTarget2].GetComponent<TweenScale>();
            if(ts2 == null)
            {
                buttons[curTarget2].AddComponent<TweenScale>();
                ts2 = buttons[curTarget2].GetComponent<TweenScale>();
            }
            ts2.from.Set(1,1,1);
            ts2.to.Set(0.7f,0.7f,1);
            ts2.method = UITweener.Method.EaseOut;
            ts2.duration = 0.5f;
            ts2.Reset();
            ts2.enabled = true;

            //旋转BOX
            rt.from.z = buttonBox.transform.localEulerAngles.z;
            rt.to.z = buttonBox.transform.localEulerAngles.z - ang;
            rt.method = UITweener.Method.EaseOut;
            rt.duration = 0.5f;
            rt.animationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
            rt.Reset();
            // Only the box tween's finish clears isStop, so the next swipe waits for this
            // rotation.
            rt.onFinished = tweenOver;
            rt.enabled = true;


            //旋转背景
            rtBG1.from.z = backGroud1.transform.localEulerAngles.z;
            rtBG1.to.z = backGroud1.transform.localEulerAngles.z - ang;
            rtBG1.method = UITweener.Method.EaseOut;
            rtBG1.duration = 0.5f;
            rtBG1.animationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
            rtBG1.Reset();
            rtBG1.enabled = true;

            rtBG2.from.z = backGroud2.transform.localEulerAngles.z;
            rtBG2.to.z = backGroud2.transform.localEulerAngles.z + ang;
            rtBG2.method = UITweener.Method.EaseOut;
            rtBG2.duration = 0.5f;
            rtBG2.Reset();
            rtBG2.enabled = true;
        }
    }
    //下移
    public void goDown()
    {
        if(isOpen() && isStop && IsEnabled)
        {
            isStop = false;
            // Wraps forward: 4 becomes 0 with five buttons.
            nowBtnIndex = (nowBtnIndex +1 ) % buttons.Length;
            // goTo wraps by modulo, so nowSit 3 + 1 gives entry 0.
            goTo(nowSit + 1);
            //放大变换
            int curTarget = (nowBtnIndex + 1) % buttons.Length;
            TweenScale ts = buttons[curTarget].GetComponent<TweenScale>();
            if (ts == null)
            {
                buttons[curTarget].AddComponent<TweenScale>();
                ts = buttons[curTarget].GetComponent<TweenScale>();
            }
            ts.from.Set(0.7f, 0.7f, 1);
            ts.to.Set(1, 1, 1);
            ts.method = UITweener.Method.EaseOut;
            ts.duration = 0.5f;
            ts.Reset();
            ts.enabled = true;

            //缩小变换
            int curTarget2 = nowBtnIndex % buttons.Length;
            TweenScale ts2 = buttons[curTarget2].GetComponent<TweenScale>();
            if (ts2 == null)
            {
                buttons[curTarget2].AddComponent<TweenScale>();
                ts2 = buttons[curTarget2].GetComponent<TweenScale>();
            }
            ts2.from.Set(1, 1, 1);
            ts2.to.Set(0.7f, 0.7f, 1);
            ts2.method = UITweener.Method.EaseOut;
            ts2.duration = 0.5f;
            ts2.Reset();
            ts2.enabled = true;

            //旋转BOX
            rt.from.z = buttonBox.transform.localEulerAngles.z;
            // Turns +ang, opposite to goUp.
            rt.to.z = buttonBox.transform.localEulerAngles.z + ang;
            rt.method = UITweener.Method.EaseOut;
            rt.duration = 0.5f;
            rt.animationCurve = AnimationCurve.EaseInOut(0,0,1,1);
            rt.Reset();
            rt.onFinished = tweenOver;
            rt.enabled = true;

            //旋转背景
            rtBG1.from.z = backGroud1.transform.localEulerAngles.z;
            rtBG1.to.z = backGroud1.transform.localEulerAngles.z + ang;
            rtBG1.method = UITweener.Method.EaseOut;
            rtBG1.duration = 0.5f;
            rtBG1.animationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
            rtBG1.Reset();
            rtBG1.enabled = true;

            rtBG2.from.z = backGroud2.transform.localEulerAngles.z;
            rtBG2.to.z = backGroud2.transform.localEulerAngles.z - ang;
            rtBG2.method = UITweener.Method.EaseOut;
            rtBG2.duration = 0.5f;
            rtBG2.Reset();
            rtBG2.enabled = true;
        }
    }
    /// <summary>
    /// The button at offset i from nowBtnIndex shows ress entry (sene + i) wrapped. With five
    /// buttons and four entries, one entry appears twice: at index 0 and sit 0, buttons[0..4] show
    /// entries 0,1,2,3,0.
    /// </summary>
    public void goTo(int sene)
    {
        // Any negative value maps to the last entry; other values wrap by modulo.
        nowSit = sene < 0 ? ress.Length -1 : sene % ress.Length;
        for(int i = 0 ; i < buttons.Length; i ++)
        {
            int btnTarget = (i + nowBtnIndex) % buttons.Length;
            int tareget = (i + nowSit) % ress.Length;
            // Needs the child path button/SpriteIcon, and button/ImageText below. Part 0 is the
            // icon and part 1 the text sprite.
            buttons[btnTarget].transform.FindChild("button").FindChild("SpriteIcon").GetComponent<UISprite>().spriteName = ress[tareget].Split(',')[0];
            buttons[btnTarget].transform.FindChild("button").FindChild("ImageText").GetComponent<UISprite>().spriteName = ress[tareget].Split(',')[1];
        }
        // Must follow the relabel, because SetNewBox reads the text sprite names just set.
        SetNewBox();
    }

    /// <summary>
    /// onFinished of the closing box tween; it resets the wheel to its starting layout.
    /// </summary>
    void shutClose(UITweener tw)
    {
        goZero();        
    }
    //动作完成
    void tweenOver(UITweener tw)
    {
        // Reopens goUp, goDown and shutDown to input.
        isStop = true;
    }

    public bool isOpen()
    {
        bool b = false;
        // Open means box scale x above 0.7; shutDown tweens it between 0.3 and 1.
        if(buttonBox.transform.localScale.x > 0.7)
        {
            b = true;
        }
        return b;
    }

    /// <summary>
    /// Toggles the wheel: shrinks it when open, expands it otherwise. Nothing happens while another
    /// animation runs.
    /// </summary>
    public void shutDown()
    {
        if(isStop)
        {
            isStop = false;
            SetNewBox();
            // Both scale tweens are created together on the first call, so checking tsBG1 covers
            // tsBox too.
            if(tsBG1 == null)
            {
                backGroud1.AddComponent<TweenScale>();
                buttonBox.AddComponent<TweenScale>();
                tsBG1 = backGroud1.GetComponent<TweenScale>();
                tsBox = buttonBox.GetComponent<TweenScale>();
            }
            if(buttonBox.transform.localScale.x > 0.7)
            {
                // Closing: the background tween's finish restores isStop, and the box tween's
                // finish runs shutClose and so goZero.
                tsBG1.from.Set(457,420,1);
                tsBG1.to.Set(150,150,1);
                tsBG1.method = UITweener.Method.EaseOut;
                tsBG1.duration = .3f;
                tsBG1.onFinished = tweenOver;
                tsBG1.Reset();
                tsBG1.enabled = true;

                tsBox.from.Set(1, 1, 1);
                tsBox.to.Set(0.3f, 0.3f, 1);
                tsBox.method = UITweener.Method.EaseOut;
                tsBox.duration = 0.3f;
                // Set again on every close because the opening branch clears it.
                tsBox.onFinished = shutClose;
                tsBox.Reset();
                tsBox.enabled = true;
            }
            else
            {
                tsBG1.from.Set(150, 150, 1);
                tsBG1.to.Set(457, 420, 1);
                tsBG1.method = UITweener.Method.EaseOut;
                tsBG1.duration = .3f;
                tsBG1.animationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
                tsBG1.onFinished = tweenOver;
                tsBG1.Reset();
                tsBG1.enabled = true;

                tsBox.from.Set(0.3f, 0.3f, 1);
                tsBox.to.Set(1, 1 , 1);
                tsBox.method = UITweener.Method.EaseOut;
                tsBox.duration = 0.3f;
                tsBox.animationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
                // Cleared so a callback left from an earlier close does not run goZero after
                // opening.
                tsBox.onFinished = null;
                tsBox.Reset();
                tsBox.enabled = true;
                // Calls StartDown, which has an empty body, half a second later.
                Invoke("StartDown", 0.5f);
            }
        }
    }

    /// <summary>
    /// Only a button whose text sprite is the renwu entry can show the newBox badge; an empty name
    /// leaves the badge as it is, and any other name hides it.
    /// </summary>
    void SetNewBox()
    {
        for(int i = 0;i<buttons.Length;i++)
        {
            GameObject btn = buttons[i];
            bool isNew;
            string spName = btn.transform.FindChild("button").FindChild("ImageText").GetComponent<UISprite>().spriteName;
            switch(spName)
            {
                case "":
                break;
                case "NewUI_v001_GK_renwu":
                // Starts false, so the badge shows only when a branch below sets it.
                isNew = false;
                if (!GameData.role.isMaxOwz)
                {
                    isNew = true;
                    btn.transform.FindChild("newBox").FindChild("TextClip").GetComponent<UISprite>().spriteName = "NewUI_v001_GK_kysz";
                }
                else
                {
                    // Else the badge shows only when at least 10 heroes have position 0 and at
                    // least one hero with position above 0 is below ToolManager.GetMaxLevel().
                    if(new List<HeroObject>(GameData.heros).FindAll(x=>x.position == 0).Count >= 10)
                    {
                        if (new List<HeroObject>(GameData.heros).FindAll(x => x.position > 0 && x.level < ToolManager.GetMaxLevel()).Count > 0)
                        {
                            isNew = true;
                            btn.transform.FindChild("newBox").FindChild("TextClip").GetComponent<UISprite>().spriteName = "NewUI_v001_GK_kjxcg";
                        }
                    }
                }
                // The flash state follows the same value as the badge.
                GameData.SetBtnFlash(btn, isNew);
                btn.transform.FindChild("newBox").gameObject.SetActive(isNew);
                break;
                default:
                btn.transform.FindChild("newBox").gameObject.SetActive(false);
                break;
            }
        }
    }
    public void StartDown()
    {
        
    }

    /// <summary>
    /// Vertical drag summed since the press; OnPress clears it on release.
    /// </summary>
    private float deltaTotal = 0;
    /// <summary>
    /// Track the amount of drag that occurs.
    /// </summary>

    public void OnDrag(Vector2 delta)
    {
        deltaTotal += delta.y;
    }
    /// <summary>
    /// Start or end the dragging process.
    /// </summary>

    public void OnPress(bool press)
    {
        if (!press)
        {
            // The threshold is 5: a total of 12 calls goUp, -8 calls goDown, and 3 does nothing.
            if (deltaTotal > 5)
            {
                //上划
                goUp();
            }
            else if (deltaTotal < -5)
            {
                //下划
                goDown();
            }
            // Cleared on every release, swipe or not.
            deltaTotal = 0;
        }
    }
    /// <summary>
    /// Opens the function for a text sprite name from ress. BtnCountdown.DestroyBtn runs before any
    /// check, even when a locked check returns early.
    /// </summary>
    public void gotoFunction(string spriteName)
    {
        BtnCountdown.DestroyBtn();
        switch (spriteName)
        {
            case "NewUI_v001_GK_shangcheng":
                if(!GameData.role.isOpenBuild("5"))
                {
                    GameData.ShowMsgPanel(GameData.MsgData["100012"], "1|0");
                    return;
                }
                // Stores the current scene name in StoreMang.toScen before loading "DJSC".
                StoreMang.toScen = SceneManager.curScene.sceneName;
                NavLoading.NavToSceneByMiniLoad("DJSC");
                break;
            case "NewUI_v001_GK_renwu":
                GameData.HideIdtPanel();
                ToolManager.OpenPrefabUI(BtnType.JoinFight);
                break;
            case "NewUI_v001_GK_shanzhuang":
                if (!GameData.role.isOpenBuild("6"))
                {
                    GameData.ShowMsgPanel(GameData.MsgData["100012"], "1|0");
                    return;
                }
                // Sends a request with "c" 200003 wrapped in ToShanZhuangInfo.
                EEJson callbackJson = EEJsonCreator.createJson();
                callbackJson.setValue("c", 200003);
                LoadDataBase.loadDataBase.SendData(new ToShanZhuangInfo(callbackJson));
                break;
            case "NewUI_v001_GK_huodong":
                if (!GameData.role.isOpenBuild("11"))
                {
                    // The message shows only when key "100016" exists; the other branches index
                    // MsgData["100012"] directly.
                    if (GameData.MsgData.ContainsKey("100016"))
                    {
                        GameData.ShowMsgPanel(GameData.MsgData["100016"], string.Empty);
                    }   
                    return;
                }	
                HeroWantedSystem panel = HeroWantedSystem.getInstance();
                if (panel != null)
                {
                    panel.open();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Sets UIState.bigScens to 1 and loads "shanZhuang" only when "rs" is 1; any other value does
    /// nothing.
    /// </summary>
    public void CallBackLoadHome(EEJson json)
    {
        if (json.getInt("rs") == 1)
        {
            UIState.bigScens = 1;
            NavLoading.NavToScene("shanZhuang", false);
        }
    }
}

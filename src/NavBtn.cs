/*
 * Handles navigation button clicks and loads UI panels only when they are first needed. NavBtnItem
 * records which button and panel index own the panel loaded for a group, and the static currPanel
 * maps each group to that record. OnMouseDown acts by navType: it switches sub-panels of
 * navPanelBase, loads a scene, hides or destroys navPanelBase, or, for showPanel, loads a prefab
 * through ResManager.createRes. That call's callback, creteUI, instantiates the prefab, registers
 * it in currPanel and navPanelBase.panels and shows it. DestroyCurrPanel and DestroyAllPanel tear
 * panels down and release their resources by the uiPath kept on DestroyPrefabUIManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class NavBtnItem
{
    private int navNum;
    public int NavNum
    {
        get { return navNum; }
        set { navNum = value; }
    }
    private GameObject panel;
    public GameObject Panel
    {
        get { return panel; }
        set { panel = value; }
    }
    private NavBtn navBtn;
    public NavBtn NavBtn
    {
        get { return navBtn; }
        set { navBtn = value; }
    }
}
public class NavBtn : MonoBehaviour
{
    /// <summary>
    /// Keyed by group and holds at most one loaded panel per group; creteUI replaces the record
    /// when a group loads again.
    /// </summary>
    public static Dictionary<int, NavBtnItem> currPanel = new Dictionary<int, NavBtnItem>();

    public static NavBtnItem currNavPanel = null;
    public NavPanelBase navPanelBase;
    public int navNum;
    public string navName;
    public NavType navType;
    public GameObject[] sprite;
    /// <summary>
    /// Set while this button's panel loads so that further clicks do not start a second load;
    /// creteUI and DestroyCurrPanel clear it.
    /// </summary>
    public bool isLoading;
    /// <summary>
    /// 每个按钮都有一个属于自己的组，组的作用是用来控制最外层的面板是否清除，以及是否重载
    /// </summary>
    public int group;

    public string panelPath;
    /// <summary>
    /// 标识已经点击一个按钮，以避免所有按钮连点
    /// </summary>
    private bool isClick;
    /// <summary>
    /// 是否是销毁已经卸载的Panel
    /// </summary>
    public static bool IsDestroyPanel = true;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnMouseDown()
    {
        switch (navType)
        {
            case NavType.toPanel:
                Debug.Log(this.gameObject.name);
                // Buttons are gated by GameObject name: each listed name needs its build id to
                // pass GameData.role.isOpenBuild, or message 100012 shows instead. Names not
                // listed are never blocked.
                if ((this.gameObject.name.Equals("EquipBtn")&&!GameData.role.isOpenBuild("4"))
                    ||(this.gameObject.name.Equals("ZhuanSheng")&&!GameData.role.isOpenBuild("16"))
                    || (this.gameObject.name.Equals("ChuanGongBtn") && !GameData.role.isOpenBuild("3"))
                    || (this.gameObject.name.Equals("BeiBaoBut") && !GameData.role.isOpenBuild("18"))
                    || (this.gameObject.name.Equals("XiLian") && !GameData.role.isOpenBuild("19"))
                    || (this.gameObject.name.Equals("JSTXBut") && !GameData.role.isOpenBuild("9")))
                {
                    GameData.ShowMsgPanel(GameData.MsgData["100012"], "1|0");
                }
                else
                {
                    if (navPanelBase != null)
                    {
                        navPanelBase.NavNextPanel(navNum);
                    }
                    break;
                }
                break;
            case NavType.toSecen:
                if (navName != null && navName.Length > 0)
                {
                    NavLoading.NavToScene(navName, false);
                }
                break;
            case NavType.closePanel:
                if (navPanelBase != null)
                {
                    navPanelBase.gameObject.SetActive(false);
                }
                break;
            case NavType.destroyPanel:
                if (navPanelBase != null)
                {
                    DestroyObject(navPanelBase.gameObject);
                }
                break;
            case NavType.showPanel:
                // A repeat click is ignored while isClick is set if this group's loaded panel
                // already belongs to this button's navNum.
                if (isClick && currPanel.ContainsKey(group))
                {
                    if (currPanel[group].NavNum == navNum)
                    {
                        return;
                    }
                }
                Debug.Log(this.gameObject.name);
                if ((this.gameObject.name.Equals("EquipBtn") && !GameData.role.isOpenBuild("4"))
                    || (this.gameObject.name.Equals("ZhuanSheng") && !GameData.role.isOpenBuild("16"))
                    || (this.gameObject.name.Equals("ChuanGongBtn") && !GameData.role.isOpenBuild("3"))
                    || (this.gameObject.name.Equals("BeiBaoBut") && !GameData.role.isOpenBuild("18"))
                    || (this.gameObject.name.Equals("XiLian") && !GameData.role.isOpenBuild("19"))
                    || (this.gameObject.name.Equals("JSTXBut") && !GameData.role.isOpenBuild("9")))
                {
                    GameData.ShowMsgPanel(GameData.MsgData["100012"], "1|0");
                    // A blocked click also resets every pending NavPanelBase.NavLevel entry to 0.
                    NavPanelBase.NavLevel = new int[10];
                }
                else
                {
                    isClick = true;
                    // ResetIsClick clears isClick after 0.5 s.
                    Invoke("ResetIsClick", 0.5f);
                    // A panel already loaded at navNum is simply shown; otherwise a load starts,
                    // unless one is already running for this button.
                    if (navPanelBase.panels[navNum] != null)
                    {
                        navPanelBase.NavNextPanel(navNum);
                    }
                    else if (!isLoading)
                    {
                        isLoading = true;
                        NavPanelBase target = navPanelBase;
                        // With IsDestroyPanel set, every panel loaded under the same navPanelBase
                        // is destroyed and its resource released. All groups in currPanel are also
                        // forgotten before the new prefab is requested.
                        if (IsDestroyPanel)
                        {
                            for (int i = 0; i < target.panels.Length; i++)
                            {
                                if (target.panels[i] != null)
                                {
                                    GameObject waitForDestory = target.panels[i].gameObject;
                                    target.panels[i] = null;
                                    string path = string.Empty;
                                    DestroyPrefabUIManager dm = waitForDestory.GetComponent<DestroyPrefabUIManager>();
                                    // The uiPath is read before DestroyImmediate because the
                                    // component is destroyed with the object.
                                    waitForDestory.transform.parent = null;
                                    if (dm != null)
                                    {
                                        path = dm.uiPath;
                                    }
                                    DestroyImmediate(waitForDestory, true);
                                    DestroyPrefabUIManager.DestroyRes(path);
                                    target.panels[i] = null;
                                }
                            }
                            currPanel.Clear();
                            Resources.UnloadUnusedAssets();
                        }

                        // Only the last path segment is used, so a panelPath of Hero/HeroPanel
                        // gives hostName HeroPanel and url WXQY/assets/ui/HeroPanel.ui.
                        string[] array = panelPath.Split('/');
                        string hostName = array[array.Length - 1];
                        string url = "WXQY/assets/ui/" + hostName+".ui";
                        // The extra arguments reach creteUI as parm: parm[0] is
                        // sprite[3].transform as parent, parm[1] is this button and parm[2] is the
                        // url saved as uiPath. sprite therefore needs at least four entries here.
                        ResManager.createRes(url, hostName, panelPath, new onCreateOK(creteUI), sprite[3].transform,this,url);
                    }
                }
                break;
            default:
                break;
        }
    }
    public static void creteUI(UnityEngine.Object resObj, params object[] parm)
    {
        if (resObj)
        {

            // The instance gets unit scale and zero local position under its new parent;
            // DestroyPrefabUIManager records its url so that teardown can release the resource.
            GameObject tmp = Instantiate(resObj) as GameObject;
            tmp.transform.parent = parm[0] as Transform;
            tmp.transform.localScale = Vector3.one;
            tmp.transform.localPosition = new Vector3();
            tmp.SetActive(true);
            DestroyPrefabUIManager dm = tmp.AddComponent<DestroyPrefabUIManager>();
            if (dm != null)
            {
                dm.uiPath = parm[2].ToString();
            }

            // The group's record is replaced if the group already has a panel registered.
            currPanel[((NavBtn)parm[1]).group] = new NavBtnItem()
            {
                NavBtn = (NavBtn)parm[1],
                NavNum = ((NavBtn)parm[1]).navNum,
                Panel = tmp
            };

            NavPanelBase npb = tmp.GetComponent<NavPanelBase>();
            if (npb != null)
            {
                // panelParent links the new panel back to the NavPanelBase that owns the button.
                npb.panelParent = ((NavBtn)parm[1]).navPanelBase;
            }

            NavPanelBase tNavPanelBase = ((NavBtn)parm[1]).navPanelBase;
            tNavPanelBase.panels[((NavBtn)parm[1]).navNum] = npb;
            // Stores the panel at index navNum and shows it, which also selects the matching
            // button. Clearing isLoading lets this button load again after a teardown.
            tNavPanelBase.NavNextPanel(((NavBtn)parm[1]).navNum);
            ((NavBtn)parm[1]).isLoading = false;
        }

    }
    /// <summary>
    /// 设置按钮按下状态
    /// </summary>
    /// <param name="isSelect"></param>
    public void Selected(bool isSelect)
    {
        // Needs at least two sprites: sprite[1] is the pressed look and sprite[0] the normal one.
        if (sprite == null || sprite.Length < 2)
        {
            return;
        }
        sprite[1].SetActive(isSelect);
        sprite[0].SetActive(!isSelect);
    }
    /// <summary>
    /// 将组下的面板销毁
    /// </summary>
    /// <param name="group"></param>
    public static void DestroyCurrPanel(int? group = null)
    {
        // With a group, first recurses into each positive group number listed on the panel's
        // NavPanelBase, then deselects the owning button, clears its isLoading and destroys the
        // panel. With null, currPanel is only emptied and nothing is destroyed. Both paths reset
        // currNavPanel and unload unused assets.
        if (group != null)
        {
            if (currPanel.ContainsKey((int)group))
            {
                GameObject waitForDestory = currPanel[(int)group].Panel;
                NavPanelBase npb = waitForDestory.GetComponent<NavPanelBase>();
                if (npb != null && npb.group != null && npb.group.Length > 0)
                {

                    for (int j = 0; j < npb.group.Length; j++)
                    {
                        if (npb.group[j] > 0)
                        {
                            DestroyCurrPanel(npb.group[j]);
                        }
                    }
                }
                currPanel[(int)group].Panel = null;
                currPanel[(int)group].NavBtn.Selected(false);
                currPanel[(int)group].NavBtn.isLoading = false;
                // The entry is removed before the destroy, so a group reached a second time
                // through the nesting fails the ContainsKey check and is skipped.
                currPanel.Remove((int)group);

                string path = string.Empty;
                DestroyPrefabUIManager dm = waitForDestory.GetComponent<DestroyPrefabUIManager>();
                if (dm != null)
                {
                    path = dm.uiPath;
                }
                DestroyImmediate(waitForDestory, true);
                DestroyPrefabUIManager.DestroyRes(path);
            }
        }
        else
        {
            currPanel.Clear();
        }
        currNavPanel = null;
        Resources.UnloadUnusedAssets();
    }
    /// <summary>
    /// 销毁所有的面板
    /// </summary>
    public static void DestroyAllPanel()
    {
        // The loop changes only each record's Panel property, so the dictionary is not altered
        // while enumerated and is cleared afterwards. Unity's bool test skips panels that are null
        // or already destroyed, and buttons are not deselected here.
        foreach (KeyValuePair<int, NavBtnItem> item in currPanel)
        {
            GameObject waitForDestory = currPanel[item.Key].Panel;
            currPanel[item.Key].Panel = null;
            if (waitForDestory)
            {
                string path = string.Empty;
                DestroyPrefabUIManager dm = waitForDestory.GetComponent<DestroyPrefabUIManager>();
                if (dm != null)
                {
                    path = dm.uiPath;
                }
                DestroyImmediate(waitForDestory);
                DestroyPrefabUIManager.DestroyRes(path);

            }
        }
        currPanel.Clear();
        Resources.UnloadUnusedAssets();
    }
    /// <summary>
    /// Called by name through Invoke, so renaming it breaks the reset of the click guard.
    /// </summary>
    public void ResetIsClick()
    {
        isClick = false;
    }

}

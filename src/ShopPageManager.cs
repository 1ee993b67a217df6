/*
 * Runs the shop window: a row of top buttons picks one of three pages, and a column of left
 * buttons picks a tab within that page. Start requests gift type data, wires both button sets,
 * selects the top button given by NavPanelBase.NavLevel[0] and shows that page. Each page is
 * loaded on first use through ResManager.createRes and cached in mPageObj; after that it is only
 * shown or hidden. Left clicks are forwarded through mLeftSelectCall to the shown page's onButton.
 */
using UnityEngine;
using System;

public class ShopPageManager : ManagerBase {
    public SwitchButton[] mTopButton;
    public SwitchButton[] mLeftButton;
    public Transform mContentNode;
    /// <summary>
    /// Set to the shown page's onButton. It stays null until a page exists, and until then left
    /// clicks only restyle the buttons.
    /// </summary>
    private SwitchButton.onSelectFunc mLeftSelectCall;
    /// <summary>
    /// Updated before a load starts, so creteUI can tell whether its page is still the one wanted.
    /// </summary>
    public int mCurShowPageIndex = 0;
    public GameObject[] mPageObj = new GameObject[3];

    /// <summary>
    /// Registers itself with LoadDataBase each time it is enabled.
    /// </summary>
    void OnEnable() {
        LoadDataBase.profilerPanel = this;
    }

    /// <summary>
    /// Destroys the cached page objects with asset destruction allowed, which DestroyImmediate's
    /// second argument permits.
    /// </summary>
    public override void clearRes() {
        foreach (GameObject obj in mPageObj) {
            if (obj != null) {
                Debug.Log("销毁资源~~~~~~~~~~~~~" + obj.name);
                DestroyImmediate(obj, true);
            }
        }
    }

    /// <summary>
    /// Releases the three resources that showPage may have loaded.
    /// </summary>
    void OnDestroy() {
        ResManager.instance.clear("WXQY/assets/ui/shopItems.ui");
        ResManager.instance.clear("WXQY/assets/ui/shopPresent.ui");
        ResManager.instance.clear("WXQY/assets/ui/shopRecharge.ui");
    }

    void Start() {
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 900003);
        // The requested types match the type codes that PresentManager filters rewards by.
        json.setValue("types", "3,5,6,8");
        LoadDataBase.loadDataBase.SendData(new GiftTypeInfo(json));
        foreach (SwitchButton bt in mLeftButton) {
            bt.mOnSelCall = onSwitchLeft;
        }

        foreach (SwitchButton bt in mTopButton) {
            bt.mOnSelCall = onSwitchTop;
        }

        // Selected buttons use sprite state 1 and are not clickable, while the rest use state 0
        // and stay clickable. Left buttons follow the same convention.
        for (int i = 0; i < mTopButton.Length; i++) {
            if (i == NavPanelBase.NavLevel[0]) {
                mTopButton[i].switchBtn(1);
                mTopButton[i].isEnable = false;
            }
            else {
                mTopButton[i].switchBtn(0);
                mTopButton[i].isEnable = true;
            }
        }

        showPage(NavPanelBase.NavLevel[0]);
    }

    /// <summary>
    /// Selects the left button at index in the shared selected/unselected style. An index outside
    /// the array leaves all buttons unselected.
    /// </summary>
    public void switchToButton(int index) {

        for (int i = 0; i < mLeftButton.Length; i++) {
            if (i == index) {
                mLeftButton[i].switchBtn(1);
                mLeftButton[i].isEnable = false;
            }
            else {
                mLeftButton[i].switchBtn(0);
                mLeftButton[i].isEnable = true;
            }
        }
    }


    /// <summary>
    /// Top clicks restyle the row, then show the page at the clicked button's mIndex.
    /// </summary>
    public void onSwitchTop(SwitchButton page) {
        foreach (SwitchButton bt in mTopButton) {
            bt.switchBtn(0);
            bt.isEnable = true;
        }
        page.switchBtn(1);
        page.isEnable = false;
        showPage(page.mIndex);
    }


    public void onSwitchLeft(SwitchButton page) {
        foreach (SwitchButton bt in mLeftButton) {
            bt.switchBtn(0);
            bt.isEnable = true;
        }
        page.switchBtn(1);
        page.isEnable = false;
        if (mLeftSelectCall != null) {
            mLeftSelectCall(page);
        }
    }

    /// <summary>
    /// A page appears only when index is below mPageObj.Length, though setLeftButtons runs first
    /// for any index. An index of 3 or more hides every page and leaves the left buttons reset.
    /// </summary>
    public void showPage(int index) {
        setLeftButtons(index);
        mCurShowPageIndex = index;
        foreach (GameObject obj in mPageObj) {
            if (obj != null) {
                obj.SetActive(false);
            }
        }
        if (index < mPageObj.Length) {
            if (mPageObj[index] != null) {
                mPageObj[index].SetActive(true);
                // A page without a SwitchPage component is shown but gets no wiring, and
                // mLeftSelectCall keeps the previous page's handler.
                SwitchPage page = mPageObj[index].GetComponent<SwitchPage>();
                if (page) {
                    page.mManager = this;
                    mLeftSelectCall = page.onButton;
                    // The first left button and the page's first tab are selected here, unlike
                    // creteUI, which uses NavLevel[1].
                    switchToButton(0);
                    page.onTitleButton(0);
                }
            }
            else {
                // An unloaded page is requested from ResManager with creteUI as the callback and
                // its index as the extra parameter; creteUI then shows it.
                switch (index) {
                    case 0:
                        ResManager.createRes("WXQY/assets/ui/shopItems.ui", "uiRoot", "GUI/shop/prefab/shopItems/uiRoot", creteUI, index);
                        break;
                    case 1:
                        ResManager.createRes("WXQY/assets/ui/shopPresent.ui", "uiRoot", "GUI/shop/prefab/shopPresent/uiRoot", creteUI, index);
                        break;
                    case 2:
                        ResManager.createRes("WXQY/assets/ui/shopRecharge.ui", "uiRoot", "GUI/shop/prefab/shopRecharge/uiRoot", creteUI, index);
                        break;
                }
            }
        }
    }

    private void creteUI(UnityEngine.Object resObj, params object[] parm) {
        if (resObj) {
            GameObject obj = GameObject.Instantiate(resObj) as GameObject;
            if (obj) {
                // parm[0] is the page index passed to createRes.
                int index = (int)parm[0];
                // A page that already exists, for example from a second request made while the
                // first was loading, keeps its copy, and the new one is destroyed.
                if (mPageObj[index] != null) {
                    Destroy(obj);
                    return;
                }
                mPageObj[index] = obj;
                mPageObj[index].transform.parent = mContentNode;
                mPageObj[index].transform.localScale = Vector3.one;
                mPageObj[index].transform.localPosition = new Vector3(0, 0, -5);

                // Only the page that is still wanted gets wired. A page the user left while it
                // loaded is parked hidden.
                if (mCurShowPageIndex == index) {
                    SwitchPage page = mPageObj[index].GetComponent<SwitchPage>();
                    if (page) {
                        page.mManager = this;
                        mLeftSelectCall = page.onButton;
                        // The first display of a loaded page opens the tab in NavLevel[1]. That
                        // value is then reset to 0, so pages loaded later start from their first
                        // tab.
                        switchToButton(NavPanelBase.NavLevel[1]);
                        page.onTitleButton(NavPanelBase.NavLevel[1]);
                        NavPanelBase.NavLevel[1] = 0;
                    }
                }
                else {
                    mPageObj[index].SetActive(false);
                }
            }
        }
    }





    /// <summary>
    /// Resets every left button, selects button 0, then sets which of the five are visible. Page 1
    /// shows all five with their own sprites, and pages 0 and 2 show only button 0. At least five
    /// left buttons are needed.
    /// </summary>
    private void setLeftButtons(int index) {
        foreach (SwitchButton bt in mLeftButton) {
            bt.switchBtn(0);
            bt.isEnable = true;
        }
        mLeftButton[0].isEnable = false;
        mLeftButton[0].switchBtn(1);
        switch (index) {
            case 0: {
                    mLeftButton[0].gameObject.SetActive(true);
                    mLeftButton[0].mDisText.enabled = true;
                    mLeftButton[0].mDisText.spriteName = "NewUI_v001_sc_tjh";
                    mLeftButton[0].mText.spriteName = "NewUI_v001_sc_tj";
                    mLeftButton[0].isActive = true;

                    mLeftButton[1].gameObject.SetActive(false);
                    mLeftButton[1].mDisText.enabled = false;
                    mLeftButton[1].isActive = false;

                    mLeftButton[2].gameObject.SetActive(false);
                    mLeftButton[2].mDisText.enabled = false;
                    mLeftButton[2].isActive = false;

                    mLeftButton[3].gameObject.SetActive(false);
                    mLeftButton[3].mDisText.enabled = false;
                    mLeftButton[3].isActive = false;

                    mLeftButton[4].gameObject.SetActive(false);
                    mLeftButton[4].mDisText.enabled = false;
                    mLeftButton[4].isActive = false;
                }
                break;
            case 1: {
                    mLeftButton[0].gameObject.SetActive(true);
                    mLeftButton[0].mDisText.enabled = true;
                    mLeftButton[0].mDisText.spriteName = "NewUI_v001_sc_dlh";
                    mLeftButton[0].mText.spriteName = "NewUI_v001_sc_dl";
                    mLeftButton[0].isActive = true;

                    mLeftButton[1].gameObject.SetActive(true);
                    mLeftButton[1].mDisText.enabled = true;
                    mLeftButton[1].mDisText.spriteName = "NewUI_v001_sc_djh";
                    mLeftButton[1].mText.spriteName = "NewUI_v001_sc_dj";
                    mLeftButton[1].isActive = true;

                    mLeftButton[2].gameObject.SetActive(true);
                    mLeftButton[2].mDisText.enabled = true;
                    mLeftButton[2].mDisText.spriteName = "NewUI_v001_sc_hdh";
                    mLeftButton[2].mText.spriteName = "NewUI_v001_sc_hd";
                    mLeftButton[2].isActive = true;

                    mLeftButton[3].gameObject.SetActive(true);
                    mLeftButton[3].mDisText.enabled = true;
                    mLeftButton[3].mDisText.spriteName = "NewUI_v001_sc_xgh";
                    mLeftButton[3].mText.spriteName = "NewUI_v001_sc_xg";
                    mLeftButton[3].isActive = true;

                    mLeftButton[4].gameObject.SetActive(true);
                    mLeftButton[4].mDisText.enabled = true;
                    mLeftButton[4].mDisText.spriteName = "NewUI_v001_sc_tsh";
                    mLeftButton[4].mText.spriteName = "NewUI_v001_sc_ts";
                    mLeftButton[4].isActive = true;
                }
                break;
            case 2: {
                    mLeftButton[0].gameObject.SetActive(true);
                    mLeftButton[0].mDisText.enabled = true;
                    mLeftButton[0].mDisText.spriteName = "NewUI_v001_sc_scch";
                    mLeftButton[0].mText.spriteName = "NewUI_v001_sc_scc";
                    mLeftButton[0].isActive = true;

                    mLeftButton[1].gameObject.SetActive(false);
                    mLeftButton[1].mDisText.enabled = false;
                    mLeftButton[1].isActive = false;

                    mLeftButton[2].gameObject.SetActive(false);
                    mLeftButton[2].mDisText.enabled = false;
                    mLeftButton[2].isActive = false;

                    mLeftButton[3].gameObject.SetActive(false);
                    mLeftButton[3].mDisText.enabled = false;
                    mLeftButton[3].isActive = false;

                    mLeftButton[4].gameObject.SetActive(false);
                    mLeftButton[4].mDisText.enabled = false;
                    mLeftButton[4].isActive = false;
                }
                break;
        }
    }
}

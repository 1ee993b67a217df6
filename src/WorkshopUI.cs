/*
 * Workshop window component. It shows a sideways grid of equipment entries built from the list
 * given to setData, and switches between a create panel and a recast panel that are each built the
 * first time they are shown. The selection is an index into both mDataRef and mItems, which are
 * kept in parallel, so any removal must update both and renumber each item's mIndex. Server
 * results come in through WorkshopSystem and call onSelecteEquip again to refresh the active panel
 * and the selected item's can-make flag. Update shows or hides the scroll arrows from the grid's x
 * position.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorkshopUI : MonoBehaviour {
    public UIGrid mEquipGrid;
    private Transform mGridTrans;
    private WorkshopCreateUI mCreateUI;
    private WorkshopRecastUI mRecastUI;

    public GameObject mLeftArrow;
    public GameObject mRightArraw;

    public Transform mContentNode;
    public GameObject creatObj;
    public GameObject recastObj;
    public GameObject itemObj;

    /// <summary>
    /// Same order as mDataRef: mItems[i] shows mDataRef[i] and stores i in its mIndex.
    /// </summary>
    List<UIWorkshopItem> mItems = new List<UIWorkshopItem>();
    /// <summary>
    /// The same list object WorkshopSystem passes in, so removals here also change
    /// WorkshopSystem.mData.
    /// </summary>
    private List<WorkshopItemData> mDataRef;
    /// <summary>
    /// -1 means nothing is selected; onSelecteEquip ignores it.
    /// </summary>
    private int mCurSelectIndex = -1;
    private bool isWaitingData = true; 

    public int mSelectType;
    void Start() {
        // Cached for Update, which relies on Start having run first.
        mGridTrans = mEquipGrid.transform;
    }

    /// <summary>
    /// Tab button handlers; clicking the tab already shown does nothing.
    /// </summary>
    void showCreatePanel() {
        if (mSelectType != 0) {
            mSelectType = 0;
            showUI(mSelectType);
        }
    }

    void showRecastPanel() {
        if (mSelectType != 1) {
            mSelectType = 1;
            showUI(mSelectType);
        }
    }

    /// <summary>
    /// Each panel is instantiated under mContentNode the first time its tab is shown, and after
    /// that it is only toggled active. Any type other than 0 or 1 changes nothing. The current
    /// selection is applied again so the newly active panel receives its entry. Only the create
    /// panel is given mParent.
    /// </summary>
    public void showUI(int type) {
        Debug.Log("铁匠铺打开:" + type);
        if (type == 0) {
            if (mCreateUI == null) {
                object obj = creatObj;
                GameObject uiRoot = UnityEngine.Object.Instantiate(obj as UnityEngine.GameObject) as UnityEngine.GameObject;
                uiRoot.transform.parent = mContentNode;
                uiRoot.transform.localPosition = Vector3.zero;
                uiRoot.transform.localScale = Vector3.one;
                mCreateUI = uiRoot.GetComponent<WorkshopCreateUI>();
                mCreateUI.mParent = this;
            }
            mCreateUI.gameObject.SetActive(true);
            if (mRecastUI != null) {
                mRecastUI.gameObject.SetActive(false);
            }

            onSelecteEquip(mCurSelectIndex);
        }
        else if (type == 1) {
            if (mRecastUI == null) {
                object obj = recastObj;
                GameObject uiRoot = UnityEngine.Object.Instantiate(obj as UnityEngine.GameObject) as UnityEngine.GameObject;
                uiRoot.transform.parent = mContentNode;
                uiRoot.transform.localPosition = Vector3.zero;
                uiRoot.transform.localScale = Vector3.one;
                mRecastUI = uiRoot.GetComponent<WorkshopRecastUI>();
            }
            mRecastUI.gameObject.SetActive(true);
            if (mCreateUI != null) {
                mCreateUI.gameObject.SetActive(false);
            }

            onSelecteEquip(mCurSelectIndex);
        }
    }

    /// <summary>
    /// Adds one grid item per entry to mItems, with mIndex equal to its position. It then shows the
    /// current tab and asks the grid to lay itself out again on its next update.
    /// </summary>
    public void setData(List<WorkshopItemData> data) {
        mDataRef = data;
        foreach (WorkshopItemData v in mDataRef) {
            object obj = itemObj;
            GameObject uiRoot = UnityEngine.Object.Instantiate(obj as UnityEngine.GameObject) as UnityEngine.GameObject;
            uiRoot.transform.parent = mEquipGrid.transform;
            uiRoot.transform.localPosition = Vector3.zero;
            uiRoot.transform.localScale = Vector3.one;
            UIWorkshopItem mLvNode = uiRoot.GetComponent<UIWorkshopItem>();
            if (mLvNode) {
                mLvNode.setData(v);//重刷UI
            }
            mLvNode.mIndex = mItems.Count;
            mItems.Add(mLvNode);
        }
        showUI(mSelectType);
        mEquipGrid.repositionNow = true;
    }

    public void onSelecteEquip(int index) {
        // Any out-of-range index, including -1, returns without changing the selection.
        if (index < 0 || index >= mDataRef.Count) {
            return;
        }
        WorkshopItemData data = mDataRef[index];
        if (data != null) {
            if (mCreateUI != null && NGUITools.GetActive(mCreateUI.gameObject)) {
                mCreateUI.setData(data);
            }
            if (mRecastUI != null && NGUITools.GetActive(mRecastUI.gameObject)) {
                mRecastUI.setData(data);
            }
        }
        // canMake turns false at the first of the first maxFragmentNum fragments whose linked
        // goods are missing or have a count of zero or less. For example, counts 1 and then 0 stop
        // the loop at j = 1.
        bool canMake = true;
        for (int j = 0; j < data.maxFragmentNum; j++) {//有碎片不足时
            if (data.fragments[j].linkGoods == null || data.fragments[j].linkGoods.num <= 0) {
                canMake = false;
                break;
            }
        }
        // The old item is deselected only when it differs from the new one, so selecting the same
        // index again keeps its highlight.
        if (mCurSelectIndex >= 0 && mCurSelectIndex < mItems.Count && mCurSelectIndex != index) {
            mItems[mCurSelectIndex].disSelected();
        }
        mCurSelectIndex = index;
        if (mCurSelectIndex >= 0 && mCurSelectIndex < mItems.Count) {
            mItems[mCurSelectIndex].canMake(canMake);
        }
    }

    public void removeEquip(string id) {
        for (int i = 0; i < mDataRef.Count; i++) {
            if (mDataRef[i].equipId.Equals(id)) {
                Destroy(mItems[i].gameObject);
                mDataRef.RemoveAt(i);
                mItems.RemoveAt(i);
                // Invoke finds delayRepositionGrid by its name string, so renaming that method
                // means changing this literal; the relayout runs 0.3 s later.
                Invoke("delayRepositionGrid", 0.300f);
                for (int j = 0; j < mItems.Count; j++) {
                    mItems[j].mIndex = j;
                }
                // Example: selection 4 with index 2 removed becomes 3, which still points at the
                // same entry.
                if (mCurSelectIndex > i) {
                    mCurSelectIndex--;
                }
                else if (mCurSelectIndex == i) {
                    // Removing the selected entry clears the selection and empties the create
                    // panel.
                    mCurSelectIndex = -1;
                    if (mCreateUI != null) {
                        mCreateUI.setData(null);
                    }
                }
            }
        }
    }
    public void delayRepositionGrid() {
        mEquipGrid.repositionNow = true;
    }
    /// <summary>
    /// Sends the selected entry's equipId; nothing is sent without a valid selection.
    /// </summary>
    public void createEquip() {

        if (mCurSelectIndex >= 0 && mCurSelectIndex < mDataRef.Count) {
            WorkshopSystem.getInstance().createEquip(mDataRef[mCurSelectIndex].equipId);
        }
    }

    public void onEquipDataChange(string id) {
        WorkshopItemData data = mDataRef.Find((WorkshopItemData x) => {
            return x.equipId.Equals(id);
        });
        if (data != null) {
            // allHaveFrag stays true only when none of the first maxFragmentNum fragments has
            // linked goods with a positive count. Then the entry is removed; otherwise the
            // selection is refreshed if it is this entry.
            bool allHaveFrag = true;
            for (int i = 0; i < data.maxFragmentNum; i++) {
                if (data.fragments[i].linkGoods != null && data.fragments[i].linkGoods.num > 0) {
                    allHaveFrag = false;
                    break;
                }
            }
            if (allHaveFrag) {
                removeEquip(id);
            }
            else {
                // Indexes with mCurSelectIndex only when a valid selection exists.
                if (mCurSelectIndex >= 0 && mCurSelectIndex < mDataRef.Count && id.Equals(mDataRef[mCurSelectIndex].equipId)) {
                    onSelecteEquip(mCurSelectIndex);
                }
            }
        }
    }

    /// <summary>
    /// The result goes only to the create panel, and only while it is active.
    /// </summary>
    public void onEquipDataResult() {
        if (mCreateUI != null) {
            if (NGUITools.GetActive(mCreateUI.gameObject)) {
                mCreateUI.onEquipDataResult();
            }
        }
    }

    public void onFragmentChange(string id, string fragId) {
        WorkshopItemData data = mDataRef.Find((WorkshopItemData x) => {
            return x.equipId.Equals(id);
        });
        if (data != null) {
            // Relinks each fragment to the CPGoods entry with the same baseId, which is null when
            // none is left, before the selection and recast panel are refreshed.
            for (int i = 0; i < data.maxFragmentNum; i++) {
                string goodsId = data.fragments[i].goodsId;
                data.fragments[i].linkGoods = GameData.CPGoods.Find((Goods x) => {
                    return x.baseId.Equals(goodsId);
                });
            }
            onSelecteEquip(mCurSelectIndex);//刷新
            if (mRecastUI != null && NGUITools.GetActive(mRecastUI.gameObject)) {
                mRecastUI.showExchangeFrag(data.getFragIndex(fragId));
            }
        }
    }

    /// <summary>
    /// WorkshopSystem defers the actual teardown to its next tick.
    /// </summary>
    public void onClose() {
        SZBuildingManager.IsShowExplain = true;
        WorkshopSystem.getInstance().close(true);
    }
    void Update() {
        // The left arrow is hidden while the grid x is above -500.
        if (mGridTrans.localPosition.x > -500) {
            if (NGUITools.GetActive(mLeftArrow)) {
                mLeftArrow.SetActive(false);
            }
        }
        else {
            if (!NGUITools.GetActive(mLeftArrow)) {
                mLeftArrow.SetActive(true);
            }
        }
        // The right arrow is hidden once x drops below childCount * -115 + 560; with 10 children
        // the limit is -590.
        if (mGridTrans.localPosition.x < (mGridTrans.childCount) * -115 + 520 + 40) {
            if (NGUITools.GetActive(mRightArraw)) {
                mRightArraw.SetActive(false);
            }
        }
        else {
            if (!NGUITools.GetActive(mRightArraw)) {
                mRightArraw.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Forwarded whenever the recast panel has been created, even if it is inactive.
    /// </summary>
    public void onAddFragToChange(UIEquipFragmentItem data) {
        if (mRecastUI) {
            mRecastUI.onAddFragToChange(data);
        }
    }
    public void onRemoveFragToChange(UIEquipFragmentItem data) {
        if (mRecastUI) {
            mRecastUI.onRemoveFragToChange(data);
        }
    }
}

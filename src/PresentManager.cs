/*
 * Fills a scrolling grid with gift rewards for the selected tab, building one item per reward.
 * Each tab index maps to a filtered copy of GameData.rewardSystemInfos, which is cached in
 * mRsInfos so later visits reuse it. A tab click through onTitleButton, or the static needUpdate
 * flag checked each Update, rebuilds the grid for the static sPageIndex, which keeps its value
 * across instances. Start raises needUpdate so the first frame draws the remembered tab.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;

public class PresentManager : SwitchPage {

    public UIGrid mGrid;
    public static int sPageIndex = 0;
    /// <summary>
    /// One cached list per tab. An entry is rebuilt only while it is null or empty, so tab 4
    /// rebuilds its empty list on every visit.
    /// </summary>
    private List<RewardSystemInfo>[] mRsInfos = new List<RewardSystemInfo>[5];
    public GameObject mItemObj;
    public static bool needUpdate = false;

    void Start() {
        needUpdate = true;
    }

    public override void onTitleButton(int index) {
        sPageIndex = index;
        showPage();
    }

    private void showPage() {
        for (int i = 0; i < mGrid.transform.GetChildCount(); i++) {
            Transform trans = mGrid.transform.GetChild(i);
            if (trans) {
                GameObject.Destroy(trans.gameObject);
            }
        }
        // Destroy only takes effect at the end of the frame, so the old children are detached now
        // to keep them out of the Reposition below.
        mGrid.transform.DetachChildren();
        if (sPageIndex < mRsInfos.Length) {
            if (mRsInfos[sPageIndex] == null || mRsInfos[sPageIndex].Count <= 0) {
                switch (sPageIndex) {
                    // 等级礼包
                    case 0:
                        // Each tab filters a copy of the reward list by one type code: tab 0 keeps
                        // 8, tab 1 keeps 3, tab 2 keeps 6 and tab 3 keeps 5.
                        mRsInfos[sPageIndex] = new List<RewardSystemInfo>(GameData.rewardSystemInfos).FindAll(x => {
                            return x.type == 8;
                        });
                        break;
                    // 充值礼包
                    case 1:
                        mRsInfos[sPageIndex] = new List<RewardSystemInfo>(GameData.rewardSystemInfos).FindAll(x => {
                            return x.type == 3;
                        });
                        break;
                    // 其它礼包
                    case 2:
                        mRsInfos[sPageIndex] = new List<RewardSystemInfo>(GameData.rewardSystemInfos).FindAll(x => {
                            return x.type == 6;
                        });
                        break;
                    // 境界等级礼包
                    case 3:
                        mRsInfos[sPageIndex] = new List<RewardSystemInfo>(GameData.rewardSystemInfos).FindAll(x => {
                            return x.type == 5;
                        });
                        break;
                    // 成就礼包
                    case 4:
                        mRsInfos[sPageIndex] = new List<RewardSystemInfo>();
                        break;
                }
            }
        }
        for (int i = 0; i < mRsInfos[sPageIndex].Count; i++) {
            // Rewards whose id has no entry in InitGift.giftTypes get no item, so a tab may show
            // fewer entries than its cached list holds.
            if (InitGift.giftTypes.ContainsKey(mRsInfos[sPageIndex][i].id)) {
                GameObject obj = GameObject.Instantiate(mItemObj) as GameObject;
                obj.transform.parent = mGrid.transform;
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = new Vector3();
                PresentItem item = obj.GetComponent<PresentItem>();
                item.setData(mRsInfos[sPageIndex][i]);
                UIPanel panel = obj.GetComponent<UIPanel>();
                // Removing the prefab's own UIPanel leaves the item to be drawn by the enclosing
                // panel.
                if (panel != null) {
                    GameObject.Destroy(panel);
                }
            }
        }

        mGrid.Reposition();
        mGrid.repositionNow = true;
        UIPanel dPanel = mGrid.gameObject.transform.parent.gameObject.GetComponent<UIPanel>();
        // The clip y of -223 and the panel y of 223 cancel each other, which returns the scroll
        // view to the same start position whenever a tab is shown.
        Vector4 clip = dPanel.clipRange;
        clip.y = -223;
        dPanel.clipRange = clip;
        dPanel.transform.localPosition = new Vector3(0, 223);
    }

    void updatePanel() {
        onTitleButton(sPageIndex);
    }


    void Update() {
        if (needUpdate) {
            updatePanel();
            needUpdate = false;
        }
    }
}

/*
 * Singleton controller for the workshop window. It asks the server for workshop data, loads the
 * window prefab in the background and passes server replies and item clicks on to the WorkshopUI
 * instance. On first open the data request and the prefab load run side by side. A reply that
 * arrives before the UI exists waits in mInfoReceive, and creteUI passes it on. Closing only sets
 * a flag, and the teardown runs on the next onUpdate tick; that is why getInstance registers the
 * instance with EEUIRoot for ticks. While the window exists, the main camera is moved far away,
 * and it is put back on teardown.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class WorkshopSystem : UIInterface {
    /// <summary>
    /// Created lazily by getInstance; the addTicksCall registration there is what makes onUpdate,
    /// and so the deferred close, run at all.
    /// </summary>
    private static WorkshopSystem mInstance;
    private List<WorkshopItemData> mData;
    /// <summary>
    /// Non-null means a reply has been parsed but not yet handed to a UI; creteUI checks it to
    /// decide whether to push mData.
    /// </summary>
    private WorkshopGetDataMessageForReceive mInfoReceive;
    private WorkshopUI mUI;
    /// <summary>
    /// Set by onClose and consumed by onUpdate, so the UI is destroyed one tick after the close
    /// request rather than inside it.
    /// </summary>
    private bool needClose = false;
    /// <summary>
    /// Main camera local position saved by creteUI before it moves the camera, and restored by
    /// realClose.
    /// </summary>
    private Vector3 camPos = new Vector3();
    public WorkshopSystem() { }
    public static WorkshopSystem getInstance() {
        if (mInstance == null) {
            mInstance = new WorkshopSystem();
            EEUIRoot.addTicksCall(mInstance);
        }
        return mInstance;
    }

    /// <summary>
    /// Tab passed to WorkshopUI.showUI: 0 is the create panel and 1 is the recast panel; realClose
    /// sets it to -1.
    /// </summary>
    public int curShowPage { get; set; }
    /// <summary>
    /// When there is no UI yet, this sends the data request, shows a waiting indicator on layer 8
    /// and starts the prefab load, which creteUI finishes. When a UI exists, or the window is
    /// already open, it only switches the UI to curShowPage. It returns true in every branch.
    /// </summary>
    public override bool onOpen() {
        if (!getIsOpen()) {
            mIsOpen = true;

            if (mUI) {
                mUI.mSelectType = curShowPage;
                mUI.showUI(curShowPage);

            }
            else {
            sendMsgForSynchronizeData();

                if (EEUIRoot.sInstance != null) {
                    UILayerRoot layer = EEUIRoot.getLayer(8);
                    if (layer) {
                        WaitingLoad.showWaiting(layer.transform);
                    }

                    ResManager.createRes("WXQY/assets/ui/WorkShop.ui", "uiRoot", "GUI/WorkShop/prefab/uiRoot", new onCreateOK(creteUI));
                }
            }
        }
        else {
            if (mUI) {
                mUI.mSelectType = curShowPage;
                mUI.showUI(curShowPage);
            }
        }
        return true;
    }

    public void openByPage(int index) {
        // Asking for the tab that is already open is ignored. Clearing needClose after open()
        // cancels a close requested earlier in the same tick, so the next onUpdate does not
        // destroy the window just reopened.
        if (curShowPage == index && getIsOpen()) {
            return;
        }

        curShowPage = index;
        open();
        needClose = false;
    }

    void creteUI(UnityEngine.Object resObj, params System.Object[] parm) {
        // The target layer is read from mDestUILayer, which is then reset to 0. The loaded
        // resource is dropped if the layer is gone or the window was closed while it loaded.
        UILayerRoot mLayer = EEUIRoot.getLayer(mDestUILayer);
        mDestUILayer = 0;
        if (mLayer == null || !getIsOpen()) {
            return;
        }
        if (resObj) {
            GameObject go = UnityEngine.Object.Instantiate(resObj) as GameObject;
            if (go) {
                go.transform.parent = mLayer.transform;
                go.transform.localPosition = new Vector3(0, 0, -40);
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                mUI = go.GetComponent<WorkshopUI>();
                mUI.mSelectType = curShowPage;
                // The data arrived before the prefab, so it is pushed here; if it arrives later,
                // onDataSynchronize pushes it instead.
                if (mInfoReceive != null) {
                    mUI.setData(mData);
                }

                GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
                if (mainCamera) {
                    camPos = mainCamera.transform.localPosition;
                    mainCamera.transform.localPosition = new Vector3(10000, 10000, 10000);
                }
            }
        }
    }
    public override void onClose(bool isRelease) {
        // Only hides the waiting indicator at once; the UI object survives until onUpdate calls
        // realClose.
        WaitingLoad.closeShow();

        needClose = true;
    }

    void realClose() {
        // The camera is restored only when a UI existed, which matches creteUI, where it is moved
        // only after the prefab is instantiated.
        if (mUI) {
            UnityEngine.Object.DestroyImmediate(mUI.gameObject, true);
            DestroyPrefabUIManager.DestroyRes("WXQY/assets/ui/WorkShop.ui");
            mUI = null;

            GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
            if (mainCamera) {
                mainCamera.transform.localPosition = camPos;
            }
        }

        // -1 matches no tab, so the next openByPage call is never skipped by its same-page check.
        curShowPage = -1;
    }

    public void sendMsgForSynchronizeData() {
        WorkshopGetDataMessageForSend msg = new WorkshopGetDataMessageForSend();
        // The string matches the handler method onDataSynchronize below, so renaming that method
        // means changing this literal too.
        msg.Send(null, "onDataSynchronize");
    }

    public void onDataSynchronize(EEJson json) {
        mInfoReceive = new WorkshopGetDataMessageForReceive();
        if (mInfoReceive.Receive(json)) {
            mData = mInfoReceive.mData;
            if (mUI) {
                // Once a UI has the data, the pending marker is cleared so creteUI will not push
                // the same list again.
                mUI.setData(mData);
                mInfoReceive = null;
            }
        }        
        // The waiting indicator is closed whether or not Receive succeeded.
        WaitingLoad.closeShow();
    }


    public void createEquip(string id) {
        WorkshopCreateEquipMessageForSend msg = new WorkshopCreateEquipMessageForSend();
        msg.id = id;
        msg.Send(null, "onMessageCreateEquip");
    }

    public void onMessageCreateEquip(EEJson json) {
        // The UI is told the request finished before the reply is parsed, so the create panel
        // hears back even when Receive fails.
        if (mUI) {
            mUI.onEquipDataResult();
        }
        WorkshopCreateEquipMessageForReceive msg = new WorkshopCreateEquipMessageForReceive();
        if (msg.Receive(json)) {
            // Each listed fragment takes one unit off the CPGoods entry with the same baseId, and
            // the entry is removed at zero or below. For example, one baseId listed twice against
            // a count of 2 removes the entry. Fragments with no matching entry are skipped.
            GameData.BBGoods.Add(msg.item);
            for (int i = 0; i < msg.debris.Length; i++) {
                Goods item = GameData.CPGoods.Find((Goods x) => {
                    return x.baseId.Equals(msg.debris[i].baseId);
                });
                if (item != null) {
                    if ((item.num -= 1) <= 0) {
                        GameData.CPGoods.Remove(item);
                    }
                }
            }
            if (mUI) {
                mUI.onEquipDataChange(msg.item.baseId);
            }
        }
    }

    public override void onUpdate(float dtTime) {
        // The flag is cleared after realClose, so one close request tears down once.
        if (needClose) {
            realClose();
            needClose = false;
        }
    }

    public void onSelecteItem(int index) {
        if (mUI) {
            mUI.onSelecteEquip(index);
        }
    }

    /// <summary>
    /// Fragment clicks are forwarded to the UI and dropped while no UI exists.
    /// </summary>
    public void onAddFragToChange(UIEquipFragmentItem data) {
        if (mUI) {
            mUI.onAddFragToChange(data);
        }
    }

    public void onRemoveFragToChange(UIEquipFragmentItem data) {
        if (mUI) {
            mUI.onRemoveFragToChange(data);
        }
    }

    public void exChangeFragment(string debris) {
        WorkshopExchangeFragmentMessageForSend msg = new WorkshopExchangeFragmentMessageForSend();
        msg.debris = debris;
        msg.Send(null, "onMessageExChangeFragment");
    }

    /// <summary>
    /// Consumed fragments are decremented as in onMessageCreateEquip. The received item then
    /// overwrites the count of an owned entry with the same baseId, or is added as a new entry.
    /// </summary>
    public void onMessageExChangeFragment(EEJson json) {
        WorkshopExchangeFragmentMessageForReceive msg = new WorkshopExchangeFragmentMessageForReceive();
        if (msg.Receive(json)) {
            for (int i = 0; i < msg.debris.Length; i++) {
                Goods item = GameData.CPGoods.Find((Goods x) => {
                    return x.baseId.Equals(msg.debris[i].baseId);
                });
                if (item != null) {
                    if ((item.num -= 1) <= 0) {
                        GameData.CPGoods.Remove(item);
                    }
                }
            }

            Goods owned = GameData.CPGoods.Find((Goods x) => {
                return x.baseId.Equals(msg.item.baseId);
            });
            if (owned != null) {
                owned.num = msg.item.num;
            }
            else {
                GameData.CPGoods.Add(msg.item);
            }

            // The effect field of the base goods is passed as the equipment id that
            // WorkshopUI.onFragmentChange looks up, with the fragment baseId as the second
            // argument; GetDate is called before effect is read.
            Goods baseGoods = GameData.allGoods[msg.item.baseId];
            if (baseGoods != null) {
                baseGoods.GetDate();
                if (mUI) {
                    mUI.onFragmentChange(baseGoods.effect, msg.item.baseId);
                }
            }
        }
    }
}

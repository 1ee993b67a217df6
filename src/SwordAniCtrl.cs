/*
 * Drives a toggling sword button with legacy Animation clips. mFlag records which clip plays next:
 * true plays ui_jian_hs and clears it, false plays ui_jian_tk and sets it. onSwordClick toggles
 * only while mClickFlag allows and leaves the controlled objects alone, whereas OpenSword and
 * CloseSword act only when the state differs and also show or hide every object in mCtrlObject.
 * The remaining methods take plain arguments to spawn effects, swap the button sprite, play a
 * sound, or animate one child.
 */
using UnityEngine;

public class SwordAniCtrl: MonoBehaviour {

    public GameObject[] mCtrlObject;
    public GameObject mCtrlRectObject;
    public Transform mOpenEffectNode;
    public Transform mCloseEffectNode;
    public UISprite button;

    bool mFlag = true;
    bool mClickFlag = true;
    
    public void OpenCtrlObjects()
    {
        foreach (GameObject go in mCtrlObject) {
            go.SetActive(true);
        }        
    }
    public void CloseCtrlObjects()
    {
        foreach (GameObject go in mCtrlObject) {
            go.SetActive(false);
        }        
    }
    
    /// <summary>
    /// Only 0 blocks clicks; any other value re-enables them.
    /// </summary>
    public void canClickFlag(int x)
    {
        if (x == 0) {
            mClickFlag = false;
        } else {
            mClickFlag = true;
        }        
    }

    /// <summary>
    /// Only x of the local position changes; y and z are kept.
    /// </summary>
    public void setCtrlPos(float x)
    {
        Vector3 pos = mCtrlRectObject.transform.localPosition;
        pos.x = x;
        mCtrlRectObject.transform.localPosition = pos;
    }

    public void onSwordClick()
    {
        if(mClickFlag){
            if(mFlag)
            {
                animation.Play("ui_jian_hs");
                mFlag = false;
            }
            else
            {
                animation.Play("ui_jian_tk");
                mFlag = true;
            }
        }
        
    }
    public void OpenSword(){
        if(mFlag){
            animation.Play("ui_jian_hs");
            mFlag = false;
            OpenCtrlObjects();
        }
    }
    
    public void CloseSword(){
        if(!mFlag){
            animation.Play("ui_jian_tk");
            mFlag = true;
            CloseCtrlObjects();
        }
    }
    
    /// <summary>
    /// Spawns the open effect for 3 seconds and switches the button to its second sprite;
    /// effectClose mirrors this.
    /// </summary>
    public void effectOpen() {
        EffectsManager.createEffect("effect/effect/WX3D_tx/jcq_xg_cq", mOpenEffectNode, 3.0f);
        button.spriteName = "NewUI_v001_MainUI_jianxia2";
    }
    
    public void effectClose() {
        EffectsManager.createEffect("effect/effect/WX3D_tx/jhs_xg_hs", mCloseEffectNode, 3.0f);
        button.spriteName = "NewUI_v001_MainUI_jianxia1";
    }
    
    public void playSound(string str) {
        GameSound.sPlaySound(str, 1);
    }
    
    /// <summary>
    /// Rewinds the child's ui_ziti_rw clip to its start at normal speed before playing, so a repeat
    /// call restarts it instead of continuing.
    /// </summary>
    public void pushButton(int index) {
        Transform target = mCtrlObject[index].transform.GetChild(0);
        AnimationState animationState = target.animation["ui_ziti_rw"];
        animationState.speed = 1.0f;
        animationState.normalizedTime = 0.0f;
        target.animation.Play("ui_ziti_rw");
    }
    
    public void popButton(int index) {
        Transform target = mCtrlObject[index].transform.GetChild(0);
        // Shrinks the first child to near-zero x and y scale, hiding it while it stays active.
        target.localScale = new Vector3(0.01f,0.01f,1);
    }
}

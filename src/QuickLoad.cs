/*
 * Drives a loading-screen transition. startLoad records the target scene and plays the "quickload"
 * animation. The scene is then loaded either by loadScene or by a callMiniLoad request, which the
 * next Update handles after clearing ResManager. endLoad plays "quickend" and removes the object
 * 0.6 seconds later.
 */
using UnityEngine;

public class QuickLoad : MonoBehaviour {
    private string toScene;
    public GameObject mShowTextObj;
    public UILabel2 mShowLable;
    public UITexture[] mShowTexture;

    void Start() {
        showTexture();
    }

    public void showTexture() {
        // The int form of Range has an exclusive upper bound, so values run from 0 to 999 and the
        // remainder picks 0, 1 or 2. For example, 517 gives "loading_1", and every texture gets
        // that image.
        int i = UnityEngine.Random.Range(0, 1000) % 3;
        foreach (UITexture texture in mShowTexture) {
            texture.aynascMainTexture = IconManager.getOtherImg("loading_" + i.ToString());
        }
    }
    public void startLoad(string scene) {
        toScene = scene;
        this.gameObject.animation.Play("quickload");
    }

    public void showText() {
        mShowTextObj.SetActive(true);
    }

    public void setText(string tex) {
        if (tex != null) {
            mShowLable.text = tex;
        }
    }

    bool isClear = false;
    public void callMiniLoad() {
        isClear = true;
    }

    public void loadScene() {
        Application.LoadLevel(toScene);
    }

    public void endLoad() {
        mShowLable.enabled = false;
        this.gameObject.animation.Play("quickend");
        AutoReleaseObject AU = this.gameObject.AddComponent<AutoReleaseObject>();
        AU.AutoReleaseSelf(0.6f);
    }

    void Update() {
        if (isClear) {
            isClear = false;
            ResManager.instance.clear();
            Application.LoadLevel(toScene);
        }
    }
}

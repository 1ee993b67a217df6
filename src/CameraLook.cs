/*
 * Controls one building on the world map: its model, its floating name or unlock label, a
 * new-building arrow and a selection effect. Start takes the arrow and effect prefabs from the
 * parent's staticGameObject, and setData supplies the WorldBuild record. show and hide then create
 * and destroy those visuals. Models and labels can load asynchronously through ResManager
 * callbacks, so mModel and mNameObj stay null until the callbacks run. A click on an open building
 * moves the camera rig to it through St.Move and marks it selected, and the static isResetNameUI
 * flag makes every building refresh its labels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraLook : MonoBehaviour
{

    public bool mIsOpen;
    public LoadBuildMange mange;
    public int linkPathIndex;

    private GameObject mModel;
    private GameObject mNameObj;
    public WorldBuild mData;
    private GameObject mSelectEffect;
    public bool mIsNewBuilding = false;
    private GameObject mArrowObj;

    public GameObject arrow;
    public GameObject effect_1;
    public GameObject effect_2;
    /// <summary>
    /// Path index of the most recently clicked open building, shared by all buildings.
    /// </summary>
    static public int sPathId = 0;

    public static bool isResetNameUI = false;
    private static int sResetNameFrame = -1;

    /// <summary>
    /// Every label this building has instantiated. Entries become null once destroyed and are
    /// pruned in Update.
    /// </summary>
    private List<GameObject> nameUI = new List<GameObject>();

    void Start()
    {
        // objs must hold at least three entries: index 0 is the arrow, 1 the unlock effect and 2
        // the selection effect.
        staticGameObject cd = this.transform.parent.GetComponent<staticGameObject>();
        if (cd)
        {
            arrow = cd.objs[0];
            effect_1 = cd.objs[1];
            effect_2 = cd.objs[2];
        }
    }

    void Update()
    {
        // The flag is static and cleared by the first building that sees it; the frame is kept
        // so the other buildings still reset in that frame.
        if (isResetNameUI || sResetNameFrame == Time.frameCount)
        {
            isResetNameUI = false;
            sResetNameFrame = Time.frameCount;
            // Destroyed objects compare equal to null under Unity's object equality, so this drops
            // labels removed by clearNamePanel.
            nameUI.RemoveAll(o => o == null);
            for (int i = 0; i < nameUI.Count; i++)
            {
                // Labels without a ShowNameUI component are left unchanged.
                ShowNameUI mShow = nameUI[i].GetComponent<ShowNameUI>();
                if (mShow)
                {
                    // The labels are refreshed with mData.panelName.
                    mShow.nameString = mData.panelName;
                    mShow.ResetUI();
                }
            }
        }
    }

    public void hide()
    {
        this.gameObject.SetActive(false);
        // StopAllCoroutines also abandons a pending loadBuild wait.
        StopAllCoroutines();
        if (mModel != null)
        {
            DestroyImmediate(mModel, true);
            mModel = null;
        }

        clearNamePanel();

        if (mArrowObj != null)
        {
            DestroyImmediate(mArrowObj);
            mArrowObj = null;
        }


        // Releases the same resource path that loadBuild requests.
        ResManager.instance.clear("WXQY/assets/model/BuildObjcet/" + transform.name + ".build");
    }

    public void show()
    {
        this.gameObject.SetActive(true);
        if (mNameObj == null)
        {

            // Open buildings get a name label. Locked ones get an unlock label only when
            // unlockInfo is non-empty.
            if (mIsOpen)
            {
                createNamePanel(mData.panelName, transform.GetChild(0));
            }
            else
            {
                if (mData.unlockInfo != null && mData.unlockInfo.Length > 0)
                {
                    createNameUnlockInfo(transform.GetChild(0), mData.unlockInfo);
                }
                else
                {
                    clearNamePanel();
                }
            }
        }

        // The arrow is made once and kept until hide destroys it.
        if (mIsNewBuilding && mArrowObj == null)
        {
            mArrowObj = Instantiate(arrow) as GameObject;

            mArrowObj.transform.parent = transform;
            mArrowObj.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            mArrowObj.transform.localPosition = new Vector3(0, 17.19f, 0);
            mArrowObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 90, 0));
            mArrowObj.AddComponent<Billbord>();
        }

        
        if (this.mModel == null)
        {
            // With disk resources the model loads asynchronously through loadBuild. Otherwise it
            // loads at once from Resources under the same building name.
            if (ResManager.sIsUseDiskResources)
            {
                StartCoroutine(loadBuild());
            }
            else
            {
                string path = "Maps/MOde/BuildObjcet/" + transform.name;
                this.mModel = Instantiate(Resources.Load(path)) as GameObject;
                if (this.mModel)
                {
                    this.mModel.transform.parent = this.transform;
                    this.mModel.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    this.mModel.transform.localPosition = Vector3.zero;
                    this.mModel.transform.localScale = Vector3.one;
                }
                
                // Building 1100 calls GameData.ShowIdtPanel(4, 1) when its model is loaded, on
                // either load path.
                if (transform.name.Equals("1100"))
                {
                    GameData.ShowIdtPanel(4, 1);
                }
            }
        }
    }

    private void onLoadOKNPC(UnityEngine.Object resObj, params object[] parm)
    {
        if (transform.name.Equals("1100"))
        {
            GameData.ShowIdtPanel(4, 1);
        }
        if (resObj)
        {
            // A model created earlier is destroyed, so only one stays attached.
            if (this.mModel)
            {
                //销毁旧模型预置体
                Destroy(mModel);
            }
            //创建模型预置体
            this.mModel = Instantiate(resObj) as GameObject;
            if (this.mModel)
            {
                this.mModel.transform.parent = this.transform;
                this.mModel.transform.localRotation = Quaternion.Euler(Vector3.zero);
                this.mModel.transform.localPosition = Vector3.zero;
                this.mModel.transform.localScale = Vector3.one;

                NGUITools.SetLayer(this.mModel, this.gameObject.layer);
            }
        }
        // This is set even when resObj is null, so loadBuild's wait ends whether or not the load
        // produced an object.
        isContinueLoadModel = true;
    }

    private bool isContinueLoadModel = false;
    private IEnumerator loadBuild()
    {
        string path = "WXQY/assets/model/BuildObjcet/" + transform.name + ".build";
        // The flag is reset before the request because the callback sets it and the loop below
        // polls it once per frame.
        isContinueLoadModel = false;
        ResManager.createRes(path, transform.name, string.Empty, onLoadOKNPC);
        while (!isContinueLoadModel)
        {
            yield return null;
        }
        yield return 1;
    }


    public void setData(WorldBuild data)
    {
        mData = data;
    }

    public void OnMouseDown()
    {
        // Clicks on locked buildings skip selection but still reach SetDiggerMap below. A click
        // while WorldPathSystem reports movement returns before anything happens.
        if (mIsOpen)
        {
            if (WorldPathSystem.getInstance().getIsMoving())
            {
                return;
            }
            UIState.buildSelete = false;
            GameData.HideIdtPanel();
            mange.resetOnClick();
            mange.world.GetActVO(mData.buildId);
            UIState.nowBuildID = mData.buildId;
            // 34 is the distance cameraPushInToObj backs the camera off along its forward
            // direction.
            cameraPushInToObj(gameObject, 34);

            // When Role.SeleteOnClick is set, it is consumed and OpenText runs after 1.5 seconds
            // instead of the selection effect.
            if (Role.SeleteOnClick)
            {
                Role.SeleteOnClick = false;
                this.Invoke("OpenText", 1.5f);
            }
            else
            {
                StartCoroutine("select");
            }
            sPathId = mData.pathIndex;
        }

        GameData.mainMange.worldMain.SetDiggerMap();
    }

    public void unlockBuilding()
    {
        GameObject g = Instantiate(effect_1) as GameObject;
        g.transform.parent = transform;
        g.transform.localPosition = Vector3.zero;
        AutoReleaseObject rsao = g.AddComponent<AutoReleaseObject>();
        rsao.AutoReleaseSelf(2f);
        StartCoroutine("select");
    }

    public IEnumerator select()
    {
        // The effect is placed at the building's origin and then unparented, so it keeps that
        // world position without following the building.
        if (this.mSelectEffect == null)
        {
            this.mSelectEffect = Instantiate(effect_2) as GameObject;
            this.mSelectEffect.transform.parent = transform;
            this.mSelectEffect.transform.localPosition = Vector3.zero;
            this.mSelectEffect.transform.parent = null;
        }
        if (mNameObj != null)
        {
            this.mNameObj.SetActive(false);
        }
        yield return 1;
    }

    public void unselect()
    {
        if (mNameObj != null)
        {
            this.mNameObj.SetActive(true);
        }

        if (mSelectEffect != null)
        {
            Destroy(mSelectEffect);
        }
    }



    /// <summary>
    /// 摄像机拉向对象
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="dis"></param>
    public void cameraPushInToObj(GameObject obj, float dis)
    {
        // Nothing moves if no object is tagged MainCamera or no St exists.
        GameObject mcGo = GameObject.FindGameObjectWithTag("MainCamera");
        if (mcGo)
        {
            // The target is the object's position dropped to the terrain height there, moved back
            // by dis along the camera's forward vector, then shifted 14 along z. With forward (0,
            // -0.6, 0.8) and dis 34, the point rises 20.4 and its z changes by -27.2 + 14 = -13.2.
            Vector3 pos = obj.transform.position;
            pos.y = Terrain.activeTerrain.SampleHeight(obj.transform.position);
            Vector3 mcDir = mcGo.transform.forward;
            pos -= mcDir * dis;
            pos.z += 14;

            St st = FindObjectOfType(typeof(St)) as St;
            if (st)
            {
                st.Move(pos);
            }

        }
    }

    private void clearNamePanel()
    {
        if (mNameObj != null)
        {
            Destroy(mNameObj);
            mNameObj = null;
        }
    }

    private void createNamePanel(String name, Transform parent)
    {
        if (mNameObj == null)
        {
            // The trailing arguments 1, parent and name reach createNameUI as parm[0], parm[1] and
            // parm[2]. Type 1 selects the name-label layout.
            ResManager.createRes("WXQY/assets/ui/PublicPrefab.ui", "NameUI", "GUI/PublicPrefab/prefab/NameUI", createNameUI, 1, parent, name);
        }
    }

    public void createNameUnlockInfo(Transform parent, string name)
    {
        if (mNameObj == null)
        {
            // Type 3 selects the unlock-label layout in createNameUI.
            ResManager.createRes("WXQY/assets/ui/PublicPrefab.ui", "NameUI3", "GUI/PublicPrefab/prefab/NameUI3", createNameUI, 3, parent, name);
        }
        
    }

    private void createNameUI(UnityEngine.Object resObj, params object[] parm)
    {
        if (resObj)
        {
            // These casts depend on the two request methods passing type, parent and name in this
            // order.
            int type = (int)parm[0];
            Transform parent = (Transform)parm[1];
            String name = (String)parm[2];

            GameObject mObj = Instantiate(resObj) as GameObject;
            nameUI.Add(mObj);
            mObj.transform.parent = parent;
            if (type == 1)
            {
                
                ShowNameUI mShow = mObj.GetComponent<ShowNameUI>();
                if (mShow)
                {
                    mShow.nameString = name;
                    mShow.buildID = mData.buildId;
                    mShow.ResetUI();
                }
                mObj.transform.localScale = new Vector3(0.08f, 0.08f, 0.08f);
                mObj.transform.localPosition = new Vector3(0f, 8, 0);
                mObj.AddComponent<Billbord>();
                mShow.transform.gameObject.name = name;
            }
            else 
            {
                
                ShowNameUI3 mShow = mObj.GetComponent<ShowNameUI3>();
                if (mShow)
                {
                    mShow.nameString = name;
                    mShow.ResetUI();
                }
                    mObj.transform.localScale = new Vector3(0.09f, 0.09f, 1);
                    mObj.transform.localPosition = new Vector3(0f, 5, 0);
                    mObj.AddComponent<Billbord>();
            }

            // NGUITools.SetLayer puts the label and its children on the building's layer.
            NGUITools.SetLayer(mObj, this.gameObject.layer);
            // mNameObj is assigned only here, and it is what show() checks before requesting a
            // label.
            mNameObj = mObj;
        }
    }
}

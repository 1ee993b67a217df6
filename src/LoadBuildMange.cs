/*
 * Shows the world-map buildings by matching each WorldBuild entry to a same-named child of
 * allBuild and driving that child's CameraLook component. Load starts ShowBuilds, which hides and
 * deselects the current set, unloads unused assets, and then configures and shows the new set at
 * one building every 0.05 seconds. The buildings are collected in worldBuild, which clearShow,
 * reShowBuilds and resetOnClick use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadBuildMange : MonoBehaviour
{
    public  List<CameraLook> worldBuild = new List<CameraLook>();
    public  ArrayList mothd = new ArrayList();
    private List<CameraLook> mCureShowWorldBuild = new List<CameraLook>();
    public static CameraLook moveTo = null;

    public GameObject allBuild = null;
    public WorldShow world = null;
    private string mCurSelectBuild;
    private Transform mBuildingNodeRoot;

    void Start()
    {
        world = FindObjectOfType(typeof (WorldShow)) as WorldShow;
        if (world)
        {
            // Gives the WorldShow found in the scene a reference to this manager.
            world.builds = this;
        }
        GameData.role.To();
    }

    void Update()
    {
        
    }

    public void clearShow()
    {
        for (int i = 0; i < worldBuild.Count; i++)
        {
            worldBuild[i].hide();
        }
    }

    public void reShowBuild()
    {
        this.StartCoroutine("reShowBuilds");
    }

    public IEnumerator reShowBuilds()
    {
        for (int i = 0; i < this.worldBuild.Count; i++)
        {
            this.worldBuild[i].show();
            yield return new WaitForSeconds(0.05f);
        }
        yield return 1;
    }

    public IEnumerator ShowBuilds(List<WorldBuild> budlis)
    {
        for (int i = 0; i < worldBuild.Count; i++)
        {
            worldBuild[i].hide();
            worldBuild[i].unselect();
        }
        resetOnClick();
        worldBuild.Clear();
        AsyncOperation ays = Resources.UnloadUnusedAssets();
        yield return ays;
        for (int i = 0; i < budlis.Count; i++)
        {
            // Each modeName must name a child of allBuild; otherwise FindChild returns null and
            // the GetComponent call throws.
            Transform tempObjct = allBuild.transform.FindChild(budlis[i].modeName);
            CameraLook lookTemp = tempObjct.GetComponent<CameraLook>();
            lookTemp.setData(budlis[i]);
            // A building is open only if its name is in GameData.role.mapBuild; it is marked new
            // only when its id equals UIState.lastBuild and GameData.currIdtItem is null.
            lookTemp.mIsOpen = this.GetHave(budlis[i].modeName);
            lookTemp.mIsNewBuilding = budlis[i].buildId == UIState.lastBuild&&GameData.currIdtItem==null;
            lookTemp.show();
			lookTemp.mange = this;
            worldBuild.Add(lookTemp);

            if (UIState.nowBuildID == budlis[i].buildId)
            {
            }
            yield return new WaitForSeconds(0.05f);
        }
        yield return 1;
    }

    public void Load(List<WorldBuild> budlis)
    {
        // Started by name, so StopCoroutine("ShowBuilds") can stop it.
        this.StartCoroutine("ShowBuilds", budlis);
    }

    public void resetOnClick()
    {
        foreach (CameraLook look in worldBuild)
        {
            look.unselect();
        }
    }

    public bool GetHave(string name)
    {
        bool isOpen = false;

        // Scans the whole array without stopping early; the result is true if any entry equals
        // name.
        for (int i = 0; i < GameData.role.mapBuild.Length; i++)
        {
            if (name.Equals(GameData.role.mapBuild[i]))
            {
                isOpen = true;
            }
        }
        return isOpen;
    }
}

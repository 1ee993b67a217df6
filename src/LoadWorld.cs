/*
 * Scene loader that marks the scene started and opens plot panel 1 on Start. InitWord, when
 * called, instantiates the dataName prefabs under a new "World" root and then InitUI instantiates
 * the dataName3 prefabs without a parent. ChangeFuv raises the fog end distance by fogSpeed and
 * re-invokes itself every timeSpeed seconds until the distance reaches endFuv.
 */
using UnityEngine;
using System;

public class LoadWorld : MonoBehaviour
{
    public string path;
    public string path3;
    public string[] dataName;
    public string[] dataName3;
    public StatS state;
    public float endFuv = 150f;
    public float fogSpeed = 20f;
    public float timeSpeed = 0.01f;

    void Start()
    {
        state.isStart = true;
        GameData.ShowPlotPanel(1);
    }

    void Update()
    {
    }

    public void InitWord()
    {
        try
        {
            // An exception mid-loop is logged and skips the naming and the InitUI call; objects
            // already created remain.
            GameObject world = new GameObject();
            for (int i = 0; i < dataName.Length; i++)
            {
                UnityEngine.Object res = Resources.Load(path + dataName[i]);
                if (res != null)
                {
                    GameObject temp = Instantiate(res) as GameObject;
                    temp.transform.parent = world.transform;
                }
            }
            world.transform.name = "World";
            InitUI();
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    public void ChangeFuv()
    {
        // E.g. fog end 100, speed 20, target 150 steps to 120, 140, 160 and then stops, so it can
        // pass endFuv by up to fogSpeed.
        if (RenderSettings.fogEndDistance < endFuv)
        {
            RenderSettings.fogEndDistance += fogSpeed;
            Invoke("ChangeFuv", timeSpeed);
        }
    }

    public void LoadCamera()
    {
        InitUI();
    }

    public void InitUI()
    {
        try
        {
            for (int i = 0; i < dataName3.Length; i++)
            {
                UnityEngine.Object res = Resources.Load(path3 + dataName3[i]);
                if (res != null)
                {
                    Instantiate(res);
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }
}

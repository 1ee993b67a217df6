/*
 * Builds a scene in two chained coroutines. LoadCamera instantiates the dataName2 prefabs under a
 * new "SZ" root, then starts InitUI. InitUI instantiates the dataName3 prefabs, links each one's
 * MainUI to this loader and finally sets state.isStart. Each loaded prefab is followed by a
 * one-frame yield, and the roots go into all so DestoryAll can remove them. useMothd queues method
 * names that Update schedules with Invoke.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadSZ : MonoBehaviour
{
    public StatS state;
    public string path2;
    public string path3;
    public string[] dataName2;
    public string[] dataName3;
    public float endFuv = 380f;
    public float fogSpeed = 20f;
    public float timeSpeed = 0.01f;
    /// <summary>
    /// Roots made by the loader; DestoryAll destroys and removes them front to back until empty.
    /// </summary>
    private List<GameObject> all = new List<GameObject>();
    public ArrayList mothd = new ArrayList();

    void Start()
    {
        StartCoroutine(LoadCamera());
    }

    public void useMothd(string mothdName)
    {
        mothd.Add(mothdName);
    }

    void Update()
    {
        // The queue is drained fully in one frame, and each name is scheduled 0.1 seconds later
        // rather than called at once.
        while (mothd.Count > 0)
        {
            string mothdName = (string)mothd[0];
            mothd.Remove(mothdName);
            Invoke(mothdName, 0.1f);
        }
    }

    public IEnumerator StartLoad()
    {
        yield return 1;
    }

    public void StartLoadLevel()
    {
        DestoryAll();
        // LoadLevel is queued on GameData.mainMange, not on this instance, after this loader's
        // objects are destroyed.
        GameData.mainMange.useMothd("LoadLevel");
    }

    public void DestoryAll()
    {
        while (all.Count > 0)
        {
            Destroy(all[0]);
            all.RemoveAt(0);
        }
    }

    public void ChangeFuv()
    {
    }

    public IEnumerator LoadCamera()
    {
        GameObject tempObject = new GameObject();
        tempObject.transform.name = "SZ";
        for (int i = 0; i < dataName2.Length; i++)
        {
            Object res = Resources.Load(path2 + dataName2[i]);
            if (res != null)
            {
                GameObject temp = Instantiate(res) as GameObject;
                temp.transform.parent = tempObject.transform;
                yield return 0;
            }
        }
        all.Add(tempObject);
        StartCoroutine(InitUI());
        yield return 0;
    }

    public IEnumerator InitUI()
    {
        for (int i = 0; i < dataName3.Length; i++)
        {
            Object res = Resources.Load(path3 + dataName3[i]);
            if (res != null)
            {
                GameObject temp = Instantiate(res) as GameObject;
                all.Add(temp);
                // Each UI prefab must carry MainUI, since ui.load is assigned without a null
                // check.
                MainUI ui = temp.GetComponent<MainUI>();
                ui.load = this;
                yield return 0;
            }
        }
        state.isStart = true;
        yield return 0;
    }
}

/*
 * Drives a state panel for one WarObject. Each Update shows the object when show is set and runs
 * every method name queued by useMothd through Invoke. It also mirrors war.isShowHp onto panet
 * and, once war.isDis is set, removes itself from HeroState.heroState.showHeroDown and destroys
 * its GameObject after 0.1 seconds.
 */
using UnityEngine;
using System.Collections;

public class ShowStateDown : MonoBehaviour {
    public UILabel nameLable;
    public WarObject war;
    public bool show;
    public GameObject panet;

    public System.Collections.ArrayList mothd = new System.Collections.ArrayList();

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

        if (show) {
            show = false;
            Visible();
        }
        // No increment: each pass removes the first entry, so the loop runs until the queue is
        // empty.
        for (int i = 0; i < mothd.Count; )
        {
            string  n = mothd[i] as string;
            mothd.Remove(n);
            Invoke(n, 0);
        }
        if (war != null) {
            if (!war.isShowHp)
            {
                panet.SetActive(false);
            }
            else {
                panet.SetActive(true);
            }
            if (war.isDis) {
                HeroState.heroState.showHeroDown.Remove(this);
                Invoke("Dis", 0.1f);
            }
        }
    }

    public void Dis()
    {
        Destroy(gameObject);
    }

    public void SetName(string nameTemp)
    {
        nameLable.text = nameTemp;
    }

    public void useMothd(string mothdName) {
        mothd.Add(mothdName);
    }

     public void Visible1()
    {
        gameObject.SetActive(false);
    }

    public void Visible() {
        Debug.Log("显示111");
        gameObject.SetActive(true);
    }
}

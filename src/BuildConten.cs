/*
 * Fills a building's detail panel from a Building: setBuild stores it and refreshes the labels,
 * and other code can queue method names through useMothd, which Update drains every frame by
 * scheduling each with Invoke 0.1 seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BuildConten : MonoBehaviour {
    public ArrayList mothd = new ArrayList();
    public UILabel lableText;
    public UISprite bigIcon;
    public UILabel BuildCD;
    public UILabel BuildList;
    public UILabel ConsuMoney;
    public Transform UpgradeConditions;
    public UILabel Intrl;
    public Building build;
	// Use this for initialization
	void Start () {	   
	}
	
	// Update is called once per frame
	void Update () {

        // i stays 0 because Remove drops the first match, which is the entry at index 0, so the
        // loop empties the list and duplicate names are each scheduled.
        for (int i = 0; i < mothd.Count; ) {
            string str = (string)mothd[i];
            mothd.Remove(str);
            Invoke(str, 0.1f);
        }
	}

    public void useMothd(string mothdName)
    {
        this.mothd.Add(mothdName);
    }


    public void setBuild(Building build) {
        this.build = build;
        initData();
    }

    public void initData() {
        BuildCD.text = build.cdEnd + string.Empty;
        BuildList.text = build.level + string.Empty;

        ArrayList array = build.getTerm();

        string str = string.Empty;
        for (int i = 0; i < array.Count; i++) {
            str += (string)array[i];
            Debug.Log((string)array[i]+"aa");
        }
      
        if (lableText != null)
        {
            lableText.text = build.level + string.Empty;
        }
        
        Intrl.text = build.bigChar;

    }
}

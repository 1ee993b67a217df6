/*
 * Controls the recruit screen: three buttons (market, bulletin, manyMoney), a shared extract panel
 * and the child RecruitHero slots found in Start. ShowHero assigns heroObject entries to the
 * slots, queues their display and blocks the buttons while extract is up, and ResetShow undoes it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Recruit : MonoBehaviour {
    public ArrayList mothd = new ArrayList();

    public GameObject market;
    public GameObject bulletin;
    public GameObject manyMoney;

    public GameObject extract;


    public RecruitHero[] heros;

    public HeroObject[] heroObject;
	// Use this for initialization
	void Start () {
        heros = GetComponentsInChildren<RecruitHero>();
	}

    public void useMothd(string mothdName)
    {
        this.mothd.Add(mothdName);
    }

    /// <summary>
    /// Parenting extract under the chosen button and zeroing localPosition puts it on that button;
    /// setting parent back to this transform keeps the world position, so extract stays there as a
    /// child of this object. For any po other than 1 to 3, it is zeroed under its current parent.
    /// </summary>
    public void setPo(int po) {
        switch (po)
        {
            case 1:
                extract.transform.parent = market.transform;
                Debug.Log("1");
                break;
            case 2:
                extract.transform.parent = bulletin.transform;
                Debug.Log("2");
                break;
            case 3:
                extract.transform.parent = manyMoney.transform;
                Debug.Log("3");
                break;

        }
        extract.transform.localPosition= Vector3.zero ;
        extract.transform.parent=transform;
    }
	// Update is called once per frame
	void Update () {

        for(int i=0;i<mothd.Count;)
        {
            string str = (string)mothd[i];
            mothd.Remove(str);
            Invoke(str, 0.1f);
        }
	}

    public void ShowHero()
    {
        for (int i = 0; i < heroObject.Length;i++ )
        {
            heros[i].hero = heroObject[i];
            heros[i].useMothd("SetShowHero");
        }
        extract.SetActive(true);
        market.collider.enabled=false ;
        bulletin.collider.enabled = false;
        manyMoney.collider.enabled = false;
    }

    public void ResetShow()
    {
        extract.SetActive(false);
        market.collider.enabled = true;
        bulletin.collider.enabled = true;
        manyMoney.collider.enabled = true;
        for (int i = 0; i < heros.Length; i++)
        {
            heros[i].useMothd("Reset");
        }
    }
}

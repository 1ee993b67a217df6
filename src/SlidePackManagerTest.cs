/*
 * Test setup: Start builds twenty Goods numbered 0 to 19 and hands them to the SlidePack on panel,
 * which fills its cells starting from the first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SlidePackManagerTest : MonoBehaviour {

    public GameObject panel;
    public GameObject panelItem;

    public IList<object> goods;
	// Use this for initialization
    
	void Start ()
    {
	    goods = new List<object>();

        for(int i = 0; i < 20; i ++)
        {
            goods.Add(new Goods() { num = i});
        }
        Debug.Log(panel);
        panel.GetComponent<SlidePack>().InitSlidePackContent(goods);
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}

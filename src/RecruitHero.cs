/*
 * One recruit slot: Start caches the first label and sprite found on this object or its children,
 * hides the name and remembers the sprite name so Reset can restore it. SetShowHero and Reset run
 * 0.1 seconds after being queued through useMothd, which is how Recruit calls them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RecruitHero : MonoBehaviour {
    UILabel heroName;
    UISprite heroBitmap;
    public string bitStr;
    public ArrayList mothd = new ArrayList();
	// Use this for initialization
	void Start () {
        heroName = GetComponentInChildren<UILabel>();
        heroBitmap = GetComponentInChildren<UISprite>();
        bitStr = heroBitmap.spriteName;
        heroName.gameObject.SetActive(false);
	}
    public HeroObject hero { get; set; }

    public void useMothd(string mothdName)
    {
        this.mothd.Add(mothdName);
    }

    public void SetShowHero()
    {
        // With no hero assigned the slot is left as it is.
        if (hero != null)
        {
            heroName.gameObject.SetActive(true);
            heroName.text = hero.name;
            // Quality 1 to 6 maps to white, green, blue, purple, orange and red; any other value
            // keeps the label's previous color.
            switch (hero.qual)
            {
                case 1:
                    heroName.color = Color.white;
                    break; 
                case 2:
                    heroName.color = Color.green;
                    break; 
                case 3:
                    heroName.color = Color.blue;
                    break; 
                case 4:
                    heroName.color = new Color(128f / 255f, 0f, 128f / 255f);    //purple
                    break; 
                case 5:
                    heroName.color = new Color(1f, 165f / 255f, 0f);    //orange
                    break; 
                case 6:
                    heroName.color = Color.red;
                    break;
            }
        }
    }

    public void Reset()
    {
        heroName.gameObject.SetActive(false);
        heroBitmap.spriteName = bitStr;

    }
    // Update is called once per frame
    void Update()
    {
        // Same drain loop as in Recruit: each queued name is removed and scheduled.
        for (int i = 0; i < mothd.Count; )
        {
            string str = (string)mothd[i];
            mothd.Remove(str);
            Invoke(str, 0.1f);
        }
    }
}

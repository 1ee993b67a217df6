/*
 * Lays out the chat string as a grid of cells, one per character. A four-character run of left
 * bracket, sprite name and right bracket becomes one sprite cell from atlas instead. Setting
 * isCheng makes the next Update rebuild the cells: ShowChat destroys the cells in games, then
 * walks the string and places each new cell by its running index count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MakeChat : MonoBehaviour {
    public string chat;
    public GameObject spMode;
    public float width=28;
    public float heigth=28;
    public List<GameObject> games = new List<GameObject>();
    public int count = 0;
    /// <summary>
    /// Number of cells per row; it must be above zero for the modulo and division below.
    /// </summary>
    public int lineCount = 0;
    public int max = 0;
    public GameObject lableMode;
    public bool isCheng=false;

    public UIAtlas atlas;

    public char left = '['; 
    public char right = ']';
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (isCheng)
        {
            isCheng = false;
            ShowChat();  
        }
	}

    public void ShowChat()
    {
        count = 0;
        // RemoveAt(0) shifts the list each time, so the loop runs until games is empty without
        // advancing i.
        for (int i = 0; i < games.Count; )
        {
            GameObject obj = games[i];
            games.RemoveAt(i);
            Destroy(obj);
        }
        
       BetterList<string> sprs = atlas.GetListOfSprites();
       
            for (int j = 0; j < chat.Length; j++)
            {
                // Only a window of exactly four characters is compared, so only sprite names two
                // characters long can ever match.
                if (j + 4 <= chat.Length)
                {

                    string str = chat.Substring(j, 4);
                    bool lab = true;

                    for (int i = 0; i < sprs.size; i++)
                    {

                        if ((left + sprs[i] + right).Equals(str))
                        {
                            GameObject temp = Instantiate(spMode) as GameObject;
                            

                            UISprite spr = temp.GetComponentInChildren<UISprite>();
                            spr.spriteName = sprs[i];
                            temp.transform.parent = this.transform;
                            Vector3 vec = Vector3.zero;
                            // Column is count % lineCount and row is count / lineCount. With
                            // lineCount 10 and 28 × 28 cells, count 13 lands at x 84, y -28.
                            vec.x = count % lineCount * width;
                            vec.y = -(count / lineCount * heigth);
                            lab = false;
                            temp.transform.localScale = Vector3.one;
                            temp.transform.localPosition = vec;
                            count++;
                            // Together with the loop's j++, this skips the whole four-character
                            // token.
                            j += 3;
                            games.Add(temp);
                            break;
                        }
                    }
                    if (lab)
                    {
                        GameObject temp = Instantiate(lableMode) as GameObject;
                        UILabel lab1 = temp.GetComponentInChildren<UILabel>();
                        lab1.text = chat.Substring(j, 1);
                        temp.transform.parent = this.transform;
                        temp.transform.localScale = Vector3.one;
                        Vector3 vec = Vector3.zero;
                        vec.x = count % lineCount * width;
                        vec.y = -(count / lineCount * heigth);
                        temp.transform.localPosition = vec;
                        games.Add(temp);
                        count++;
                    }
                }
                else
                {
                    GameObject temp = Instantiate(lableMode.gameObject) as GameObject;
                    UILabel lab1 = temp.GetComponentInChildren<UILabel>();
                    lab1.text = chat.Substring(j, 1);
                    temp.transform.parent = this.transform;
                    temp.transform.localScale= Vector3.one; 

                    Vector3 vec = Vector3.zero;
                    vec.x = count % lineCount * width;
                    vec.y = -(count / lineCount * heigth);
                    temp.transform.localPosition = vec;
                    games.Add(temp);
                    count++;
                }
            }
       
    }
}

/*
 * Fills one ranking row with the rank, the name and two numbers as text. A medal sprite is shown
 * only for ranks 1 to 3, and each of those ranks has its own sprite.
 */
using UnityEngine;

public class PaiHangItem : MonoBehaviour {

	public UILabel2[] labText;
	public UISprite sprite;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void show(int lab1 , string name , int lab2 , int lab3)
	{
		sprite.gameObject.SetActive(!(lab1 < 1 || lab1 > 3));
		switch (lab1) 
		{
		case 1:
			sprite.spriteName = "NewUI_v001_jstxz_djs";
			break;
		case 2:
			sprite.spriteName = "NewUI_v001_jstxz_dj1";
			break;
		case 3:
			sprite.spriteName = "NewUI_v001_jstxz_dj";
			break;
		}
		labText [0].text = lab1.ToString();
		labText [1].text = name;
		labText [2].text = lab2.ToString();
		labText [3].text = lab3.ToString();
	}
}

/*
 * Draws a number of up to three digits, using one sprite per digit named after that digit, and
 * spaces the sprites 14 units apart around the centre. A number with four or more digits leaves
 * the sprites as they were.
 */
using UnityEngine;

public class LevelImgManager : MonoBehaviour {
	public UISprite[] LvImg;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	// 显示等级
	public void show(int level)
	{
		// The case is chosen by the length of the decimal string: 7 gives case 1, 42 gives case 2
		// and 105 gives case 3.
		switch(level.ToString().Length)
		{
		case 1:
			LvImg[0].gameObject.SetActive(true);
			LvImg[1].gameObject.SetActive(false);
			LvImg[2].gameObject.SetActive(false);
			Vector3 lvImgPos = new Vector3(0,0,-6);
			LvImg[0].transform.localPosition = lvImgPos;
			LvImg[0].spriteName = string.Format("{0}",level);
			break;
		case 2:
			LvImg[0].gameObject.SetActive(true);
			LvImg[1].gameObject.SetActive(true);
			LvImg[2].gameObject.SetActive(false);
			lvImgPos = new Vector3(-7,0,-6);
			Vector3 lvImgPos1 = new Vector3(7,0,-6);
			LvImg[0].transform.localPosition = lvImgPos;
			LvImg[1].transform.localPosition = lvImgPos1;
			LvImg[0].spriteName = string.Format("{0}",level / 10);
			LvImg[1].spriteName = string.Format("{0}", level % 10);
			break;
		case 3:
			LvImg[0].gameObject.SetActive(true);
			LvImg[1].gameObject.SetActive(true);
			LvImg[2].gameObject.SetActive(true);
			lvImgPos = new Vector3(-14,0,-6);
			lvImgPos1 = new Vector3(0,0,-6);
			Vector3 lvImgPos2 = new Vector3(14,0,-6);
			LvImg[0].transform.localPosition = lvImgPos;
			LvImg[1].transform.localPosition = lvImgPos1;
			LvImg[2].transform.localPosition = lvImgPos2;
			LvImg[0].spriteName = string.Format("{0}",level / 100);
			// For 105 the digits come out as 105/100 = 1, 105%100/10 = 0 and 105%100%10 = 5.
			LvImg[1].spriteName = string.Format("{0}", level%100 /10);
			LvImg[2].spriteName = string.Format("{0}", level%100 %10);
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// This is a write-only shortcut that shows or hides the whole GameObject.
	/// </summary>
	public bool active
	{
		set{gameObject.SetActive(value);}
	}
}

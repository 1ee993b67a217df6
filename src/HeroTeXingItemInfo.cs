/*
 * Fills one trait row with a name, effect text and description, picks the active or inactive
 * background sprite, and sizes the BoxCollider to the description's measured height plus 45.
 */
using UnityEngine;

public class HeroTeXingItemInfo : MonoBehaviour {
	public UILabel[] text;
	public UISprite sprite;
	public BoxCollider box;
	public UILabel2 content;
	public float y = 0;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void show(string name, string num, string content,bool isActive)
	{
		text[0].text = name;
		text[1].text = num;
		this.content.text = string.Format("{1}{0}", content, isActive?string.Empty:string.Empty);
		sprite.spriteName = isActive?"NewUI_v001_rw_disd0":"NewUI_v001_rw_disd";
		y = this.content.relativeSize.y;
		// For example, a description 55 high gives a box 100 high centred at 5.
		box.center = new Vector3(box.center.x, (y-45)/2f);
		box.size = new Vector3(box.size.x,y + 45);
	}

}

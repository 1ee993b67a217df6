using UnityEngine;

public class ReincarnationWin : MonoBehaviour {
	public ZhangSheng zs;
	public HeroObject showHero;

	public UISprite heroIcon;
	public UILabel heroName;
	public UILabel Level;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Only the name is filled in; the icon and level labels are left as they are.
	/// </summary>
	public void Show(HeroObject hero)
	{
		showHero = hero;
		heroName.text = showHero.name;
	}
	public void Invisible()
	{
		gameObject.SetActive(false);
		zs.visible(true);
	}
}

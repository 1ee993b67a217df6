using UnityEngine;

public class SeatObject : MonoBehaviour {

	public bool isHaveHero;
	public bool isFree;
	public SelectRols hero;
	public int getMoeny = 100;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseDown()
	{
		// The manager handles the click before the hero is shown, because OnClick may hide every
		// role.
		SelctMange.mange.OnClick (this);
		if (this.hero != null) 
		{
			hero.SetShow();
		}
	}
}

using UnityEngine;

/// <summary>
/// Holds the toast shown for a reincarnation and the hero it concerns.
/// </summary>
public class Reincarnation : MonoBehaviour {
	public ReincarnationWin winToast;
	public HeroObject showHero;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}

/*
 * Holds inspector references to labels and sprites for a hero's stats and skills, plus showHero.
 * Start, Update and Reset are all empty, so nothing here fills them.
 */
using UnityEngine;

public class HeroInfo : MonoBehaviour {
	public UILabel attack;
	public UILabel defense;
	public UILabel force;
	public UILabel hp;
	public  HeroObject showHero;
	public UISprite name;
	public  UISprite rageSkillName;
	public  UISprite normalSkillName;
	public  UISprite rageSkillIocn;
	public  UISprite normalSkillIcon;
	public	UISprite normalSkillReadme;
	public  UISprite rageSkillReadme;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void Reset()
	{

	}
}

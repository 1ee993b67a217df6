/*
 * On press-down, shows this icon's hero in the linked TGShowHero detail area.
 */
using UnityEngine;

public class TiGuanShowItem : MonoBehaviour
{
	public HeroIconItem item;
	public TGShowHero tgShowHero;

	private void OnPress(bool press)
	{ 

        Debug.Log("点击");
		if(press)
		{
			tgShowHero.SetHeroData(item.heroObj);
		}
	}
}

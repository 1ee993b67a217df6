/*
 * Draws one reward entry: an icon, a name, an amount or level, and quality frames, for a hero, an
 * item or a plain currency amount. A caller fills in goods, count or showHeroType before calling
 * Show, because Show and ShowTips choose their branch from whichever of hero, goods or count is
 * set.
 */
using UnityEngine;

public class DuelRewardGoodsItem : MonoBehaviour,ITipsBase
{
	public UITexture icon;
	public UILabel[] labText;
	public GameObject sprite;
	public GameObject type;
	public UISprite xkType;
	public UISprite attType;

	public Goods goods;
	public HeroObject hero;
	public UISprite disJia;
    public LevelImgManager levelImg;
    public GameObject lvBackground;
	public string count;
    public UISprite background;
    public UISprite boxBg;

	/// <summary>
	/// Icon source is chosen in this order: a hero with a frame uses the head icon and hero quality
	/// frame, goods use the equipment icon and goods quality frame, and a non-empty count text also
	/// uses the equipment icon.
	/// </summary>
	public void Show(string iconName, string iconPath, string name, string number)
	{
		icon.gameObject.SetActive(true);
		if (lvBackground != null)
		{
            // The level backdrop is shown only when the amount text is non-empty.
            lvBackground.SetActive(number.Length > 0);
		}

        if (hero != null && boxBg != null)
        {
            icon.aynascMainTexture = IconManager.getHeadIcon(iconName);
            boxBg.spriteName = ToolManager.GetHeroBackground(hero.qual);
        }
        else if (goods != null)
        {
            icon.aynascMainTexture = IconManager.getEquipIcon(iconName);
            boxBg.spriteName = Goods.GetQualImgName(goods.qual);
        }
        else if (count != null&&count.Length>0)
        {
            icon.aynascMainTexture = IconManager.getEquipIcon(iconName);
        }

        if (labText != null && labText.Length > 0)
        {
            labText[0].text = name;
        }           

		if (labText != null && labText.Length > 1)
		{
            // With a level image, the amount text is read as '+'-separated integers and summed,
            // skipping empty parts. For example, "3+2" shows level 5 and "+4" shows 4. The image
            // is switched on only for a positive sum, and a part that is not an integer makes
            // int.Parse throw.
            if (levelImg)
            {
                string[] lvs = number.Split('+');
                int count=0;
                for (int i = 0; i < lvs.Length; i++)
                {
                    if(lvs[i].Length>0)
                    {
                        count+=int.Parse(lvs[i]);
                    }
                }
                if(count>0)
                {
                    levelImg.active = true;
                }
                levelImg.show(count);
            }
            else
            {
                labText[1].text = number;   
            }

		}

        // This replaces any frame chosen above: it uses the goods quality sprite when goods is
        // set, and otherwise the fixed frame sprite.
        if (boxBg != null)
        {
            if (goods != null)
            {
                boxBg.spriteName = Goods.GetQualImgName(goods.qual);
            }
            else
            {
                boxBg.spriteName = "NewUI_v001_rw_kk";
            }
        }
        // Reads hero.qual, so a background sprite requires hero to be set. Qualities 1 to 7 each
        // pick a sprite, and any other value leaves it unchanged.
        if (background != null)
        {
            switch (hero.qual)
            {
                case 1:
                    background.spriteName = "NewUI_v001_rw_bs";
                    break;
                case 2:
                    background.spriteName = "NewUI_v001_rw_ns";
                    break;
                case 3:
                    background.spriteName = "NewUI_v001_rw_ls";
                    break;
                case 4:
                    background.spriteName = "NewUI_v001_rw_zs";
                    break;
                case 5:
                    background.spriteName = "NewUI_v001_rw_cs";
                    break;
                case 6:
                    background.spriteName = "NewUI_v001_rw_hs";
                    break;
                case 7:
                    background.spriteName = "NewUI_v001_rw_Hs1";
                    break;
                default:
                    break;
            }
        }
	}

	public void Hide()
	{
		icon.gameObject.SetActive(false);
        levelImg.active = false;
	}

	/// <summary>
	/// Stores the hero, which makes later Show and ShowTips calls use the hero branch. Element 1 of
	/// the returned pair goes to xkType and element 0 to attType.
	/// </summary>
	public void showHeroType(HeroObject hero)
	{
		this.hero = hero;

		string[] Imgs = HeroObject.GetAttTypeAndType(hero);
		if (xkType != null && xkType != null)
		{
			xkType.spriteName = Imgs[1];
		}
		if (attType != null && attType != null)
		{
			attType.spriteName = Imgs[0];
		}
	}

	/// <summary>
	/// Write-only toggle for the disJia sprite, ignored when that sprite is not assigned.
	/// </summary>
	public bool disEnd
	{
		set
		{
			if (disJia != null)
			{
				disJia.gameObject.SetActive(value);
			}
		}
	}

	#region 物品提示
	/// <summary>
	/// Tip content follows the same priority as Show: hero, then goods, then the count text.
	/// </summary>
	public void ShowTips(Vector3 vec, GameObject panel)
	{
		if (hero != null)
		{
			TipsBase.ShowTips(hero, vec, panel);
		}
		else if (goods != null)
		{
			TipsBase.ShowTips(goods, vec, panel);
		}
		else if (count.Length > 0)
		{
			TipsBase.ShowTips(count, vec, panel);
		}
	}
	#endregion
}

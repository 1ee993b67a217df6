/*
 * Fills one reward slot with an icon and a caption for a Goods or a HeroObject. A null argument
 * hides the slot. Any other object type activates the slot but leaves its texture and label
 * unchanged.
 */
using UnityEngine;

/// <summary>
/// 一个物品
/// </summary>
public class GiftItem : MonoBehaviour
{

	public UILabel labName;

	public UITexture texture;

	public Goods goods;

	public HeroObject hero;

	void Start ()
	{
	}

	void Update ()
	{
	}

	public void Show (object obj)
	{
		gameObject.SetActive (obj != null);
		if (obj is Goods) {
			goods =  obj as Goods;
				// A name starting with VIP takes its icon from iconName plus num and prints the
				// number with no ×. For example, the VIP entry LimitGiftItem builds (iconName
				// "NewUI_v001_SC_Vip", num 3) looks up "NewUI_v001_SC_Vip3" and reads "VIP3".
				if(!goods.name.StartsWith("VIP")){
					texture.aynascMainTexture = IconManager.getEquipIcon (goods.iconName);
					labName.text = string.Format ("{0}×{1}", goods.name, goods.num);
				}else{
					texture.aynascMainTexture = IconManager.getEquipIcon (goods.iconName+goods.num.ToString());
					labName.text = string.Format ("{0}{1}", goods.name, goods.num);
				}
		}
		if (obj is HeroObject) {
			hero = obj as HeroObject;
			texture.aynascMainTexture = IconManager
						.getHeadIcon (ClientResData.getClientRes (hero.modeId).iconName);
			labName.text = string.Format ("{0}×1", hero.name);
		}

	}

	/// <summary>
	/// Works the same as Show(object), except a hero's caption uses n as its count instead of a
	/// fixed 1.
	/// </summary>
	public void Show (object obj, int n)
	{
		gameObject.SetActive (obj != null);
		if (obj is Goods) {
			goods =  obj as Goods;
				if(!goods.name.StartsWith("VIP")){
					texture.aynascMainTexture = IconManager.getEquipIcon (goods.iconName);
					labName.text = string.Format ("{0}×{1}", goods.name, goods.num);
				}else{
					texture.aynascMainTexture = IconManager.getEquipIcon (goods.iconName+goods.num.ToString());
					labName.text = string.Format ("{0}{1}", goods.name, goods.num);
				}
		}
		if (obj is HeroObject) {
			hero = obj as HeroObject;
			texture.aynascMainTexture = IconManager
				.getHeadIcon (ClientResData.getClientRes (hero.modeId).iconName);
			labName.text = string.Format ("{0}×{1}", hero.name, n);
		}
	}
}

/*
 * Book slot in the skill-upgrade screen. A non-bag slot shows the book icon and a success rate
 * looked up in SkillUPGradeInfo for the skill selected in SkillUpgradManager. A bag slot hands its
 * display to the GoodsItem on the same object.
 */
using UnityEngine;
/// <summary>
/// 技能升级用书
/// </summary>
public class SkillUpgradBookInfo : GameObjInfoBase {
	public UITexture texture;
	public UILabel2 labText;
	public UISprite sele;
	private int num;
	private Goods _goods;
	//是否为背包中的物品
	public bool isBBGoods;
	public SkillUpgradBookInfo bbSkillUpgradBookInfo;

	//成功率
	public int Num{
		get{return num;}
		set{
			num = value;
			if(!isBBGoods){
				labText.text = string.Format("{0}%", num);
			}
		}
	}

	public Goods goods{
		get{return _goods;}
		set{
			_goods = value;
			if(isBBGoods){
				gameObject.GetComponent<GoodsItem>().Show(_goods);
			}else{
				texture.gameObject.SetActive(_goods != null);
				sele.gameObject.SetActive(_goods != null);
				if(_goods != null){
					texture.aynascMainTexture = IconManager.getEquipIcon(_goods.iconName);
				}
			}
		}
	}

	public void Show(Goods goods, SkillUpgradBookInfo bbSkillUpgradBookInfo, bool isBBGoods){
		this.isBBGoods = isBBGoods;
		this.bbSkillUpgradBookInfo = bbSkillUpgradBookInfo;
		// Refreshes the linked bag slot as a bag item with its own goods, and hides it once that
		// goods count reaches 0.
		if(bbSkillUpgradBookInfo != null && !isBBGoods){
			bbSkillUpgradBookInfo.Show(bbSkillUpgradBookInfo.goods, null, true);
			bbSkillUpgradBookInfo.gameObject.SetActive(bbSkillUpgradBookInfo.goods.num > 0);
		}
		this.goods = goods;
		SkillUpgradManager upgradManager = manager as SkillUpgradManager;
		if(goods != null && upgradManager.currSkillBtnInfo != null){
			Skill skill = upgradManager.currSkillBtnInfo.skill;
			// Sort 3100 looks up bookRate by the book's quality, and 3101 uses SpecialBookRate;
			// any other sort leaves Num unchanged.
			if(goods.sort == 3100){
				Num = SkillUPGradeInfo.SkillUPGradeData[skill.qual][skill.level].bookRate[goods.qual];
			}else if(goods.sort == 3101){
				Num = SkillUPGradeInfo.SkillUPGradeData[skill.qual][skill.level].SpecialBookRate;
			}
		}else{
			Num = 0;
		}
	}
}

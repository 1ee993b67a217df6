/*
 * Shows one required material slot: the goods' icon, its name tinted by quality, and how many the
 * player holds against the amount needed. isOk then reports whether the held count reaches the
 * need. An id not found in GameData.allGoods clears the slot.
 */
using UnityEngine;
using System;

public class ZSGoods : MonoBehaviour {
    public UITexture goodsIcon;
    public UILabel countLable;
    public Goods goods;
    private int allCount1;
    public GameObject heiKuang;
    public int count1;
    public UILabel goodsName;
    public UISprite bg;
    public void SetData(string goodsId, int allCount)
    {
        int count = 0;
        // Local variable hides the goods field; the field is not set here.
        Goods goods = GetGoods(goodsId);
        
        if (bg)
        {
            bg.gameObject.SetActive(goods != null);
        }

        if (goods!=null)
        {
            heiKuang.SetActive(true);
            int qual = goods.qual;
            float[] color = HeroObject.GetZBFontColor(qual);
    	    // The color table is divided by 255 to map it to Unity's 0–1 color range.
    	    goodsName.color = new Color(color[0]/255,color[1]/255,color[2]/255,1);
            goodsName.effectStyle = UILabel.Effect.Outline;
            goodsName.text = goods.name;
            goodsIcon.gameObject.SetActive(true);
            goodsIcon.aynascMainTexture = IconManager.getEquipIcon(goods.iconName);

            // Adds up num over every BBGoods entry with this baseId, e.g. stacks of 3 and 4 give
            // 7; against 10 needed the label reads "7/10" in red.
            for (int i = 0; i < GameData.BBGoods.Count; i++)
            {
                if (GameData.BBGoods[i].baseId.Equals(goodsId))
                {
                    count += GameData.BBGoods[i].num;
                }
            }

            if (count < allCount)
            {
                countLable.color = Color.red;
            }
            else
            {
                countLable.color = Color.white;
            }
            countLable.text = count + "/" + allCount;
            //装备背景显示
            if (bg)
            {
                bg.spriteName = Goods.GetQualImgName(goods.qual);
            }

        }
        else
        {
            goodsName.text = string.Empty;
            countLable.text = string.Empty;
            goodsIcon.gameObject.SetActive(false);
            heiKuang.SetActive(false);
        }
        // Kept for isOk. For an unknown id count stays 0, so isOk is true only when allCount is 0
        // or less.
        count1 = count;
        allCount1 = allCount;
    }
    public bool isOk()
    {
        if(allCount1>count1)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    public Goods GetGoods(string id)
    {
        if (GameData.allGoods.ContainsKey(id))
        {
            return GameData.allGoods[id];
        }
        return null;
    }
}

/*
 * Holds one reward entry parsed from JSON and applies it to the player's game state. fromJson
 * reads id, type and the raw content, then decodes content into goods, heroes or hero souls
 * according to type. GetArray and GetBoxFromJson wrap it for lists and for single keyed boxes.
 * AddBoxCOContent writes the reward into GameData: the bag and CP goods lists, the hero array,
 * hero souls, or the gold, stone and prac counters on the role. GetActualBoxCO builds a copy whose
 * goods counts are reduced by what the inventory already holds.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoxCO : EEJsonObjectInterface
{
    public string id;
    public int type;
    public EEJson content;
    public Goods[] goods;
    public HeroObject[] heros;
    public HeroSoulItem[] heroSoulItem;
    /// <summary>
    /// 这个是物品数量，如果物品类型是金币，钻石，元宝之类的，只显示这一个.
    /// </summary>
    public int num;

    /// <summary>
    /// AddBoxCOContent calls this first, but its body is empty, so it changes nothing.
    /// </summary>
    public void SetData()
    {
    }

    /// <summary>
    /// 添加奖励数据。
    /// </summary>
    /// <param name="box"></param>
    public static void AddBoxCOContent(BoxCO box)
    {
        // A null box changes no data but still sets MainUI.updateData at the end.
        if (box != null)
        {
            box.SetData();
            switch (box.type)
            {

                // gold and roleHead boxes make no change here; the "gold" id is handled under the
                // infos case instead.
                case (int)BOXCONTENTTYPE.gold:
                    break;
                case (int)BOXCONTENTTYPE.items:



                    /*
                     * 原来的存在的物品就直接根据id查询背包里面是否存在物品，如果存在就叠加，如果不存在就创建并存放到背包里面.
                     * */
                    if (box.goods != null && box.goods.Length > 0)
                    {
                        for (int i = 0; i < box.goods.Length; i++)
                        {
                            // Each goods entry goes to the list chosen by its location; entries
                            // with any other location are skipped.
                            switch (box.goods[i].location)
                            {
                                case (int)GOODSLOCATION.BB:
                                {
                                        // Matching is by id, and only the first match is touched.
                                        List<Goods> goods = GameData.BBGoods.FindAll(delegate (Goods x) { return x.id.Equals(box.goods[i].id); });
                                        if (goods.Count > 0)
                                        {
                                            // The inventory count is replaced with the box's
                                            // count, not added to it, so the box's num is taken as
                                            // the new total. Example: the bag holds 5 and the box
                                            // says 8, so the bag entry becomes 8. A total of 0
                                            // removes the entry.
                                            goods[0].num = box.goods[i].num;
                                            if (goods[0].num == 0)
                                            {
                                                GameData.BBGoods.Remove(goods[0]);
                                            }
                                        }
                                        else
                                        {
                                            // A new entry is the box's own Goods object after
                                            // GetDate is called on it, so the box and the list
                                            // share that instance.
                                            box.goods[i].GetDate();
                                            GameData.BBGoods.Add(box.goods[i]);
                                        }
                                    }
                                    break;
                                case (int)GOODSLOCATION.CP:
                                {
                                        List<Goods> goods = GameData.CPGoods.FindAll(delegate (Goods x) { return x.id.Equals(box.goods[i].id); });
                                        if (goods.Count > 0)
                                        {
                                            goods[0].num = box.goods[i].num;
                                            if (goods[0].num == 0)
                                            {
                                                GameData.CPGoods.Remove(goods[0]);
                                            }
                                        }
                                        else
                                        {
                                            box.goods[i].GetDate();
                                            GameData.CPGoods.Add(box.goods[i]);
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                    break;
                case (int)BOXCONTENTTYPE.sr:
                case (int)BOXCONTENTTYPE.ssr:
                    {
                        // The hero array is rebuilt through a list because arrays cannot grow; new
                        // heroes are appended after the existing ones.
                        List<HeroObject> heros = new List<HeroObject>(GameData.heros);
                        if (box.heros != null)
                        {
                            for (int i = 0; i < box.heros.Length; i++)
                            {
                                box.heros[i].Copy();
                                heros.Add(box.heros[i]);
                            }
                        }
                        GameData.heros = heros.ToArray();
                    }
                    break;
                case (int)BOXCONTENTTYPE.herosoul:
                    {
                        for (int i = 0; i < box.heroSoulItem.Length; i++)
                        {
                            GameData.role.AddHeroSoul(box.heroSoulItem[i]);
                        }
                    }
                    break;
                case (int)BOXCONTENTTYPE.infos:
                    {
                        // Only the first integer of content is used. It becomes num and is added
                        // to the role counter chosen by id. Example: id "stone" with content [30]
                        // adds 30 to qhs. Unknown ids only set num.
                        int[] tempValue = ToolManager.GetIntArray(box.content);
                        if (tempValue.Length > 0)
                        {
                            box.num = tempValue[0];
                            switch (box.id)
                            {
                                //金钱
                                case "gold":
                                    GameData.role.gd += tempValue[0];
                                    break;
                                case "stone":
                                    GameData.role.qhs += tempValue[0];
                                    break;
                                case "prac":
                                    GameData.role.xw += tempValue[0];
                                    break;

                            }
                        }
                    }
                    break;
                case (int)BOXCONTENTTYPE.roleHead:
                    break;

            }
        }
        // Raised on every call, including when the box is null.
        MainUI.updateData=true;
    }

    /// <summary>
    /// Returns a new box whose goods are copies with num reduced by what the inventory already
    /// holds of the same item. id, type, heroes and hero souls are carried over, the hero and soul
    /// arrays by reference. content and num stay unset.
    /// </summary>
    public BoxCO GetActualBoxCO()
    {
        BoxCO tempCO = new BoxCO();

        tempCO.id = id;
        tempCO.type = type;
        tempCO.heros = heros;
        tempCO.heroSoulItem = heroSoulItem;
        if (goods != null && goods.Length > 0)
        {

            tempCO.goods = new Goods[goods.Length];
            for (int i = 0; i < goods.Length; i++)
            {
                Goods tempGoods = goods[i].Copy() ;
                tempGoods.growProp = goods[i].growProp;
                tempGoods.growType = goods[i].growType;
                List<Goods> mGoods = null;
                if (goods[i].location==(int)GOODSLOCATION.BB)
                {

                    // Bag goods are matched by id and CP goods by baseId, and the counts of all
                    // matches are summed.
                    mGoods = GameData.BBGoods.FindAll(delegate (Goods x) { return x.id.Equals(tempGoods.id); });
                }
                else
				if (goods[i].location==(int)GOODSLOCATION.CP)
                {

                    mGoods = GameData.CPGoods.FindAll(delegate (Goods x) { return x.baseId.Equals(tempGoods.baseId); });
                }

                if (mGoods != null && mGoods.Count > 0)
				{
					Debug.Log(string.Format("当前背包寻到的物品数量:{0}", mGoods.Count));
					int lGoodsNum = 0;
					for (int j = 0; j < mGoods.Count; j++) {
						lGoodsNum += mGoods[j].num;
					}
                    // Example: the box says 10 and two bag entries hold 3 and 4, so the result is
                    // 10 - 7 = 3. With no match, or with another location, the copy keeps the
                    // count Copy gave it.
                    tempGoods.num = goods[i].num - lGoodsNum;

                }
                else
                {
					Debug.Log( mGoods );
                }
                tempCO.goods[i] =tempGoods;
            }
        }

        return tempCO;

    }

    /// <summary>
    /// Returns false when id, type or content is missing. After that it always returns true, even
    /// if decoding content throws, because the exception is only logged.
    /// </summary>
    public bool fromJson(EEJson json)
    {
        if (!json.getValue("id", out id))
        {
            return false;
        }

        if (!json.getValue("type", out type))
        {
            return false;
        }

        if (!json.getValue("content", out content))
        {
            return false;
        }
        // An empty content leaves goods, heros and heroSoulItem as they were.
        int lcount = content.Count();
        if (lcount > 0)
        {
            try {
                // items decode to Goods, sr and ssr to heroes, and herosoul to soul items. Other
                // types keep only the raw content, which AddBoxCOContent reads for infos.
                if (type == (int)BOXCONTENTTYPE.items)
			{
                    goods = Goods.GetArray(content);
                    for (int i = 0; i < goods.Length; i++)
                    {
                        goods[i].GetDate();
                    }
                }
                else if (type == (int)BOXCONTENTTYPE.sr || type == (int)BOXCONTENTTYPE.ssr)
                {
                    heros = HeroObject.GetArray(content);
                    for (int i = 0; i < heros.Length; i++)
                    {
                        heros[i].Copy();
                    }

                }
                else if (type == (int)BOXCONTENTTYPE.herosoul)
                {
                    heroSoulItem = HeroSoulItem.GetArray(content);

                }
            }
            catch (System.Exception ex) {
                Debug.Log(ex.Message);
            }
            }

            return true;
    }




    public static BoxCO[] GetArray(EEJson json, string key)
    {
        EEJson lJson = null;
        json.getValue(key, out lJson);
        return GetArray(lJson);
    }

    /// <summary>
    /// Builds one BoxCO per element. A false result from fromJson is not checked, so such an
    /// element keeps whatever fields were read before the failure.
    /// </summary>
    public static BoxCO[] GetArray(EEJson json)
    {
        if (json == null)
        {
            return null;
        }
        BoxCO[] lobjs = new BoxCO[json.Count()];
        for (int index = 0; index < lobjs.Length; index++)
        {
            lobjs[index] = new BoxCO();
            lobjs[index].fromJson(json.getAt(index));
        }
        return lobjs;
    }



    /// <summary>
    /// 获取不为空的宝箱。
    /// </summary>
    /// <param name="json"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public static BoxCO GetBoxFromJson(EEJson json,string name)
    {
        BoxCO lBox = null;
        EEJson tempJson;
        // A box is built only when the key exists, its value is not null and its string form is
        // not empty, so an empty field yields null rather than an empty box.
        if (json.getValue(name, out tempJson) && tempJson != null && !tempJson.getString().Equals(string.Empty))
        {
            lBox = new BoxCO();
            lBox.fromJson(tempJson);
        }
        return lBox;

    }





}

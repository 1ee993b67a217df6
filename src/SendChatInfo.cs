/*
 * On a successful chat send, applies the returned "delItem" list to the bag. An item whose id
 * matches takes the new count and is removed at zero. An unknown id is added as a new entry.
 */
using System;
using System.Collections.Generic;


//发送聊天
public class SendChatInfo : DataBase {

  public SendChatInfo(EEJson data) : base(data){
	}
    public override void SetData(){
        if (IsResultTrue())
        {
            EEJson json = null;
            if (Json.getValue("delItem", out json))
            {
                Goods[] goodsList = Goods.GetArray(json);
                for (int i = 0; i < goodsList.Length; i++ )
                {
                    // Only the first bag entry with the id is updated.
                    List<Goods> temp = GameData.BBGoods.FindAll(x => x.id.Equals(goodsList[i].id));
                    if (temp.Count > 0)
                    {
                        temp[0].num = goodsList[i].num;
                        if (temp[0].num == 0)
                        {
                            GameData.BBGoods.Remove(temp[0]);
                        }
                    }
                    else {
                        goodsList[i].GetDate();
                        GameData.BBGoods.Add(goodsList[i]);
                    }
                }
            }
        }
    }
}

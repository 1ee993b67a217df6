/*
 * Holds the workshop's data model and its request and reply messages.
 * WorkshopGetDataMessageForReceive turns the server's list of craftable equipment ids into
 * WorkshopItemData entries, each with EquipFragmentData for the catalogue goods whose effect names
 * that equipment, linked to the owned copy in GameData.CPGoods. Each ForSend class builds JSON
 * with a command code, sends itself through LoadDataBase, and in SetData passes the reply JSON to
 * its WorkshopSystem callback. The ForReceive classes parse that JSON and return false when rs is
 * below 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipFragmentData
{
    public int index = 0;                       //碎片的索引值
    public string goodsId = null;               //碎片信息中的ID
    public Goods linkGoods = null;              //背包中对应的碎片物品
    public WorkshopItemData mEquip = null;      //所属的合成装备
}

public class WorkshopItemData
{
    public string equipId = null;   //装备ID
    public int maxFragmentNum = 0;  //总共能提供的碎片数量

    //碎片信息
    public EquipFragmentData[] fragments = new EquipFragmentData[6];

    /// <summary>
    /// Linear search by goodsId; returns 0 both for a match in slot 0 and when nothing matches.
    /// </summary>
    public int getFragIndex(string fragId)
    {
        for (int i = 0; i < this.fragments.Length; i++)
        {
            if (this.fragments[i].goodsId.Equals(fragId))
                return i;
        }

        return 0;
    }
}

//点击工坊的时候请求数据
public class WorkshopGetDataMessageForSend : DataBase
{
    public WorkshopGetDataMessageForSend()
        : base(null)
    {
    }

    public void Send(UnityEngine.Object obj, string str)
    {
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 404001);
        // SendJson must be set before SendData, which sends this object.
        SendJson = json;

        LoadDataBase.loadDataBase.SendData(this);
    }

    public override void SetData()
    {
        WorkshopSystem.getInstance().onDataSynchronize(Json);
    }
}
public class WorkshopGetDataMessageForReceive
{
    //总共可以合成物品的Id
    public string[] equipIds;
    //总共可以合成的碎片的Id
    public List<WorkshopItemData> mData = new List<WorkshopItemData>();

    public int rs;
    //接收数据
    public bool Receive(EEJson json)
    {
        // rs is read first; below 1, the method returns false and equipIds and mData are left
        // untouched.
        json.getValue("rs", out rs);

        if (rs < 1)
        {
            return false;
        }

        EEJson temp;
        if (json.getValue("result", out temp))
        {
            int len = temp.Count();
            if (temp != null && len > 0)
            {
                // Each element of the result array is read as a string id.
                equipIds = new string[len];
                for (int i = 0; i < len; i++)
                {
                    equipIds[i] = temp.getAt(i).getString();
                }

            }
        }

        //初始化工坊合成数据（碎片数量，碎片数据，主要是解析可以提供碎片的数量，碎片类型，碎片数据）

        for (int i = 0; equipIds != null && i < equipIds.Length; i++)
        {
            WorkshopItemData sData = new WorkshopItemData();
            sData.equipId = equipIds[i];

            Goods equip = GameData.allGoods[sData.equipId];
            if (equip != null)
            {
                // The fragments are catalogue goods whose effect equals the equipment id, kept in
                // allGoodsList order; three matches give maxFragmentNum 3 and slots 0 to 2.
                List<Goods> frags = GameData.allGoodsList.FindAll(x => x.effect.Equals(sData.equipId));
                sData.maxFragmentNum = frags.Count;
                for (int j = 0; j < sData.maxFragmentNum; j++)
                {
                    EquipFragmentData fdata = new EquipFragmentData();
                    fdata.mEquip = sData;
                    fdata.index = j;
                    fdata.goodsId = frags[j].baseId;
                    // List.Find returns null when the player owns none of that fragment, which the
                    // create screen treats as missing.
                    fdata.linkGoods = GameData.CPGoods.Find(x => x.baseId.Equals(fdata.goodsId));

                    sData.fragments[j] = fdata;
                }
            }


            // Added even when the catalogue entry is null, in which case maxFragmentNum stays 0.
            mData.Add(sData);
        }

        return true;
    }
}

//进行创建的时候向服务器发送的数据
public class WorkshopCreateEquipMessageForSend : DataBase
{
    public string id;
    public WorkshopCreateEquipMessageForSend()
        : base(null)
    {
    }

    public void Send(UnityEngine.Object obj, string str)
    {
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 404003);
        // id must be assigned before Send is called, because it is copied into the request here.
        json.setValue("id", id);
        SendJson = json;

        LoadDataBase.loadDataBase.SendData(this);
    }

    public override void SetData()
    {
        WorkshopSystem.getInstance().onMessageCreateEquip(Json);
    }
}
public class WorkshopCreateEquipMessageForReceive
{
    public int rs;
    public Goods item;
    public Goods[] debris;

    public bool Receive(EEJson json)
    {
        //接收数据
        json.getValue("rs", out rs);

        if (rs < 1)
        {
            return false;
        }

        item = new Goods();
        EEJson j;
        json.getValue("item", out j);
        // The crafted item is parsed from the "item" object, and the updated fragment goods are
        // read from the "debris" array.
        item.fromJson(j);
        debris = Goods.GetArray(json, "debris");

        return true;
    }
}

//向服务器发送数据:进行兑换
public class WorkshopExchangeFragmentMessageForSend : DataBase
{
    public string debris;

    public WorkshopExchangeFragmentMessageForSend()
        : base(null)
    {
    }

    public void Send(UnityEngine.Object obj, string str)
    {
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 404005);
        // The debris string is sent as is.
        json.setValue("debris", debris);
        SendJson = json;

        LoadDataBase.loadDataBase.SendData(this);
    }

    public override void SetData()
    {
        WorkshopSystem.getInstance().onMessageExChangeFragment(Json);
    }

}

public class WorkshopExchangeFragmentMessageForReceive
{
    public int rs;
    public Goods item;
    public Goods[] debris;

    public bool Receive(EEJson json)
    {
        //接收数据
        json.getValue("rs", out rs);

        if (rs < 1)
        {
            return false;
        }

        item = new Goods();
        EEJson j;
        json.getValue("item", out j);
        item.fromJson(j);
        debris = Goods.GetArray(json, "debris");

        return true;
    }
}

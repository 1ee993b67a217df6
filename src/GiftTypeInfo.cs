/*
 * On a successful result, parses "result" as ';'-separated "id,type" pairs, adds or updates each
 * pair in InitGift.giftTypes, then flags PresentManager for update.
 */
using UnityEngine;
using System;

public class GiftTypeInfo : DataBase
{
    public GiftTypeInfo(EEJson data) : base(data) { }

    public override void SetData()
    {
        if (IsResultTrue())
        {
            string ids = Json.getString("result");
            string[] idArr = ids.Split(';');
            for (int i = 0; i < idArr.Length; i++)
            {
                string[] gif = idArr[i].Split(',');
                // Pieces without exactly one comma are skipped, so "a,1;b" sets a to 1 and ignores
                // b.
                if (gif.Length == 2)
                {
                    if (InitGift.giftTypes.ContainsKey(gif[0]))
                        InitGift.giftTypes[gif[0]] = int.Parse(gif[1]);
                    else InitGift.giftTypes.Add(gif[0], int.Parse(gif[1]));
                }
            }
            PresentManager.needUpdate = true;
        }
    }
}

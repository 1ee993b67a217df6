/*
 * Applies a player search reply on success. Slave box and count values are stored first. The
 * parsed "rels" list then goes to one place chosen by the reply's type: 1 fills the friend list, 2
 * fills the CouJia list, and 3 replaces the retainer array. For type 3, a value entry is built per
 * retainer from its reapTimes and reapCd strings, each holding semicolon-separated pairs of
 * resource kind and number.
 */
using System;


//查找玩家
public class SelectPlayerInfo : DataBase {

  public SelectPlayerInfo(EEJson data) : base(data){
	}
    
    public override void SetData()
    {
        if (IsResultTrue())
        {
            int slaveBox;
            if (Json.getValue("slaveBox", out slaveBox))
            {
                GameData.role.slaveCount = slaveBox;
            }
            int sCount;
            if (Json.getValue("count", out sCount))
            {
                GameData.role.sCount = sCount;
            }            
            EEJson json = null;
            if (Json.getValue("rels", out json))
            {
                RolesItem[] roleList = RolesItem.GetArray(json);
                int type;
                Json.getValue("type",out type);
                // Any type other than 1, 2 or 3 discards the parsed list.
                if (type == 1)
                {
                    FriendManager.roleList.Clear();
                    for (int i = 0; i < roleList.Length; i++)
                    {
                        FriendManager.roleList.Add(roleList[i]);
                    }
                    string temp;
                    // isReload is true only when the reply has no byName key, so a search by name
                    // leaves it false.
                    FriendManager.isReload = !Json.getValue("byName", out temp);                    
                }
                else if (type == 2)
                {
                    CouJiaManager.rolesList.Clear();
                    for (int i = 0; i < roleList.Length; i++)
                    {
                        CouJiaManager.rolesList.Add(roleList[i]);
                    }
                }
                else if (type == 3)
                {
                    // The array is replaced outright, not merged with earlier retainers.
                    MenKeManager.MKItems = roleList;
                    if (MenKeManager.MKItems != null)
                    {
                        for (int i = 0; i < MenKeManager.MKItems.Length; i++)
                        {
                            // Each entry starts from defaults, and only the fields named in the
                            // two strings are set.
                            MenKeItemValue mkikev = new MenKeItemValue();
                            mkikev.HeroId = MenKeManager.MKItems[i].id;
                            // For example, reapTimes "2,100;4,30" sets GoldCount to 100 and
                            // PrestigeCount to 30, while StoneCount keeps its default. Pieces that
                            // do not split into exactly two parts are skipped.
                            if (MenKeManager.MKItems[i].reapTimes != null && MenKeManager.MKItems[i].reapTimes.Length > 0)
                            {
                                string[] fcs1 = MenKeManager.MKItems[i].reapTimes.Split(';');
                                for (int j = 0; j < fcs1.Length; j++)
                                {

                                    string[] fcs2 = fcs1[j].Split(',');
                                    if (fcs2.Length == 2)
                                    {
                                        // Kinds 2, 3 and 4 map to the gold, stone and prestige
                                        // fields, and other kinds are ignored. int.Parse throws on
                                        // a part that is not numeric.
                                        switch (int.Parse(fcs2[0]))
                                        {
                                            case 2:     //金币
                                                mkikev.GoldCount = int.Parse(fcs2[1]);
                                                break;
                                            case 3://钻石
                                                mkikev.StoneCount = int.Parse(fcs2[1]);
                                                break;
                                            case 4://声望
                                                mkikev.PrestigeCount = int.Parse(fcs2[1]);
                                                break;
                                        }
                                    }
                                }
                            }
                            if (MenKeManager.MKItems[i].reapCd != null && MenKeManager.MKItems[i].reapCd.Length > 0)
                            {
                                // reapCd uses the same pair format but fills the timer fields. For
                                // example, "3,600" sets StoneTimeFloat to 600.
                                string[] fcs1 = MenKeManager.MKItems[i].reapCd.Split(';');
                                for (int j = 0; j < fcs1.Length; j++)
                                {
                                    string[] fcs2 = fcs1[j].Split(',');
                                    if (fcs2.Length == 2)
                                    {
                                        switch (int.Parse(fcs2[0]))
                                        {
                                            case 2:     //金币
                                                mkikev.GoldTimeFloat = int.Parse(fcs2[1]);
                                                break;
                                            case 3://钻石
                                                mkikev.StoneTimeFloat = int.Parse(fcs2[1]);
                                                break;
                                            case 4://声望
                                                mkikev.PrestigeTimeFloat = int.Parse(fcs2[1]);
                                                break;
                                        }
                                    }
                                }
                            }
                            // Adding under MsgRoot.menkeLock orders it against any other code that
                            // holds the same lock.
                            lock (MsgRoot.menkeLock)
                            {
                                MenKeManager.AddMenKeItemValue(mkikev);
                            }
                        }
                    }                    
                }
            }
        }
    }
}

/*
 * Holds a kicks battle result and applies it to global game state. dealWithData adds experience
 * and stone, and on success it files the won goods by location. callSolicit separately sends a
 * recruit request carrying the résumé names.
 */
using UnityEngine;
public class BattleResultKicksData : ResultDataBase
{
    public int rs;
    public EEJson mSendJson;
    public int exp;
    public int stone;
    public Goods goods;

    public string mName = null; //履歷上顯示的名字
    public string mLeaderName = null; //履歷上顯示的帶頭大哥

    public bool isMine;
    
    
    public BattleResultKicksData()
    {
        type = BattleType._Battle_Kicks_;
    }

    public override void dealWithData()
    {
        GameData.role.exp += exp;
        // Goods are handled only when rs is 1, while experience and stone are added whatever rs
        // is.
        if(rs == 1)
        {
            if(goods != null)
            {
                goods.GetDate();
                // Location 2 goes to BBGoods and 3 goes to CPGoods; location 1 or any other value
                // leaves the item out of both lists.
                switch(goods.location)
                {
                    case 1:
                        break;
                    case 2:
                        GameData.BBGoods.Add(goods);
                        break;
                    case 3:
                        GameData.CPGoods.Add(goods);
                        break;
                }
            } 
        }
        
        GameData.role.qhs += stone;
       
    }

    public void callSolicit() {
        // No request is sent unless mSendJson was set.
        if (mSendJson != null) {
            RecruitInfo recruitInfo = new RecruitInfo(mSendJson);
            recruitInfo.mName = mName;
            recruitInfo.mMasterName = mLeaderName;
            LoadDataBase.loadDataBase.SendData(recruitInfo);
        }
    }
}

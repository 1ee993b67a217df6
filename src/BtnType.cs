using UnityEngine;
using LitJson;

/// <summary>
/// Every member has an explicit value, so members can be reordered or added without renumbering the
/// existing ones. No member has value 0, so default(BtnType) or an unset field matches none of
/// them. Feature buttons run from 1 to 36 without gaps. The navigation actions toZD, selectGK and
/// toWorld start at 1001, which leaves room between the two ranges.
/// </summary>
public enum BtnType  
{
    /// <summary>
    ///升级设施、主城 
    /// </summary>
    upLevel=1,
    /// <summary>
    /// 领取金钱
    /// </summary>
    collect_Gold = 2,
    /// <summary>
    /// 领取矿石
    /// </summary>
    collect_Stone = 3,
    /// <summary>
    /// 领取修炼值
    /// </summary>
    collect_XiuLian = 4,
    /// <summary>
    /// 任务
    /// </summary>
    task = 5,
    /// <summary>
    /// 活动
    /// </summary>
    activity = 6,
    /// <summary>
    /// 铁匠铺
    /// </summary>
    forging = 7,
    /// <summary>
    /// 修炼所
    /// </summary>
    practice = 8,
    /// <summary>
    /// 挑战
    /// </summary>
    challenger =9,
    /// <summary>
    /// 藏经格
    /// </summary>
    books =10,
    /// <summary>
    /// pve
    /// </summary>
    pve = 11,
    /// <summary>
    /// 聚贤庄
    /// </summary>
    casting = 12,
    /// <summary>
    /// 食堂
    /// </summary>
    eatRice = 13,
    /// <summary>
    /// 决斗场
    /// </summary>
    duel = 14,
    /// <summary>
    /// 洗髓池
    /// </summary>
    Rebirth = 15,
    /// <summary>
    /// 参战
    /// </summary>
    JoinFight = 16,
    /// <summary>
    /// 装备
    /// </summary>
    equip = 17,
    /// <summary>
    /// 强化
    /// </summary>
    strengthen =18,
    /// <summary>
    /// 洗炼
    /// </summary>
    Wash = 19,
    /// <summary>
    /// 出阵
    /// </summary>
    CG = 20,
    /// <summary>
    /// 招魂
    /// </summary>
    Soul = 21,
    /// <summary>
    /// 背包
    /// </summary>
    Backpack = 22,
    /// <summary>
    /// 门客
    /// </summary>
    menKe = 23,
    /// <summary>
    /// 仇家
    /// </summary>
    chouJia = 24,
    /// <summary>
    /// 好友
    /// </summary>
    friend = 25,
    /// <summary>
    /// 添加好友
    /// </summary>
    addFriend = 26,
    /// <summary>
    /// 充值
    /// </summary>
    pay = 27,
    /// <summary>
    /// 礼包
    /// </summary>
    gift = 28,
    /// <summary>
    /// 商店
    /// </summary>
    shopping = 29,
    /// <summary>
    /// 成就
    /// </summary>
    achievement = 30,
    /// <summary>
    /// 聊天
    /// </summary>
    chat = 31,
    /// <summary>
    /// 无限战场
    /// </summary>
    infiniteBattle = 32,
    /// <summary>
    /// 单挑
    /// </summary>
    duelSelect = 33,
    /// <summary>
    /// 挖矿
    /// </summary>
    digger = 34,
    /// <summary>
    /// 门客突破
    /// </summary>
    upQual=35,
    /// <summary>
    /// 门客天赋
    /// </summary>
    upSkill = 36,
    /// <summary>
    /// 去阵地
    /// </summary>
    toZD=1001,
    /// <summary>
    /// 选择关卡
    /// </summary>
    selectGK=1002,
    /// <summary>
    /// 去关卡
    /// </summary>
    toWorld=1003,
}

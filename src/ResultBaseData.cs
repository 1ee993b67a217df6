/// <summary>
/// 战斗结果数据
/// </summary>
public class ResultDataBase {
	/// <summary>
	/// 战斗类型
	/// </summary>
	public BattleType type;
	
	/// <summary>
	/// 胜负标记
	/// </summary>
	public int rs;

    /// <summary>
    /// 性别
    /// </summary>
    public int sex;

    /// <summary>
    /// Set once BattleResultUI.onRightButton has done its upgrade check; while false, that check
    /// runs.
    /// </summary>
    public bool updateHas;

    /// <summary>
    /// 特殊类型数据
    /// </summary>
    public object mData;

    /// <summary>
    /// 武学积分
    /// </summary>
    public int score;

	/// <summary>
	/// 处理战斗结果里的收益
	/// </summary>
	public virtual void dealWithData()
	{
	}

	/// <summary>
	/// 一场战斗的最后执行
	/// </summary>
	public virtual void onBattleEnd()
	{
	}
}

/// <summary>
/// 战斗类型为_Battle_Normal_（小怪/关卡/镖局/大同门会/劫镖/集镖）时的战斗结果数据
/// </summary>
public class BattleResultNormalData : ResultDataBase
{
	/// <summary>
	/// 胜负标记
	/// </summary>
	public int rs;
    /// <summary>
    /// 银币
    /// </summary>
    public int money;
    /// <summary>
    /// 经验
    /// </summary>
    public int exp;

    ///<summary>
    ///强化石
    ///</summary>
    public int qhs;

    /// <summary>
    /// 历练
    /// </summary>
    public int practice;

    /// <summary>
    /// 英雄币
    /// </summary>
    public int yb;


    /// <summary>
    /// Reward boxes listed by BattleNormal; either may be null.
    /// </summary>
    public BoxCO box;
	public BoxCO box1;
	/// <summary>
	/// Requests the box pop-up after a win; BattleNormal clears it once loading starts, so the
	/// pop-up opens only once.
	/// </summary>
	public bool hasBoxPanel;
	public string toScene = string.Empty;

	/// <summary>
	/// Makes BattleNormal skip all display and close straight away.
	/// </summary>
	public bool noResult;

    public bool isEndStage;

	public BattleResultNormalData()
	{
        hasBoxPanel = false;
		noResult = false;
		// type is the index BattleResultUI uses to pick the content panel.
		type = BattleType._Battle_Normal_;
	}

	/// <summary>
	/// 结果数据中游戏币收益
	/// </summary>
	public override void dealWithData()
	{
		// Only rs 1 applies rewards. money is added to GameData.role.gd before the boxes are read,
		// so mint gold added to money below raises the shown total but not this increment. Each
		// box's GetActualBoxCO result is taken before SetNumData reads the original box, and then
		// replaces the field.
		if(rs == 1)//胜利
		{
			GameData.role.gd += money;

            if (box != null)
            {
                BoxCO box0 = box.GetActualBoxCO();
                SetNumData(box);
                box = box0;
            }
            if (box1 != null)
            {
                BoxCO box0 = box1.GetActualBoxCO();
                SetNumData(box1);
                box1 = box0;
            }
		}
	}

    /// <summary>
    /// Passes the box to BoxCO.AddBoxCOContent, then adds mint boxes to the totals by id: gold,
    /// stone and prac add num to money, qhs and practice, and other ids add nothing. E.g. stone
    /// with num 5 turns qhs 10 into 15.
    /// </summary>
    void SetNumData(BoxCO box)
    {
        if (box != null)
        {
            BoxCO.AddBoxCOContent(box);
            if (box.type == (int)BoxType.mint)
            {
                switch (box.id)
                {
                    case "gold":
                        money += box.num;
                        break;
                    case "stone":
                        qhs += box.num;
                        break;
                    case "prac":
                        practice += box.num;
                        break;
                }
            }
        }
    }
}

/// <summary>
/// 战斗类型为_Battle_Plunder_（大同门会）时的战斗结果数据
/// </summary>
public class BattleResultPlunderData : ResultDataBase
{
	/// <summary>
	/// 胜负标记
	/// </summary>
	public int rs;

    public EEJson mSendJson;

    public int exp;

    public Goods goods;

    public BattleResultPlunderData()
    {
        type = BattleType._Battle_Plunder_;
    }

    public override void dealWithData()
    {
    }

    /// <summary>
    /// Used as the result screen's extra-button callback; with no mSendJson nothing is sent.
    /// </summary>
    public void rePlunder()
    {
        if (mSendJson != null)
        {
            LoadDataBase.loadDataBase.SendData(new CJGQingDuoInfo(mSendJson));
        }
    }
}

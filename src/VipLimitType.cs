/// <summary>
/// VIP禁止的功能类型
/// </summary>
public enum VipLimitType
{
    /// <summary>
    /// Implicit values 0 to 4 follow declaration order, so inserting members shifts them.
    /// </summary>
    BATTLE_SKIP,
    BUILD_REAP_TIMES,
    MARKET_BUY_TIMES,
    PURIFIED_GATE_RESET_TIMES,
    SHUIGE_ENTER_TIMES,
}

/// <summary>
/// Request channel kinds; values run 0 to 6 in declaration order.
/// </summary>
public enum httpType
{
    game,
    gameList,
    chat,
    pay,
    payYD,
    payResult,
    machineId,
}

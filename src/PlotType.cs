/// <summary>
/// Two plot kinds, with JQ as 0 and GC as 1.
/// </summary>
public enum PlotType
{
    JQ,
    GC
}

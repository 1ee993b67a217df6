/// <summary>
/// Building requirement; isUp holds when the type matches and the level is at least buildLevel,
/// e.g. 5 against 3.
/// </summary>
public class BuildTerm
{
    public string buildName { get; set; }
    public int buildLevel { get; set; }
    public int type { get; set; }

    public bool isUp(Building build)
    {
        if (build.type == type && build.level >= buildLevel)
        {
            return true;
        }
        return false;
    }
}

/// <summary>
/// Holds three public string fields, name, values and path, with no behaviour of its own.
/// </summary>
public class BanBen
{

    public string name;
    public string values;
    public string path;
}

/*
 * Pairs a stat key with its display name: the constructor maps att, def, hp and speed to Chinese
 * labels, and any other key leaves name null.
 */
using System.Collections.Generic;


public class InfiniteBattleProp
{
    public string name;
    public string type;

    public InfiniteBattleProp(string type)
    {
        this.type = type;
        switch (type)
        {
            case "att":
                name = "攻击";
                break;
            case "def":
                name = "防御";
                break;
            case "hp":
                name = "血量";
                break;
            case "speed":
                name = "速度";
                break;
        }

    }

    private static Dictionary<string, int> ms;
}

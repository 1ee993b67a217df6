/*
 * Plain path point record serialised by the export, with double coordinates rounded to two
 * decimals.
 */
using UnityEngine;

public class CompilePath1
{
    public int id, num, sort;
    public double x, z,y;
    /// <summary>
    /// 场景名字
    /// </summary>
    public string cj = string.Empty;
    public CompilePath1()
    {

    }

}

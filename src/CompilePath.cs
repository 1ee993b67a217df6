/*
 * Plain path point with float coordinates. InitData must be called after x, y and z are filled, so
 * that it copies them into gatePosition.
 */
using UnityEngine;

public class CompilePath
{
    public int id,num,sort;
    public Vector3 gatePosition;
    public float x, y, z;
    /// <summary>
    /// 场景名字
    /// </summary>
    public string cj=string.Empty;

    public CompilePath()
    {

    }

    public void InitData()
    {

        gatePosition.x = x;
        gatePosition.y = y;
        gatePosition.z = z;
        
    }

}

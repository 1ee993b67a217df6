/*
 * Plain triple of double coordinates with no behaviour.
 */
using UnityEngine;

public class Ve3
{
    public double x, y, z;

}

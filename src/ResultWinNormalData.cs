/*
 * Plain fields for a normal win: money, experience and a box.
 */
using UnityEngine;

public class ResultWinNormalData {

    public int money;
    public int exp;
    public BoxCO box;


    public ResultWinNormalData()
    {
    }
}

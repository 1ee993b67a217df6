/*
 * Request holder whose SetData leaves all state unchanged.
 */
using UnityEngine;

public class GetNextItemInfo : DataBase
{

    public GetNextItemInfo(EEJson data) : base(data) { }

    public override void SetData()
    {
    }
}

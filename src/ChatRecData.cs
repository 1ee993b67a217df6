/*
 * Response holder whose SetData does nothing, so no game state changes.
 */
using UnityEngine;

public class ChatRecData : DataBase
{
    public ChatRecData(EEJson json) : base(json) { }

    public override void SetData() { }
}

/*
 * Token kinds for JSON reading; None is 50, so ObjectStart is 51 and Null is 61.
 */
using System;


namespace LitJson
{
    public enum JsonToken {
        None = 50,

        ObjectStart,
        PropertyName,
        ObjectEnd,
        ArrayStart,
        ArrayEnd,
        Int,
        Long,
        Double,
        String,
        Boolean,
        Null
    }
}

/*
 * A factory delegate that returns IJsonWrapper instances, plus the JsonType kinds, where None is
 * 0.
 */
using System;


namespace LitJson
{
    public delegate IJsonWrapper WrapperFactory();

    public enum JsonType {
        None,
        jObject,
        Array,
        String,
        Int,
        Long,
        Double,
        Boolean
    }
}

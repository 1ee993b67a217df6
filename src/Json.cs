/*
 * Plain data holder with two string-array fields and a Price array property.
 */
using UnityEngine;

public class Json
{

    public string[] asd, asd1;
    public string[] Price { get; set; }

}

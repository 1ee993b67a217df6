using UnityEngine;

public class MesgeObject
{
    public string id { get; set; }
    public string value { get; set; }
    public int[] color;

    public string s;
    // Use this for initialization
    void Start ()
    {
	
    }
	
    // Update is called once per frame
    void Update ()
    {
	
    }

    public string GetShow (string valueStr)
    {
        string tempstr = value.Substring(0, value.LastIndexOf("@v"));
        tempstr += valueStr;
        tempstr += value.Substring(value.LastIndexOf("@v") + 2);
        return tempstr;
    }
}

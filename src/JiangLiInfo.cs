using UnityEngine;

public class JiangLiInfo : MonoBehaviour {

	public UILabel2 name;
	public UILabel2 numText;
	public UILabel2 text;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Sets the name, number and description labels, in that order.
	/// </summary>
	public void show(string str , string numstr , string labstr)
	{
		name.text = str;
		numText.text = numstr;
		text.text = labstr;
	}
}

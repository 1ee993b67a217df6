using UnityEngine;

public class GuiZeInfo : MonoBehaviour {

	public UILabel2 name;
	public UILabel2 conText;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Sets the texts only; the caller reads conText's size afterwards to lay out the next rule.
	/// </summary>
	public void show(string nameText , string content)
	{
		name.text = nameText;
		conText.text = content;
	}
}

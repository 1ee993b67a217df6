/*
 * Shows a character's HP, MP, attack and defense as text on four UI labels. It also returns the
 * untyped field a cast to whatever type the caller asks for.
 */
using UnityEngine;

public class Attribute : MonoBehaviour {

	public UILabel HP;
	public UILabel MP;
	public UILabel Attack;
	public UILabel Defense;
	public System.Object a;

	// Use this for initialization
	void Start () {
	}
	public T getObje<T>(){
		return (T)a;
	}

	// Update is called once per frame
	void Update () {
		string s = getObje<string>();
	}

	public void SetValue(int Hp , int Attack , int Defense , int Mp)
	{
		HP.text = Hp.ToString ();
		this.Attack.text = Attack.ToString ();
		this.Defense.text = Defense.ToString ();
		this.MP.text = Mp.ToString ();
	}

	public T getObje1<T>(){
		return getObje<T>();
	}
}

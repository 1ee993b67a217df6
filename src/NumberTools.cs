/*
 * Draws values as a row of digit sprites under prent. Each digit is a clone of numberObject,
 * spaced size.x apart, with a sprite named first[type] followed by the digit. Update rebuilds the
 * row whenever values differs from befor. SetValue updates both fields and builds the row
 * immediately, so it is built only once.
 */
using UnityEngine;

public class NumberTools : MonoBehaviour
{

	public Vector3 size;
	public int type;
	public string[] first;
	public GameObject numberObject;
	public int values;
	public UISprite[] sp;
	public Transform prent;
	// Use this for initialization
	void Start ()
	{

	}

	public int befor;
	// Update is called once per frame
	void Update ()
	{
		
		if(befor != values)
			{
				befor = values;
			SetNumbler();

		}


	}
	public void SetValue(int s){
		values = s;
		befor = s;
		SetNumbler ();
	}

	public void SetNumbler()
	{
		// GetComponentsInChildren also returns prent itself, which must be skipped. Destroyed
		// digits stay in place until the end of the frame.
		Transform[] tran = prent.GetComponentsInChildren<Transform>();
		for(int i = 0; i< tran.Length;i++)
			{
			if(!tran[i].Equals(prent))
			{
				GameObject.Destroy(tran[i].gameObject);
			}
		}

		// The sign is dropped: -42 draws the sprites for 4 and 2.
		string number = Mathf.Abs(values).ToString();

		for(int i = 0;i<number.Length;i++)
			{
			int value = int.Parse (number.Substring(i,1));
			string pre = first[type];
			GameObject go = (GameObject) GameObject.Instantiate(numberObject);
			go.transform.parent = prent;
			go.transform.localScale = size;
			go.transform.localPosition = new Vector3(size.x *i,0,0);
			UISprite us = go.GetComponent<UISprite>();
			us.spriteName = pre + value;
			us.MakePixelPerfect();

		}
	}
}

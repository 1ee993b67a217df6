using UnityEngine;

public class HumpSlidingItem : MonoBehaviour {

	private object _item;
	
	/// <summary>
	/// A null value hides the slot. It still passes the value to ShowSlidePackItem, and the
	/// GameObject must have a SlidePackItemBase.
	/// </summary>
	public object item 
	{
		get { return _item; }
		set 
		{
			_item = value;
			gameObject.SetActive(_item != null);
			SlidePackItemBase sli = gameObject.GetComponent<SlidePackItemBase>();
			sli.ShowSlidePackItem(_item);
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnDrag(Vector2 delta)
	{

	}

	private void OnDrop(GameObject obje)
	{
		
	}
}

/*
 * One recycled cell. SlidePack assigns item, the setter hands it to the cell's SlidePackItemBase
 * for display, and NGUI drag deltas are forwarded to slidePack.SetContent.
 */
using UnityEngine;

public class SlidePackContent : MonoBehaviour {

    private object _item;
    public object item
    {
        get
        {
            return _item;
        }
        set
        {
            _item = value;
            // Requires a SlidePackItemBase or subclass on the same GameObject; the component is
            // looked up on every assignment.
            SlidePackItemBase sc = gameObject.GetComponent<SlidePackItemBase>();
            Debug.Log(sc);
            sc.ShowSlidePackItem(_item);
        }
    }
    public SlidePack slidePack;
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnDrag(Vector2 delta)
    {
        if(slidePack != null)
        {
            slidePack.SetContent(delta);
        }   
    }

    void OnDrop(GameObject obje)
    {
        Debug.Log("OnDrop");
    }
}

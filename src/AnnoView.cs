/*
 * Builds one entry. It sets the title, then clones contentTemp once per section under panel,
 * placing each label below the previous one by its height plus 10. It then puts mEnd below the
 * last label and accumulates the total height in mHeight for the caller's layout.
 */
using UnityEngine;

public class AnnoView : MonoBehaviour {

	public UILabel2 title;
	public GameObject mEnd;
	public GameObject contentTemp;
	public GameObject panel;
	public float mHeight;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Show(AnnoInfo info){
		if(info!=null){
			float startY = 0;
			title.text = info.title;
			for(int i =0 ;i<info.sections.Length;i++){
				GameObject tempG = Instantiate(contentTemp) as GameObject;
				tempG.transform.parent = panel.gameObject.transform;
				tempG.transform.localScale = Vector3.one;
				tempG.transform.localPosition = new Vector3(0,startY);
				tempG.SetActive(true);
				UILabel2 l2 = tempG.GetComponent<UILabel2>();
				l2.text = info.sections[i];
				startY -= (l2.relativeSize.y+10);
				mHeight += (l2.relativeSize.y+10);
			}
			mEnd.transform.localPosition = new Vector3(0,startY);
		}
		// The fixed 75 is added even when info is null. Show only ever adds to mHeight, so
		// repeated calls keep growing it.
		mHeight += 75f;
	}
}

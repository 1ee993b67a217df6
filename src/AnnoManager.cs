/*
 * Lays out AnnoInfo entries as a vertical list. It clones contentTemp under grid for each entry
 * and fills the clone through AnnoView.Show. Each clone is placed below the previous one, using
 * the view's measured height plus a 30 unit gap.
 */
using UnityEngine;

public class AnnoManager : MonoBehaviour {

	public static bool isRun = true;
	public GameObject contentTemp;
	public Transform grid;
	// Use this for initialization
	void Start () {
		isRun = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Show(System.Collections.Generic.List<AnnoInfo> infos){
		if(infos!=null){
			float startY = 0f;
			for(int i =0;i<infos.Count;i++){
				GameObject tempG = Instantiate(contentTemp) as GameObject;

				tempG.transform.parent = grid.gameObject.transform;
				tempG.transform.localScale = Vector3.one;
				tempG.transform.localPosition = new Vector3(0,startY,0);
				// A sort of "7" names the clone "07", while "12" stays "12". A sort that is not an
				// integer makes int.Parse throw.
				tempG.name = int.Parse(infos[i].sort)<10?"0"+infos[i].sort.ToString():infos[i].sort.ToString();
				AnnoView view = tempG.GetComponent<AnnoView>();
				view.Show(infos[i]);
				Debug.Log(view.mHeight.ToString());
				// mHeight is only valid after view.Show has run, so the offset must be taken after
				// that call.
				startY -= ( view.mHeight+30);
				tempG.SetActive(true);
			}
		}
	}

	private void backOverAnim(){
		Destroy(gameObject);
	}
}

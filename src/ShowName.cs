/*
 * Start clones moban once per point in showPo, names each clone from the matching entry in lable
 * and parents it under this object; lable needs at least as many entries as showPo. Every frame,
 * Update moves each label to its point.
 */
using UnityEngine;

public class ShowName : MonoBehaviour
{

	public Camera myCamera;
	public Camera mainCamera;
	public Transform[] showPo;

	public string[] lable;


	public Transform[] lableTransform;
	public GameObject moban;

	// Use this for initialization
	void Start ()
	{
		lableTransform = new Transform[showPo.Length];
		for (int i = 0; i< showPo.Length; i ++) {
			GameObject go = (GameObject)GameObject.Instantiate (moban);
			ShowNameUI ssui = go.GetComponent<ShowNameUI> ();
			ssui.nameString = lable [i];
			ssui.ResetUI();
			lableTransform [i] = go.transform;
			lableTransform [i].parent = this.transform;
			lableTransform [i].localScale = Vector3.one;
			go.transform.name = lable[i];
		}
	}
	bool isFirst = true;
	// Update is called once per frame
	void Update ()
	{
		isFirst = false;
		for (int i = 0; i< showPo.Length; i ++) {
			
			// The point is projected to the screen by mainCamera and then back into the world by
			// myCamera, which uses pp.z as the depth.
			Vector3 pp = mainCamera.WorldToScreenPoint (showPo [i].position);
			Vector3 temp = myCamera.ScreenToWorldPoint (pp);
			lableTransform [i].position = temp;
		}
	}
}

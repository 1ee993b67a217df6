/*
 * Creates one label from the moban template for each anchor in showPo and parents it under this
 * object. On the first Update each label is placed by projecting its anchor through the main
 * camera's screen space into myCamera's world space. When ShowNameUI2.isUpdate is raised, every
 * label's ResetUI runs again. getNameUI returns a label by index from the first ShowName2 found in
 * the scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowName2 : MonoBehaviour {

	public Camera myCamera ;
	public Camera mainCamera ;
	public Transform [] showPo ;
	public string [] lable ;
	public Transform [] lableTransform ;
	public GameObject moban ;
	public List<ShowNameUI2> names ;
	// Use this for initialization
	void Start () {
		mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>() ;
		names = new List<ShowNameUI2>() ;

		// lable must have at least showPo.Length entries, because label i takes lable[i] as its
		// name.
		lableTransform = new Transform[showPo.Length] ;
		for(int i = 0 ; i < showPo.Length ; i++)
		{
			GameObject labelObj = Instantiate(moban) as GameObject ;
			ShowNameUI2 showNameUI = labelObj.GetComponent<ShowNameUI2> () ;
			showNameUI.nameString = lable[i] ;
			showNameUI.name = lable[i] + "Title";

			showNameUI.ResetUI() ;
			names.Add(showNameUI) ;

			lableTransform[i] = labelObj.transform ;
			lableTransform[i].parent = transform ;
			lableTransform[i].localScale = Vector3.one ;

		}
	}
	private bool isFrist = true ;

	// Update is called once per frame
	void Update () {
		if(ShowNameUI2.isUpdate)
		{
			ShowNameUI2.isUpdate = false ;
			for(int i = 0 ; i < names.Count ; i++)
			{
				names[i].ResetUI() ;
			}
		}
		if(isFrist)
		{
			isFrist = false ;
			for(int i = 0 ; i < showPo.Length ; i++)
			{
				// Runs only on the first Update, so labels do not follow anchors that move later;
				// local z is then forced to 20.
				Vector3 s = mainCamera.WorldToScreenPoint(showPo[i].position) ;
				Vector3 wd = myCamera.ScreenToWorldPoint(s) ;
				lableTransform[i].position = wd ;
				Vector3 lc = lableTransform[i].localPosition ;
				lc.z = 20 ;
				lableTransform[i].localPosition = lc ;
			}
		}
	}


	public static ShowNameUI2 getNameUI(int index)
	{
		ShowName2 showName = FindObjectOfType(typeof(ShowName2)) as ShowName2 ;
		if(showName)
		{
			return showName.names[index] ;
		}else{
			return null ;
		}

	}
}

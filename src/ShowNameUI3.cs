/*
 * Shows a name badge with a text label. ResetUI sets the label from nameString and assigns the
 * background and lock images from IconManager. Ivible shows the texture and can move an arrow onto
 * the badge with zeroed local transform; Inivibel hides it only on the first call after each
 * Ivible, using isFrist.
 */
using UnityEngine;

public class ShowNameUI3 : MonoBehaviour {
	public UILabel2 nameUI ;
	public string nameString ;
	public UITexture tex ;
	public UITexture mBg ;
	public UITexture mLock ;
	public Transform up ;
	// Use this for initialization
	void Start () {
		
	}
	private bool isFrist = true ;
	public void ResetUI()
	{
		nameUI.text = nameString ;
		mBg.aynascMainTexture = IconManager.getOtherImg("NewUI_v001_RW_D") ;
		mLock.aynascMainTexture = IconManager.getOtherImg("suo") ;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void Ivible(bool showArrow,GameObject buildArrow)
	{
		if(tex != null)
		{
			isFrist = true ;
			tex.gameObject.SetActive(true) ;
			if(showArrow)
			{
				buildArrow.transform.parent = this.transform  ;
				buildArrow.transform.localScale = Vector3.one ;
				buildArrow.transform.localPosition = Vector3.zero ;
				buildArrow.transform.localRotation = Quaternion.Euler(Vector3.zero) ;
				buildArrow.SetActive(true) ;
			}
			
		}
		
	}
	public void Inivibel()
	{
		if(tex != null)
		{
			if(isFrist)
			{
				tex.gameObject.SetActive(false) ;
				isFrist = false ;
			}
			
		}
	}
}

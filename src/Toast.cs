using UnityEngine;

public class Toast : MonoBehaviour {
	/// <summary>
	/// 文字box
	/// </summary>
	public UILabel text;
	/// <summary>
	/// 底板box
	/// </summary>
	public UISprite diban;

	private static Toast myToast = null;

	public Vector3 po ;
	public float nowA = 1;
	public float speed = 0.01f ;
	public float valueA = 0.01f  ;
	public float upSpeed = 20;
	// Use this for initialization

	void Start () {
		po = transform.localPosition ;
		myToast = this ;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public static void ShowToast(string text)
	{
	
	}
	/// <summary>
	/// 显示toast
	/// </summary>
	/// <param name="textString">Text string.</param>
	public void ShowText(string textString)
	{


		this.gameObject.transform.localPosition = po ;
		diban.gameObject.SetActive(true) ;
		text.gameObject.SetActive(true) ;
		text.alpha = 1f;
		diban.alpha = 1f;
		text.text = textString ;
		Invoke("StartVisble" , speed);
	}
	/// <summary>
	/// 开始消应费在时候调用的方法
	/// </summary>
	public void StartVisble()
	{
		if(text.alpha > 0)
		{
			text.alpha -= valueA ;
			diban.alpha  -= valueA  ;
			transform.Translate(Vector3.up*upSpeed*Time.deltaTime) ;
			Invoke("StartVisble" , speed);
		}else{
			diban.gameObject.SetActive(false) ;
			text.gameObject.SetActive(false) ;
		}
	}
}

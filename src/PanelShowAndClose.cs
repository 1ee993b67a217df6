using UnityEngine;

/// <summary>
/// panel must be set before panelAlphaUpData is called.
/// </summary>
public class PanelShowAndClose : MonoBehaviour {

	public UIPanel panel;
	// Use this for initialization
	void start () {
		panel = gameObject.GetComponent<UIPanel>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// Shows the panel.
	/// 显示面板
	/// </summary>
	public void show(){


		gameObject.SetActive(true);
	}

	/// <summary>
	/// Closes the panel.
	/// 关闭面板
	/// </summary>
	public void close(){

		gameObject.SetActive(false);
	}


	/// <summary>
	/// Sets the panel alpha.
	/// 设置面板透明度值
	/// </summary>
	/// <param name="i">The alpha value.</param>
	public void panelAlphaUpData(float i ){

		panel.alpha = i;
	}

	/// <summary>
	/// Sets the panel scale.
	/// 设置面板伸展数值
	/// </summary>
	/// <param name="i">The scale value.</param>
	public void panelScaleUpData(float i){

		// i scales x and y equally, for example 0.5 halves the panel. z stays 1.
		transform.localScale = new Vector3(i,i,1);
	}

	/// <summary>
	/// Startanimotions the com.
	/// 打开动画完成
	/// </summary>
	private void StartAnimotionCom(){

	}

	/// <summary>
	/// Overanimotions the com.
	/// 关闭动画完成
	/// </summary>
	private void OverAnimotionCom(){
		// Only the closing animation hides the panel. The opening completion does nothing.
		gameObject.SetActive(false);
	}
}

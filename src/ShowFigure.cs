using UnityEngine;

/// <summary>
/// Base for figure pages; subclasses handle icon clicks.
/// </summary>
public class ShowFigure : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	/// <summary>
	/// 切换显示（子类5）
	/// </summary>
	/// <param name="trans">Trans.</param>
	public virtual void OnClickIcon(Transform trans) {
		Debug.Log("父类");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

using UnityEngine;
using System.Collections;

public class StringChange : MonoBehaviour {
	/// <summary>
	/// 转换后的ArrayList，保存关键字被替换字符在string里的起始位置
	/// </summary>
	private ArrayList subStr = new ArrayList();
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Base for list items: on start it wires an NGUI button message so each click calls Click, which
 * passes this item to manager.ClickItem.
 */
using UnityEngine;
/// <summary>
/// 列表项基类，点击时通知所属管理器
/// </summary>
public class GameObjInfoBase : MonoBehaviour {
	public ManagerBase manager;

	// Use this for initialization
	void Start () {
		UIButtonMessage buttonMessage = gameObject.GetComponent<UIButtonMessage>();
		if(buttonMessage == null){
			buttonMessage = gameObject.AddComponent<UIButtonMessage>();
		}
		buttonMessage.target = gameObject;
		buttonMessage.functionName = "Click";
	}

	//点击
	public void Click(){
		manager.ClickItem(this);
	}
}

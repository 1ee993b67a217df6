/*
 * Empty hooks that FlyUI calls on arrival, after fading in and after fading out.
 */
using UnityEngine;

public class FlyState : MonoBehaviour {

	public FlyState() {}	

	public virtual void Fun(FlyUI fly) {}

	public virtual void Visible(FlyUI fly){}

	//将要开始但还未开始销毁
	public virtual void Invisible(FlyUI fly){}
}

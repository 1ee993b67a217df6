/*
 * Slides a UI panel sideways to the x position god, shakes it on arrival, and dims or restores its
 * widgets, reporting each stage to its FlyState. Start records the start position and runs Move
 * every 0.01 s. RigthFly or LeftFly moves the panel back to that position and sets a direction
 * flag, and Move then steps it by speed1 per tick. On arrival, ShakeStar starts the shake loop,
 * schedules ShakeStop1 after longTime and calls state.Fun. StarScale and RestAlpha repeat every
 * speed2 seconds and finish by calling state.Invisible or state.Visible.
 */
using UnityEngine;

public class FlyUI : MonoBehaviour {


	public FlyState state;


	public float speed = 0.5f;

	public float speed1 = 5.0f;

	public bool isLeft;
	public bool isRigth;


	//标记左右移动之前的位置
	public Vector3 befor;


	//震动是否继续
	public bool shakeContinue;






	//0左   1右 
	private float deltaPos;



	/// <summary>
	/// Set to 0 by LeftFly and to 1 by RigthFly. It picks the shake direction and which side the
	/// FlyState handlers update.
	/// </summary>
	public int wz;


	//震动持续时间
	public float longTime = 0.07f;

	//动动速度
	public float timer = 0.03f;

	//标记 左右移动的幅度
	public float fuDu = 6;
	public float minfuDu = 6;


	public float god;
	/// <summary>
	/// Position captured in Start. Every fly restarts from here, and ShakeStop1 rests the panel at
	/// this position with x replaced by god.
	/// </summary>
	public Vector3 beforX;

	public bool isShow = true;
	
	void Start () {
	
		allWidget = GetComponentsInChildren<UIWidget>();

		beforX = this.transform.localPosition;
		InvokeRepeating("Move", 0.01f, 0.01f);
		SetScale();
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	//初始化
	public void SetScale() {
	}

	public UIWidget[] allWidget;


	public float toScale;
	public float toColor;

	public float nowColor;

	public float colorSpeed;
	public float scaleSpeed;
	public float speed2;

	public bool isFly;
	public void StarScale() {
	
		
	
		
		if(this.transform.localScale.x > toScale) {
			
			Vector3 lcaol = this.transform.localScale;
			
			lcaol.x -= scaleSpeed;
			lcaol.y -= scaleSpeed;
			
			this.transform.localScale = lcaol;
		}
		
		
		// Each step reschedules itself after speed2 seconds while nowColor is above toColor, so
		// the scale only shrinks while colour steps remain. After that, isShow goes false and
		// Invisible fires.
		if(nowColor > toColor) {
			
			nowColor -= colorSpeed;
			foreach(UIWidget ss in allWidget) {
				
				
				// Widgets that carry a UILabel are skipped, so text keeps its colour while sprites
				// go grey.
				UILabel label = ss.gameObject.GetComponent<UILabel>();
				
				if(label == null) {
					
					ss.color = new Color(nowColor, nowColor, nowColor, 1);
				}
			
				
				
			}
			
			
			
			Invoke("StarScale", speed2);
		}
		else {
			isShow = false;
			state.Invisible(this);
		}
		
	}
	
	
	public void RestAlpha() {
	
		if(this.transform.localScale.x < 1) {
			
			Vector3 lcaol = this.transform.localScale;
		
			lcaol.x += scaleSpeed;
			lcaol.y += scaleSpeed;
			
			this.transform.localScale = lcaol;
		}
		else {
		
			this.transform.localScale = new Vector3(1, 1, 1);
		}


		if(nowColor < 1) {
			
			nowColor += colorSpeed;
			foreach(UIWidget ss in allWidget) {
				
				UILabel label = ss.gameObject.GetComponent<UILabel>();
				
				if(label == null) {
					
					ss.color = new Color(nowColor, nowColor, nowColor, 1);
				}
				
				
				
			}
			
			
			
			Invoke("RestAlpha", speed2);
		}
		else {
			// Snaps to exactly 1 so sprites end fully white even if the last step overshot.
			nowColor = 1;
			foreach(UIWidget ss in allWidget) {
				
				UILabel label = ss.gameObject.GetComponent<UILabel>();
				
				if(label == null) {
					
					ss.color = new Color(nowColor, nowColor, nowColor, 1);
				}
				
			

				
			}
			
			state.Visible(this);
			isShow = true;
		}

	}

	private int c;
	public void Move() {
	
		if(isLeft == true) {
			
			c++;
			
			Vector3 temp = transform.localPosition;
			
			temp.x -= speed1;
			
			transform.localPosition = temp;
			
			// Overshoot is clamped. For example, from x 20 with speed1 5 and god 12, ticks reach
			// 15 and then 10, which snaps to 12.
			if(transform.localPosition.x <= god) {
				
				Vector3 lll = transform.localPosition;
				
				lll.x = god;
				transform.localPosition = lll;
				
				
				
				befor = transform.localPosition;
				
				isLeft = false;
				ShakeStar();
				
				isFlyOver();
			}
			
		}
		
		if(isRigth == true) {
			

			
			c++;
			
			Vector3 temp = transform.localPosition;
			
			temp.x += speed1;
			
			transform.localPosition = temp;
			
			if(transform.localPosition.x >= god) {
				
				Vector3 lll = transform.localPosition;
				
				lll.x = god;
				transform.localPosition = lll;
				
				
				
				befor = transform.localPosition;
				
				isRigth = false;
				ShakeStar();
				
				isFlyOver();
			}
		}

	}
	
	
	
	
	
	
	//震动
	public void ShakeStarMove()
	{
		if(shakeContinue)
		{
			Vector3 temp = transform.localPosition;
			if(wz == 1)
			{
				temp.x += deltaPos;
			}
			else
			{
				temp.x -= deltaPos;
			}
			
			// With fuDu 6 and deltaPos 0 at the start, a wz 1 panel sits 3, then 1.5, then 0.75
			// left of its landing x. Each step undoes the last offset and applies half of it.
			fuDu = fuDu / 2;
			
			transform.localPosition = temp;
			deltaPos = fuDu;
			temp = transform.localPosition;
			if(wz == 1)
			{
				temp.x -= deltaPos;
			}
			else
			{
				temp.x += deltaPos;
			}
			
			transform.localPosition = temp;
			
			
			
			Invoke("ShakeStarMove", speed);
		}
	}
	
	
	
	public void ShakeStar()
	{
		shakeContinue = true;
		
		isFly = true;
		Invoke("ShakeStarMove",speed);
		Invoke("ShakeStop1",longTime);
		
		// Fun runs right at arrival, before any shake step or ShakeStop1 fires.
		state.Fun(this);
	}
	
	/// <summary>
	/// Right and Left call each other every timer seconds, nudging by speed in opposite directions
	/// until shakeContinue is false, then restore befor.
	/// </summary>
	public void Right()
	{
		if(shakeContinue)
		{
			transform.Translate(Vector3.left * -speed);
			Invoke("Left",timer);
		}
		else
		{
			transform.localPosition = befor;
		}
	}
	
	
	
	public void isFlyOver() {
	
	}

	/// <summary>
	/// The direction follows the current wz, so repeated calls alternate sides.
	/// </summary>
	public void StarFly() {
	
		if(wz == 0) {
		
			RigthFly();
		}
		else {
		
			LeftFly();
		}
	
	}

	
		
	public void RigthFly() {
		wz = 1;
		
		fuDu = minfuDu;
		
		transform.localPosition = beforX;
		isRigth = true;
	}
	public void LeftFly() {
		wz = 0;
		
		fuDu = minfuDu;

		transform.localPosition = beforX;
		isLeft = true;
	}
	
	public void ShakeStop1()
	{
		shakeContinue = false;
		
		Vector3 temp = beforX;
		
		temp.x = god;
		transform.localPosition = temp;
		
		befor = transform.localPosition;
	}
	
	public void Left()
	{
		if(shakeContinue)
		{
			transform.Translate(Vector3.left * speed);
			Invoke("Right",timer);
		}
		else
		{
			transform.localPosition = befor;
		}
	}

}

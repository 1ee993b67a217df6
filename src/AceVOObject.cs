/*
 * Walks a character along a list of Vector4 path points and cycles standby clips while it is idle.
 * setPath supplies the points and Forward starts the run. Update then steers by XZ distance and
 * uses each point's w to turn and go on, to stop, or to hand off to an animation. A rotation tween
 * turns the body, and JX restarts the run when the tween ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class AceVOObject : MonoBehaviour {

    public AceVOAimction animctionMange;
    public Transform lookAt;
    public Transform statePo;
    public int nowSend=0;
    /// <summary>
    /// Indexes passed to AceVOAimction.Send; with these values the loop plays StandBy twice,
    /// StandBy01, StandBy twice, then StandBy02.
    /// </summary>
    public int[] animctions = { 0,0,1,0,0,2 };
    public float speed = 5f;
    
    public Transform moveTo;
    public Transform copyObj;
    public Transform tempMoveTo;
    public float RoateSpeed;

    public bool isAnimation = false;
    public int animationId = 0;

    public bool isActive = false;
    
    private bool isMove=false;
		

	void Start ()
    {
		
	}

    // 该变量保存敌人的路径位置
    private List<Vector4> pointsList = new List<Vector4>();
    public Vector4 targetPoint = new Vector4();

    void Update()
    {
        if (isMove && pointsList.Count > 0)
        {
            // Distance ignores height: target (10,0,0) and position (5,0,3) give √34 ≈ 5.83, which
            // is under 6, so the point counts as reached.
            float reachX = targetPoint.x - this.transform.position.x;
            float reachZ = targetPoint.z - this.transform.position.z;
            float reachDistance = Mathf.Sqrt(Mathf.Pow(reachX, 2) + Mathf.Pow(reachZ, 2));

            // 如果起点和终点足够近
            if (reachDistance < 6)
            {
                // w == 0 marks a plain waypoint: it is dropped, the next point becomes the target,
                // and movement goes on while the tween turns.
                if (targetPoint.w == 0)
                {
                    isActive = true;

                    isMove = true;
                    pointsList.RemoveAt(0);
                    targetPoint = pointsList[0];

                    StartRoate(new Vector3(targetPoint.x, targetPoint.y, targetPoint.z));
                }
                else if (targetPoint.w < 100f)
                {
                    isActive = false;
                    Debug.Log(targetPoint);
                    Stop();
                    isMove = false;
                    pointsList.RemoveAt(0);
                    if (pointsList.Count > 0)
                    {
                        targetPoint = pointsList[0];
                    }
                }
                else
                {
                    isActive = true;
                    Stop();
                    // A w of 100 or more is an animation point: movement halts, and the truncated
                    // w becomes animationId.
                    isAnimation = true;
                    isMove = false;
                    animationId = (int)targetPoint.w;
                    pointsList.RemoveAt(0);
                    targetPoint = pointsList[0];
                }
            }
            else
            {
                // 移动的距离
                transform.Translate(Vector3.forward * Time.deltaTime * speed);
            }

        }

    }

    public void Forward()
    {
        isMove = true;
        isActive = true;
        AnimctionMove();
    }
    public void Stop()
    {
        nowSend=0;
        isMove = false;
        animctionMange.Send(animctions[nowSend]);
    }
	private void OnCollisionEnter(Collision collisionInfo)
	{
	}

    //移动相关
    public void StartRoate(Vector3 moveTo)
    {
        copyObj.position = transform.position;
        copyObj.LookAt(moveTo);
        //tween 的动画
        TweenRotation.Begin(gameObject, RoateSpeed, copyObj.localRotation);
        Invoke("JX", RoateSpeed);
    }
    public void JX()
    {
        Forward();
    }
    public void ChengSend()
    {
        if (!isMove)
        {
            if (nowSend < animctions.Length - 1)
            {
                nowSend++;
            }
            else
            {
                nowSend = 0;
            }
            // The short delay lets AnimctionSend check isMove again, so a move that starts in
            // between is not overridden by a standby clip.
            Invoke("AnimctionSend", 0.01f);

        }
    }

    public void AnimctionSend()
    {
        if (!isMove)
            animctionMange.Send(animctions[nowSend]);
    }
    public void AnimctionMove()
    {

        animctionMange.Move();
    }

    public void setPath(List<Vector4> pathList) 
    {
        pointsList = pathList;


        if (pointsList.Count > 0)
        {
            targetPoint = pointsList[0];
        }

    }

    public void endAnimate()
    {
        transform.position=new Vector3(targetPoint.x, targetPoint.y, targetPoint.z);


        pointsList.RemoveAt(0);
        targetPoint = pointsList[0];

        transform.LookAt(new Vector3(targetPoint.x, targetPoint.y, targetPoint.z));



        Forward();

        
    }
}

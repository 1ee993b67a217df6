/*
 * Shakes the object by translating it in small steps from a chain of delayed Invoke calls, each
 * timer seconds apart. ShakeStar sets shakeContinue and starts Up, which moves up by speed and
 * schedules Down, which moves down and schedules Up again. ShakeStop1, scheduled after longTime,
 * clears the flag, so the next step puts the object back at the local position recorded in Start.
 */
using UnityEngine;

public class Shake : MonoBehaviour {
    public bool shakeBool;
    public bool shakeContinue;
    public float speed;
    public float timer;
    public float longTime;
    Vector3 befor;
    public float down;
    public int nowCount;
    public int count = 100;
	// Use this for initialization
	void Start () {
        befor = transform.localPosition;
    }
	
	// Update is called once per frame
	void Update () {
        
	}

    /// <summary>
    /// Steps down by down on each call until nowCount reaches count, then hands over to Up. Up only
    /// restores befor unless a shake is running.
    /// </summary>
    public void MoveDown() {
        if (nowCount < count)
        {
            nowCount++;
            this.Invoke("MoveDown", timer);
            transform.Translate(Vector3.down * down);
        }
        else {
            this.Invoke("Up", timer);
        }
    }
    public void MoveBack() {
        if (nowCount > 0)
        {
            nowCount--;
            this.Invoke("MoveBack", timer);
            transform.Translate(Vector3.up * down);
        }
    }

    public void Right() {

        if (shakeContinue)
        {
            // left times -speed moves right.
            transform.Translate(Vector3.left * -speed);
            this.Invoke("Down", timer);
        }
        else
        {
            transform.localPosition = befor;
        }
    }
    public void Down() {
        if (shakeContinue)
        {
            transform.Translate(Vector3.up * -speed);
            this.Invoke("Up", timer);
        }
        else
        {
            transform.localPosition = befor;
        }
    }
    public void Left() {
        if (shakeContinue)
        {
            transform.Translate(Vector3.left * speed);
            this.Invoke("Up", timer);
        }
        else
        {
            transform.localPosition = befor;
        }
    }
    public void Up() {
        if (shakeContinue)
        {
            transform.Translate(Vector3.up * speed);
            this.Invoke("Down", timer);
        }
        else
        {
            transform.localPosition = befor;
        }
    }
    public void ShakeStar()
    {
        shakeContinue = true;
        this.Invoke("Up", timer);
        this.Invoke("ShakeStop1", longTime);
    }
    public void ShakeStop1() {
        shakeContinue = false;
    }
    public void ShakeStop()
    {
    }
}

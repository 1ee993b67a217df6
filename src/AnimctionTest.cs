/*
 * Test driver for AnimctionTools. On the first frame, Update clears isAnimction so the call runs
 * once, and Invoke fires Test1 one second later. Test1 passes the inspector's atlas, sprite name,
 * timer, speed, sprite and type to RandomIcon. Test passes the three vectors and three timers to
 * ImpressAnimction.
 */
using UnityEngine;

public class AnimctionTest : MonoBehaviour {
    public Transform testTran;
    public bool isAnimction = true;
    public Vector3 vec1;
    public Vector3 vec2;
    public Vector3 vec3;
    public float timer1;
    public float timer2;
    public float timer3;
    public UISprite randomIcon;
    public float speed;
    public string atls;
    public string spName;
    public int type;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        if (isAnimction)
        {
            isAnimction = false;
            Invoke("Test1", 1);
        }
	}
    public void Test()
    {
        AnimctionTools.ImpressAnimction(vec1,vec2,vec3,timer1,timer2,timer3,testTran);
    }
    public void Test1()
    {
        AnimctionTools.RandomIcon(atls, spName, timer1, speed, randomIcon,type);
    }
}

/*
 * Moves the object along a parabolic hop toward goald. StarJump sets per-step speeds, then Jump
 * advances one step per Invoke until count reaches time.
 */
using UnityEngine;

public class TestXY : MonoBehaviour {
    public Vector3 befor;
    public float speedX;
    public float speedZ;
    public float t;
    public float all;
    public Vector3 goald;
    public float time=3000;
    public float height=10;
    public float hSpeed=0.5f;
    public float g;
    public int count;
    public bool move = true;
	// Use this for initialization
	void Start () {
        befor = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
        if (move)
        {
            StarJump();
            Invoke("Jump", 0.0001f);
            move = false;
        }
	}

    public void StarJump()
    {
        Vector3 even = goald;
        even.x = goald.x - transform.localPosition.x;
        even.z = goald.z - transform.localPosition.z;
        // y works out to goald.y + g * count * (time - count), so g is chosen to make the peak at
        // count = time / 2 equal height. Time 3000 and height 10 give g ≈ 4.44e-6 and hSpeed ≈
        // 0.0133.
        g = height / ((time / 2) * (time - time / 2));
        hSpeed = time * g;
        speedX = even.x / time;
        speedZ = even.z / time;
    }
    public void Jump()
    {
        if (count < time)
        {
            count++;
            Vector3 vec=transform.localPosition;
            vec.x+=speedX;
            vec.z+=speedZ;
            // At count = time the height term is zero, so the hop ends at goald.y.
            vec.y = goald.y + (hSpeed - (g * count)) * count;
            transform.localPosition = vec;
            Invoke("Jump", 0.0001f);
        }
    }
    /// <summary>
    /// Distance at a constant speed of 10: 10 * t.
    /// </summary>
    float xx(float t)
    {
        float speed=10;
        return speed*t;
    }
    /// <summary>
    /// Free-fall distance with g = 9.8: 0.5 * 9.8 * t².
    /// </summary>
    float yy(float t)
    {
        float speed=9.8f;
        return 0.5f*speed*t*t;
    }
}

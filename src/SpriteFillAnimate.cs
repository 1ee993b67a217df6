/*
 * Linearly animates a UISprite's fill from from to to over mAniTime seconds, starting at Start.
 */
using UnityEngine;

public class SpriteFillAnimate : MonoBehaviour
{
    UISprite mSpr;

    public float mAniTime = 1.0f;
    public float from, to;
    float speed;

    float mLeftTime;

    public bool mStart = true;

    void Awake() {
        mSpr = GetComponent<UISprite>();
    }

    // Use this for initialization
    void Start () {
        start();
	}

    void start() {
        mSpr.fillAmount = from;
        // This is the rate per second: going from 0 to 1 over 2 seconds gives 0.5, about 0.008 per
        // frame at 60 fps.
        speed = (to - from) / mAniTime;
        mLeftTime = mAniTime;
    }
	
	// Update is called once per frame
	void Update () {
        if (mStart && mSpr != null) {
            mSpr.fillAmount += speed * Time.deltaTime;
            mLeftTime -= Time.deltaTime;
            if (mLeftTime <= 0) {
                // Snaps to to, since the summed frame steps can overshoot or fall short of it.
                mSpr.fillAmount = to;
                mStart = false;
            }
        }
	}
}

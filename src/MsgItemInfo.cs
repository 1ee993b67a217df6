/*
 * Animates one floating message with flags checked in Update. show sets the text and narrows the
 * panel's horizontal clip softness down to 1. When it reaches 1, hide is scheduled three seconds
 * later; hide fades alpha to zero and then destroys the object. moveTo separately slides the
 * object upward to a target Y.
 */
using UnityEngine;

public class MsgItemInfo : MonoBehaviour
{
    private bool mIsEndShow = true;
    public UILabel2 labText;
    public UIPanel mPanel;
    private Vector2 tSoftness;
    public float mSpeedY = 12f;
    public float mSpeedSoft = 12f;
    public float mSpeedHide = 12f;
    private float mDestY;
    private bool mIsMove;
    private bool mIsShow;
    private bool mIsHide;
    void Start()
    {
        mPanel = GetComponent<UIPanel>();
    }

    public void moveTo(float y)
    {
        mDestY = y;
        mIsMove = true;
    }

    public void show(string content)
    {
        labText.text = content;
        mIsShow = true;
        mIsEndShow = false;
    }

    public void hide()
    {
        mIsHide = true;
        // Alpha is reset to full, so every fade starts from opaque.
        mPanel.alpha = 1.0f;
    }
    void Update()
    {
        if (mIsMove)
        {
            float y = transform.localPosition.y + mSpeedY * Time.deltaTime;
            // Moves only upward. A target below the current y snaps into place on the first frame.
            // At speed 12 and 60 frames per second, each frame adds 0.2.
            if (y >= mDestY)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, mDestY, transform.localPosition.z);
                mIsMove = false;
            }
            else
            {
                transform.localPosition = new Vector3(transform.localPosition.x, y, transform.localPosition.z);
            }
        }
        if (mIsShow)
        {
            tSoftness = mPanel.clipSoftness;
            // If the softness starts at 1 or below, the show phase never ends and hide is never
            // scheduled.
            if (tSoftness.x > 1.0f)
            {
                tSoftness.x -= mSpeedSoft * Time.deltaTime;
                if (tSoftness.x <= 1.0f)
                {
                    mIsShow = false;
                    tSoftness.x = 1.0f;
                    mIsEndShow = true;
                    Invoke("hide", 3);
                }
                mPanel.clipSoftness = tSoftness;
            }
        }
        if (mIsHide)
        {
            if (mPanel.alpha > 0)
            {
                mPanel.alpha -= mSpeedHide * Time.deltaTime;
            }
            else
            {
                gameObject.SetActive(false);
                Destroy(gameObject);
            }
        }
    }
}

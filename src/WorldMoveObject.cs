/*
 * Moves a character over the terrain toward an x/z point, turning it to face the point and
 * optionally adding a jump arc. moveTo and jumpTo only set state. Each frame, Update steps the
 * position along mDir at mCurMoveSpeed and sets its y to terrain height, turns about y at a fixed
 * rate, and then adds jump height while a jump is active. Start must run before either call,
 * because both use mTrans and mAniContrl.
 */
using UnityEngine;

public class WorldMoveObject : MonoBehaviour {
    /// <summary>
    /// Called on arrival; returning true snaps the object exactly onto the destination.
    /// </summary>
    public delegate bool onMoveEnd();
    bool mIsStartMove;
    bool mIsStartJump;
    bool mIsStartTurn;
    float mDestRotateY;
    Vector3 mDir = new Vector3();
    public float mJumpPower = 12.0f;
    public float mMoveSpeed = 12.0f;
    public float mCurMoveSpeed;
    Vector3 mDestPos = new Vector3();
    Transform mTrans;
    float mTurnSpeed = 5.0f;
    public float mTurnTime = 0.25f;

    public onMoveEnd mOnMoveEndCall;
    AnimationController mAniContrl;

    float mGravity;
    float mJumpHeight;
    float mJumpCurSpeed;
    Vector3 tempPos = new Vector3();

    // Use this for initialization
    void Start () {
        mAniContrl = this.GetComponentInChildren<AnimationController>();
        mTrans = this.transform;
    }

    public void moveTo(Vector2 dest) {
        moveTo(dest.x, dest.y);
    }

    public void moveTo(float x, float y) {
        mCurMoveSpeed = mMoveSpeed;
        tempPos = new Vector3(x, mTrans.position.y, y);
        mDestPos = tempPos;
        mDir = mDestPos - mTrans.position;
        mDir.Normalize();
        mIsStartTurn = true;
        Quaternion tempQ = Quaternion.LookRotation(mDir);
        mDestRotateY = tempQ.eulerAngles.y;

        // The turn rate is set so the turn takes mTurnTime seconds. Past 180 degrees the sign is
        // flipped, so the turn goes across 0/360. For example, from 350 to 10, ang is -340 and the
        // turn runs in the positive direction.
        float ang = mDestRotateY - mTrans.localRotation.eulerAngles.y;
        if (Mathf.Abs(ang) > 180) {
            mTurnSpeed = -ang / mTurnTime;
        }
        else {
            mTurnSpeed = ang / mTurnTime;
        }

        mAniContrl.gameObject.animation.Play("Run");

        mIsStartMove = true;
    }

    public void jumpTo(Vector2 dest) {
        jumpTo(dest.x, dest.y);
    }

    public void jumpTo(float x, float y) {
        // A jump moves at four times walk speed, and moveTo does not change this because it is set
        // before the call.
        mCurMoveSpeed = mMoveSpeed *4;
        mJumpHeight = 0;
        moveTo(x, y);
        mIsStartJump = true;
        mJumpCurSpeed = mJumpPower;
        Vector3 tempSum = mDestPos - mTrans.position;
        float time = tempSum.magnitude / mCurMoveSpeed;
        // Flight time is distance over speed, and this gravity takes the vertical speed from
        // +mJumpPower to -mJumpPower over that time. For example, distance 48 at speed 48 gives 1
        // s and gravity 24.
        mGravity = mJumpPower * 2 / time;

        mAniContrl.gameObject.animation.Play("Flying");
    }

    public void stopMove() {
        mAniContrl.gameObject.animation.Play("StandBy");
    }
	
	// Update is called once per frame
    void Update () {
        if (mIsStartMove) {

            tempPos = mTrans.position + mDir * mCurMoveSpeed * Time.deltaTime;
            Vector3 tempSum = mDestPos - tempPos;
            tempSum.y = 0;
            tempSum.Normalize();
            float tempDot = Mathf.Abs(Vector3.Angle(mDir, tempSum));
            while (tempDot > 180) {
                tempDot -= 180;
            }
            // Arrival is reached when the direction to the destination after this step points
            // within 20 degrees of opposite to mDir, meaning the step reached or passed it.
            if (Mathf.Abs(tempDot - 180) < 20.0f) {//到最近点判断为到了目的点
                tempPos.y = Terrain.activeTerrain.SampleHeight(mDestPos);
                mTrans.position = tempPos;
                mIsStartMove = false;
                mIsStartJump = false;

                if (mOnMoveEndCall != null && mOnMoveEndCall.Invoke()) {
                    mTrans.position = new Vector3(mDestPos.x, Terrain.activeTerrain.SampleHeight(mDestPos), mDestPos.z);
                }
            }
            else {
                tempPos.y = Terrain.activeTerrain.SampleHeight(tempPos);
                mTrans.position = tempPos;
            }
        }
        if (mIsStartTurn) {
            // Wrapping at 0/360 keeps rotationY comparable with mDestRotateY, which comes from
            // eulerAngles.
            float rotationY = mTrans.localRotation.eulerAngles.y + mTurnSpeed * Time.deltaTime;
            if (rotationY > 360) {
                rotationY -= 360;
            }
            else if (rotationY < 0) {
                rotationY += 360;
            }
            // The turn ends once the remaining gap is no larger than one frame's step, and the
            // exact target angle is then set.
            if (Mathf.Abs(rotationY - mDestRotateY) <= Mathf.Abs(mTurnSpeed * Time.deltaTime)) {
                mIsStartTurn = false;
                mTrans.localRotation = Quaternion.Euler(0, mDestRotateY, 0);
            }
            else {
                mTrans.localRotation = Quaternion.Euler(0, rotationY, 0);
            }
        }

        if (mIsStartJump) {
            // This runs after the move step has already set y to terrain height this frame, so the
            // accumulated mJumpHeight is an offset above the ground.
            tempPos = mTrans.position;
            mJumpHeight += mJumpCurSpeed * Time.deltaTime;
            mJumpCurSpeed -= mGravity * Time.deltaTime;
            tempPos.y += mJumpHeight;
            mTrans.position = tempPos;
        }

    }
}

/*
 * Moves a transform's local x and y in a straight line from StatPo to toPo, counting each Fun call
 * as a hundredth of a second. z stays at StatPo's value.
 */
using UnityEngine;

public class MoveUi : AnimctionObject{
    public float timer;
    public Vector3 StatPo;
    public Vector3 toPo;
    public Transform good;
    float xSpeed;
    float ySpeed;
    float count;
    public MoveUi(float timer1,Vector3 StatPo,Vector3 toPo,Transform good) {
        timer = timer1;
        xSpeed = (toPo.x-StatPo.x)/timer;
        ySpeed = (toPo.y - StatPo.y) / timer;
        xSpeed /= 100;
        ySpeed /= 100;
        this.good = good;
        this.StatPo = StatPo;
        this.toPo = toPo;
        good.gameObject.SetActive(true);
    }
    public override void Fun()
    {
        count++;
        StatPo.x += xSpeed;
        StatPo.y += ySpeed;
        good.localPosition = StatPo;
        // count is a float, so with timer 0.5 isOk is set on call 50.
        if (timer <= count / 100)
        {
            isOk = true;
        }
    }
}

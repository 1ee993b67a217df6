/*
 * Animates a transform's x and y scale in three phases: from state to min, from min to big, then
 * back to one. Each target is a multiple of the scale the transform had when constructed. Each Fun
 * call counts as one hundredth of a second, so a phase lasts its timer times 100 calls. isOk is
 * set at the end of the last phase.
 */
using UnityEngine;
/// <summary>
/// 印章动画
/// </summary>
public class ImpressAnimction : AnimctionObject {
    Vector3 state;
    Vector3 min;
    float minTimer;
    float bigTimer;
    bool minBool = true;
    bool bigBool;
    float minSpeedX;
    float minSpeedY;
    float bigSpeedX;
    float bigSpeedY;
    float resetSpeedX;
    float resetSpeedY;
    int minCount;
    int bigCount;
    int resetCount;
    Transform good;
    Vector3 big;
    float resetTimer;
    public ImpressAnimction(Vector3 state,Vector3 min,Vector3 big, float minTimer,float bigTimer,float resetTimer,Transform good) {
        this.minTimer = minTimer;
        this.bigTimer = bigTimer;
        this.good = good;
        this.state = state;
        this.big = big;
        this.resetTimer = resetTimer;
        good.gameObject.SetActive(true);
        // This is the per-call step for the first phase. For example, state.x 1, min.x 0.5, scale
        // 2 and minTimer 0.2 give (0.5 - 1) * 2 / 0.2 / 100 = -0.05, and 20 calls take x from 2 to
        // 1.
        minSpeedX = (min.x - state.x) * good.localScale.x/minTimer;
        minSpeedY = (min.y - state.y) * good.localScale.y/minTimer;
        minSpeedX /= 100;
        minSpeedY /= 100;
        bigSpeedX = (big.x - min.x) * good.localScale.x / bigTimer;
        bigSpeedX /= 100;
        bigSpeedY = (big.y - min.y) * good.localScale.y / bigTimer;
        bigSpeedY /= 100;
        resetSpeedY = (Vector3.one.y - big.y) * good.localScale.y / resetTimer;
        resetSpeedY /= 100;
        resetSpeedX = (Vector3.one.x - big.x) * good.localScale.x / resetTimer;
        resetSpeedX /= 100;
        this.state.x = state.x * good.localScale.x;
        this.state.y = state.y * good.localScale.y;
        good.gameObject.SetActive(true);
    }

    public override void Fun()
    {
        if (minBool)
        {
            minCount++;
            state.x+=minSpeedX;
            state.y+=minSpeedY;
            // z is never stepped, so it stays at the z passed in as state.
            good.localScale = state;
            if (minCount / 100f >= minTimer)
            {
                minBool = false;
                bigBool = true;
            }
        }
        else if(bigBool)
        {
            bigCount++;
            state.x += bigSpeedX;
            state.y += bigSpeedY;
            good.localScale = state;
            if (bigCount / 100f >= bigTimer)
            {
                bigBool = false;
            }
        }
        else
        {
            resetCount++;
            state.x += resetSpeedX;
            state.y += resetSpeedY;
            good.localScale = state;
            if (resetCount / 100f >= resetTimer)
            {
                isOk = true;
            }
        }
    }
}

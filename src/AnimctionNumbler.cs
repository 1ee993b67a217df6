/*
 * An animation object whose per-tick Fun override has an empty body.
 */
using UnityEngine;

public class AnimctionNumbler : AnimctionObject {
    UILabel showLable;
    int numbler;
    float timer;
    public override void Fun()
    {
        
    }
}

using UnityEngine;

/// <summary>
/// 动画效果基类
/// </summary>
public class AnimctionObject
{
    /// <summary>
    /// Set when the animation has finished; the runner then drops it.
    /// </summary>
    public bool isOk;

    public virtual void Fun()
    {
    }

}

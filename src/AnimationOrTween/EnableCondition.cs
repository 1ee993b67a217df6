/*
 * Enable choice before playing; DoNothing is zero, so it is the enum default.
 */
namespace AnimationOrTween
{
    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
    }
}

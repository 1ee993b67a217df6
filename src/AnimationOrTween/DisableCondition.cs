/*
 * Disable choices reuse the Direction signs, with forward as 1 and reverse as -1.
 */
namespace AnimationOrTween
{
    public enum DisableCondition
    {
        DoNotDisable = 0,
        DisableAfterForward = 1,
        DisableAfterReverse = -1,
    }
}

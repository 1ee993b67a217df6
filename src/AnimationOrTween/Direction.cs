/*
 * Signed play direction: Reverse and Forward are negatives of each other, with Toggle at zero.
 */
namespace AnimationOrTween
{
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }
}

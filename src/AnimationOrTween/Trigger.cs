namespace AnimationOrTween
{
    /// <summary>
    /// The button event that plays a UIButtonTween; OnClick, at 0, is the default.
    /// </summary>
    public enum Trigger
    {
        OnClick = 0,
        OnPress = 1,
    }
}

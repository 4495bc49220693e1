namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Position of the popups on the screen.
    /// </summary>
    public enum Gravity
    {
        /// <summary>
        /// Values equal Android's Gravity constants, not a 0-based sequence.
        /// </summary>
        TOP = 48,
        BOTTOM = 80,
        LEFT = 3,
        RIGHT = 5,
        CENTER_HORIZONTAL = 1
    }
}

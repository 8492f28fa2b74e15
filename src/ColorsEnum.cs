public enum ColorsEnum
{
    /// <summary>
    /// Used by panels as the "no colour required" target.
    /// </summary>
    UNSET,
    RED,
    BLUE,
    LIGHT,
    YELLOW,
    GREEN,
    PURPLE,
    CYAN,
    LIGHT_GRAY,
    TRANSPARENT,
    DARK,
    /// <summary>
    /// The current theme's Reverse colour, for text.
    /// </summary>
    Reversed
}

using UnityEngine;

/// <summary>
/// The puzzle colours of ColorsEnum, and darker shades of any colour.
/// </summary>
public class ThemeColors
{
    /// <summary>
    /// UNSET, and any value without a colour of its own, gives white.
    /// </summary>
    public static Color32 GetColor(ColorsEnum color)
    {
        switch (color)
        {
            case ColorsEnum.RED:
                return new Color32(192, 0, 0, 255);
            case ColorsEnum.BLUE:
                return new Color32(46, 117, 182, 255);
            case ColorsEnum.LIGHT:
                return new Color32(242, 242, 242, 255);
            case ColorsEnum.YELLOW:
                return new Color32(255, 192, 0, 255);
            case ColorsEnum.GREEN:
                return new Color32(112, 173, 71, 255);
            case ColorsEnum.PURPLE:
                return new Color32(112, 48, 160, 255);
            case ColorsEnum.CYAN:
                return new Color32(0, 176, 240, 255);
            case ColorsEnum.LIGHT_GRAY:
                return new Color32(191, 191, 191, 255);
            case ColorsEnum.TRANSPARENT:
                return new Color32(255, 255, 255, 0);
            case ColorsEnum.DARK:
                return new Color32(38, 38, 38, 255);
            default:
                return new Color32(255, 255, 255, 255);
        }
    }

    /// <summary>
    /// Darkens each channel by that share and keeps the alpha: 0.2 takes 255 to 204.
    /// </summary>
    public static Color32 Shade(Color32 color, float amount)
    {
        return new Color32(
            (byte)(color.r * (1 - amount)),
            (byte)(color.g * (1 - amount)),
            (byte)(color.b * (1 - amount)),
            color.a
        );
    }
}

/*
 * Holds two fixed themes and picks the current one by an index saved in PlayerPrefs under one key.
 * GetCurrentTheme reads that index on every call, so a saved change reaches the next reader with
 * no other state to update. ChangeCurrentTheme writes a new index only when it differs from the
 * current theme's Idx, and reports whether it did.
 */
using UnityEngine;

/// <summary>
/// The light and the dark theme; the index of the chosen one is kept in PlayerPrefs.
/// </summary>
public class ThemeManager
{
    private static readonly string ThemeKey = "Theme";

    private static readonly Theme[] Themes =
    {
        new Theme
        {
            // Idx must equal the theme's position in Themes, since ChangeCurrentTheme compares the
            // requested index against it. The settings dropdown offers Light and Dark in the same
            // 0 and 1 order.
            Idx = 0,
            Camera = new Color32(240, 240, 240, 255),
            Modal = new Color32(255, 255, 255, 255),
            MainPanel = new Color32(250, 250, 250, 255),
            Overlay = new[] { new Color32(0, 0, 0, 150), new Color32(0, 0, 0, 200) },
            Primary = new Color32(46, 117, 182, 255),
            Primary2 = new Color32(64, 64, 64, 255),
            Reverse = new Color32(38, 38, 38, 255),
            LevelSetPanel = new Color32(220, 220, 220, 255),
            LabelBackground = new Color32(255, 230, 153, 255),
            BgEffect = new Color32(225, 225, 225, 255),
            BgLogo = new Color32(210, 210, 210, 255),
            CleanImage = new Color32(255, 255, 255, 255),
            ImageBorder = new Color32(64, 64, 64, 255),
            ShapedButton = new Color32(200, 200, 200, 255),
            InactiveLine = new Color32(210, 210, 210, 255),
            HomeMenuPanel = new Color32(255, 255, 255, 200)
        },
        new Theme
        {
            Idx = 1,
            Camera = new Color32(30, 30, 30, 255),
            Modal = new Color32(45, 45, 45, 255),
            MainPanel = new Color32(40, 40, 40, 255),
            Overlay = new[] { new Color32(0, 0, 0, 180), new Color32(0, 0, 0, 220) },
            Primary = new Color32(91, 155, 213, 255),
            Primary2 = new Color32(230, 230, 230, 255),
            Reverse = new Color32(235, 235, 235, 255),
            LevelSetPanel = new Color32(60, 60, 60, 255),
            LabelBackground = new Color32(120, 100, 40, 255),
            BgEffect = new Color32(50, 50, 50, 255),
            BgLogo = new Color32(65, 65, 65, 255),
            CleanImage = new Color32(70, 70, 70, 255),
            ImageBorder = new Color32(200, 200, 200, 255),
            ShapedButton = new Color32(120, 120, 120, 255),
            InactiveLine = new Color32(80, 80, 80, 255),
            HomeMenuPanel = new Color32(45, 45, 45, 200)
        }
    };

    public static Theme GetCurrentTheme()
    {
        // An index that was never saved reads as the PlayerPrefs default of 0, so the light theme
        // is current until a change is stored.
        return ThemeManager.Themes[PlayerPrefs.GetInt(ThemeManager.ThemeKey)];
    }

    /// <summary>
    /// Saves the choice and tells whether it is another theme than the current one.
    /// </summary>
    public static bool ChangeCurrentTheme(int index)
    {
        // Choosing the current theme again writes nothing and returns false, for example index 1
        // while the dark theme is saved.
        if (index == ThemeManager.GetCurrentTheme().Idx)
        {
            return false;
        }
        // The caller gets true only after the new index is written, so a reader that follows gets
        // the new theme.
        PlayerPrefs.SetInt(ThemeManager.ThemeKey, index);
        return true;
    }
}

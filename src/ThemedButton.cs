using UnityEngine;

/// <summary>
/// UIButton drawn in the theme's primary colour.
/// </summary>
public class ThemedButton : UIButton, Themed
{
    protected override void Awake()
    {
        this.RefreshTheme();
    }

    public void RefreshTheme()
    {
        this.image.color = ThemeManager.GetCurrentTheme().Primary;
    }

    public bool IsEnabled()
    {
        return this.image.enabled;
    }
}

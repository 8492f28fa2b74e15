/// <summary>
/// Contract for components that re-apply colours when the theme changes.
/// </summary>
public interface Themed
{
    void RefreshTheme();
}

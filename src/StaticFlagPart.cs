/*
 * Colors its Image with the theme color picked by the color field, on Awake and on each theme
 * refresh.
 */
using UnityEngine;
using UnityEngine.UI;


public class StaticFlagPart : MonoBehaviour, Themed
{
    protected Image image;
    public ColorsEnum color;
    protected void Awake()
    {
        this.RefreshTheme();
    }

    public void RefreshTheme()
    {
        this.image = this.GetComponent<Image>();
        this.image.color = ThemeColors.GetColor(this.color);
    }
}

/*
 * Colors the home menu panel's image from the current theme and shows or hides it; IsOpened
 * reports whether that image is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeMenuPanel : MonoBehaviour, Themed
{
    protected Image image;

    protected void Awake()
    {
        this.image = this.GetComponent<Image>();
        this.RefreshTheme();
    }

    public virtual void RefreshTheme()
    {
        this.image.color = ThemeManager.GetCurrentTheme().HomeMenuPanel;
    }

    public void Switch(bool value)
    {
        this.image.enabled = value;
    }

    public bool IsOpened() 
    {
        return this.image.enabled;
    }
}

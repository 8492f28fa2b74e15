/*
 * Colors the background's effect and logo images from the current theme, at startup and on each
 * theme refresh.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Background : MonoBehaviour, Themed
{
    Image effect;
    Image logo;

    void Awake()
    {
        Image[] imgs = this.GetComponentsInChildren<Image>();
        foreach(Image img in imgs)
        {
            // The child named "Effect" becomes the effect; any other child Image goes to logo, so
            // if there are several, the last one found wins.
            if(img.name.Equals("Effect")) 
            {
                this.effect = img;
            }
            else
            {
                this.logo = img;
            }
        }

        RefreshTheme();
    }

    public void RefreshTheme() 
    {
        this.effect.color = ThemeManager.GetCurrentTheme().BgEffect;
        this.logo.color = ThemeManager.GetCurrentTheme().BgLogo;
    }
}

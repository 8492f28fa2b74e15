/*
 * Themed clickable button that runs its PointerDown action on a mouse press and switches to a
 * hover colour with a pointer cursor while the mouse is over it. Both colours are recomputed on
 * each theme change: light uses the theme colour as it is, otherwise the colour is shaded by 0.5,
 * and the hover colour is the default shaded by 0.15.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ShapedButton : MonoBehaviour, Themed
{   
    public Action PointerDown;
    private Image image;
    public bool light;
    private Color32 defaultColor;
    private Color32 hoverColor;
    void Awake(){
        image = GetComponent<Image>();
        RefreshTheme();
    }

    void OnMouseDown(){
        PointerDown.Invoke();
    }

    private void OnMouseEnter()
    {
       MouseOn();
    }

    private void OnMouseExit()
    {
       MouseOut();
    }

    public void RefreshTheme()
    {
        Color32 color = ThemeManager.GetCurrentTheme().ShapedButton; 
        image.color = light ? color : ThemeColors.Shade(color, 0.5f);         
        defaultColor = image.color;
        hoverColor = ThemeColors.Shade(defaultColor, 0.15f);
    }

    public void MouseOn(){
        Cursors.SetPointer();
        image.color = hoverColor;
    }

    public void MouseOut(){
        Cursors.SetDefault();
        image.color = defaultColor;
    }
}

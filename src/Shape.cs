/*
 * Themed shape with a fill image named Image and a border taken from any other child image. An
 * UNSET colour shows the theme's blank colour and any other value shows its palette colour, while
 * the border takes the theme border colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shape : MonoBehaviour, Themed
{
    protected Image image;
    private Image border;
    public ColorsEnum color;
    
    protected void Awake(){
        foreach (Image image in GetComponentsInChildren<Image>()){
            if (image.name.Equals("Image")){
                this.image = image;
            }
            else{
                this.border = image;
            }
        }
       RefreshTheme();
    }

    public virtual void RefreshTheme(){
        if (color == ColorsEnum.UNSET){
            image.color =  ThemeManager.GetCurrentTheme().CleanImage;
        }
        else{
             image.color = ThemeColors.GetColor(color);
        }
        if (border){
            border.color = ThemeManager.GetCurrentTheme().ImageBorder;
        }
    }
}

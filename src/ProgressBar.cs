/*
 * Horizontal progress bar that scales the width of its child Fill image. The width set in the
 * layout counts as full, so SetValue(0.5) on a 200-wide fill gives 100.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour
{
    private Image fill;

    private float maxWidth;

    void Awake()
    {
        foreach (Image image in GetComponentsInChildren<Image>()){
            if (image.name.Equals("Fill")){
                fill = image;
                break;
            }
        }

        maxWidth = fill.rectTransform.sizeDelta.x;
       
    }

   public void SetValue(float value){
        fill.rectTransform.sizeDelta = new Vector2 (value * maxWidth, fill.rectTransform.sizeDelta.y);
   }

   public void SetColor(Color32 color){
       fill.color = color;
   }
}

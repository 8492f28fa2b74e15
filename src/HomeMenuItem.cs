/*
 * A Button used as a home-menu entry. A press plays the click sound and runs the PointerDown
 * action assigned by its owner. Hovering tints the icon and text with a shade of the theme color
 * and grows the item by 5 percent through a short StepsAnimation. RefreshTheme recomputes both
 * colors from the current theme.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HomeMenuItem : Button, Themed
{
    Color32 defaultColor;
    Color32 hoverColor;

    Image icon;
    Text text;
    public System.Action PointerDown { get; set; }
    private StepsAnimation stepsAnimation;
    float defaultScale;

    protected override void Awake() 
    {
        this.icon = this.GetComponentInChildren<Image>();
        this.text = this.GetComponentInChildren<Text>();
        this.stepsAnimation = this.GetComponent<StepsAnimation>();
        // Scale is treated as uniform: only x is recorded, and the hover sizes are computed from
        // it.
        this.defaultScale = this.transform.localScale.x;

        this.RefreshTheme();
    }

    public override void OnPointerDown(PointerEventData eventData) 
    {
        AudioManager.instance.ClickBtn();

        // PointerDown is called without a null check, so every item must be given an action before
        // it can be pressed.
        this.PointerDown();

        Cursors.SetPointer();
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        Cursors.SetPointer();
        // The icon is optional, but the text is assumed to be present.
        if (this.icon)
        {
            this.icon.color = hoverColor;
        }

        this.text.color = hoverColor;

        ResizeAnim(this.transform, this.defaultScale + (this.defaultScale * 0.05f));
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        Cursors.SetDefault();
        if (this.icon)
        {
            this.icon.color = defaultColor;
        }

        this.text.color = defaultColor;

        ResizeAnim(this.transform, this.defaultScale);
    }

    public void RefreshTheme()
    {
        this.defaultColor = ThemeManager.GetCurrentTheme().Primary2;
        this.hoverColor = ThemeColors.Shade(defaultColor, 0.2f);

        if(this.icon)
        {
            this.icon.color = defaultColor;
        }
    
        this.text.color = defaultColor;
    }

    private void ResizeAnim(Transform target, float targetSize)
    {
        int steps = 10;
        // The step comes from the current scale, so an interrupted resize goes on from where it
        // stopped; going from 1 to 1.05 moves 0.005 per step, and the end callback snaps to the
        // exact size.
        float factor = (targetSize - target.localScale.x) / steps;
        this.stepsAnimation.animate(delegate
        {
            target.localScale = new Vector3(target.localScale.x + factor, target.localScale.y + factor, 1);
        }, delegate
        {
            target.localScale = new Vector3(targetSize, targetSize, 1);
        }, steps, 0.01f);
    }

    public void SetEnable(bool value) 
    {
        if (this.icon)
        {
            this.icon.enabled = value;
        }
        this.text.enabled = value;
    }
}

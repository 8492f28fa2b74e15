using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Button that runs PointerDown when pressed, shows the pointer cursor while hovered, and can
/// switch between a default and a toggled sprite, such as sound on and muted.
/// </summary>
public class UIButton : Button
{
    public Action PointerDown { get; set; }
    public Sprite defaultImage;
    public Sprite togglebleImage;

    public override void OnPointerDown(PointerEventData eventData)
    {
        if (this.IsInteractable())
        {
            this.PointerDown();
        }
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        Cursors.SetPointer();
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        Cursors.SetDefault();
    }

    /// <summary>
    /// Shows or hides the button; a hidden image takes no clicks.
    /// </summary>
    public void SetEnabled(bool value)
    {
        this.image.enabled = value;
    }

    public void DisplayDefaultImage()
    {
        this.image.sprite = this.defaultImage;
    }

    public void DisplayTogglebleImage()
    {
        this.image.sprite = this.togglebleImage;
    }
}

/*
 * A full-screen themed image that forwards pointer presses to whatever action the open panel
 * assigned, and can be shown or hidden; overlayIdx picks its colour from the theme's overlay list.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;

public class Overlay : MonoBehaviour, Themed, IPointerDownHandler
{
    public Action PointerDown { set; get; }
    private Image image;
    public int overlayIdx;

    void Awake()
    {
        image = GetComponent<Image>();
        RefreshTheme();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        PointerDown.Invoke();
    }

    public void RefreshTheme()
    {
        image.color = ThemeManager.GetCurrentTheme().Overlay[overlayIdx];
    }

    public void Switch(bool value)
    {
        image.enabled = value;
    }
}

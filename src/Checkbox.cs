/*
 * Wraps a Toggle with its label and images so it can be themed, shown or hidden, and read or set.
 */
using UnityEngine;
using UnityEngine.UI;

public class Checkbox : MonoBehaviour, Themed
{
    Text label;
    public Toggle toggle;
    Image[] images;

    void Awake() 
    {
        this.label = this.GetComponentInChildren<Text>();
        this.toggle = this.GetComponent<Toggle>();
        // GetComponentsInChildren includes this object's own Image, so SetEnable hides every image
        // of the control.
        this.images = this.GetComponentsInChildren<Image>();

        this.RefreshTheme();
    }

    public void RefreshTheme()
    {
        this.label.color = ThemeManager.GetCurrentTheme().Reverse;
    }

    public void SetInteractable(bool value) 
    {
        this.toggle.interactable = value;
    }

    public void SetChecked(bool value) 
    {
        // Setting isOn also raises the Toggle's onValueChanged listeners.
        this.toggle.isOn = value;
    }

    public void SetEnable(bool value) 
    {
        this.label.enabled = value;
        this.toggle.enabled = value;
        foreach(Image img in this.images)
        {
            img.enabled = value;
        }
    }

    public bool IsChecked() 
    {
        return this.toggle.isOn;
    }
}

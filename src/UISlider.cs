using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Wraps the Slider of its object so that it can be shown, hidden and set.
/// </summary>
public class UISlider : MonoBehaviour
{
    Slider slider;

    void Awake()
    {
        this.slider = this.GetComponent<Slider>();
    }

    public void SetEnable(bool value)
    {
        this.slider.enabled = value;
        foreach (Graphic graphic in this.GetComponentsInChildren<Graphic>())
        {
            graphic.enabled = value;
        }
    }

    /// <summary>
    /// A new value reaches the slider's listeners.
    /// </summary>
    public void SetValue(float value)
    {
        this.slider.value = value;
    }
}

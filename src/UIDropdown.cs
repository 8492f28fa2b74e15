using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Wraps the Dropdown of its object so that it can be shown, hidden, filled and set.
/// </summary>
public class UIDropdown : MonoBehaviour
{
    Dropdown dropdown;

    void Awake()
    {
        this.dropdown = this.GetComponent<Dropdown>();
    }

    public void SetEnable(bool value)
    {
        this.dropdown.enabled = value;
        foreach (Graphic graphic in this.GetComponentsInChildren<Graphic>())
        {
            graphic.enabled = value;
        }
    }

    /// <summary>
    /// A new value reaches the dropdown's listeners.
    /// </summary>
    public void SetValue(int value)
    {
        this.dropdown.value = value;
    }

    public void AddOptions(List<string> options)
    {
        this.dropdown.AddOptions(options);
    }

    public void SetInteractable(bool value)
    {
        this.dropdown.interactable = value;
    }

    public int GetCurrentValue()
    {
        return this.dropdown.value;
    }
}

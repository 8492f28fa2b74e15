/*
 * Colors the sibling Text from the chosen ColorsEnum value, first in Awake and again on each
 * RefreshTheme call.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextPattern : MonoBehaviour, Themed
{
    private Text text;

    public ColorsEnum color;

    void Awake() {
        text = GetComponent<Text>();
        // The Text must be cached first, because RefreshTheme writes to it.
        RefreshTheme();
    }

    public void RefreshTheme() {
        // Reversed takes the current theme's Reverse color; every other value is resolved through
        // ThemeColors.
        if (color == ColorsEnum.Reversed) {
            text.color = ThemeManager.GetCurrentTheme().Reverse;
        } else {
            text.color = ThemeColors.GetColor(color);
        }
    }

    public void SetEnable(bool value) {
        text.enabled = value;
    }

    public void SetText(string value) {
        text.text = value;
    }
}

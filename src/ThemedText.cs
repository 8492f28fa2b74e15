/*
 * Paints the sibling Text in the current theme's Primary color, once in Awake and again on each
 * RefreshTheme call.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThemedText : MonoBehaviour, Themed
{
    private Text text;

    protected void Awake() {
        text = GetComponent<Text>();
        RefreshTheme();
    }

    public void RefreshTheme() {
        text.color = ThemeManager.GetCurrentTheme().Primary;
    }

    public void SetText(string value) {
        text.text = value;
    }
}

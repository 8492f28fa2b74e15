/*
 * Paints the main camera's background with the current theme's Camera colour on Awake and on each
 * RefreshTheme call.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour, Themed {

    void Awake () {
        this.RefreshTheme();
    }

    public void RefreshTheme() {
        Camera.main.backgroundColor = ThemeManager.GetCurrentTheme().Camera;
    }
}

/*
 * One clickable line of the puzzle. A click flips its active flag and colour, then asks the
 * parent's InputLines to check the solution. Clicks are ignored while the line is not interactable
 * or while InputManager has input turned off, for example while LevelSelectModal is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchableLine : MonoBehaviour, Themed {

    public bool active = true;
    private bool interactable = true;

    private Image image;

    private InputLines inputLines;

    void Awake () {
        this.image = GetComponent<Image>();
        // The direct parent must carry InputLines, because every valid click calls CheckSolution
        // on it.
        this.inputLines = this.transform.parent.GetComponent<InputLines>();

        this.RefreshTheme();
	}

    /// <summary>
    /// Unity only sends OnMouseDown and the other mouse messages when this object has a collider.
    /// </summary>
    void OnMouseDown () {
        if (!this.GetInteractable() || !InputManager.IsEnabled()) {
            return;
        }
        AudioManager.instance.LineSwitch();
        // The line toggles before CheckSolution so the check sees its new state.
        this.Toggle();
        this.inputLines.CheckSolution();
    }

    void OnMouseEnter() {
        if (this.interactable) {
            this.MouseOn();
        }
    }

    /// <summary>
    /// Exit always restores the cursor, even when enter did not change it, so the cursor is never
    /// left as a pointer.
    /// </summary>
    void OnMouseExit() {
        this.MouseOut();
    }

    public void RefreshTheme() {
        this.SetColor();
    }

    public void MouseOn() {
        Cursors.SetPointer();
    }

    public void MouseOut() {
        Cursors.SetDefault();
    }

    private void Toggle() {
        this.active = !this.active;
        this.SetColor();
    }

    private void SetColor() {
        this.image.color = this.active ? ThemeManager.GetCurrentTheme().Reverse : ThemeManager.GetCurrentTheme().InactiveLine;
    }

    public bool GetInteractable () {
        return this.interactable;
    }

    /// <summary>
    /// Turning interaction off resets the cursor, so a line under the mouse does not keep showing
    /// the pointer.
    /// </summary>
    public void SetInteractable (bool value) {
        if (!value) {
            Cursors.SetDefault();
        }
        this.interactable = value;
    }
}

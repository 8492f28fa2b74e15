/*
 * Panel holding one set's LevelSelectButtons, a padlock icon and a detail image. SetEnable locks
 * or unlocks the set and pushes the finished and known flags from LevelManager into each button.
 * Switch later shows or hides the panel, keeping the buttons hidden and the padlock visible while
 * the set is locked.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSetPanel : MonoBehaviour, Themed {

    private Image background;
    public Image padlockIcon;
    public Image detail;

    private LevelSelectButton[] levelSelectButtons;

    private Color32 detailColor;

    private bool isEnabled;

	private void Awake () {
        this.background = GetComponent<Image>();
        this.levelSelectButtons = GetComponentsInChildren<LevelSelectButton>();
        // Keeps the detail image's scene colour for unlocked sets, and locked sets use a shaded
        // panel colour instead.
        this.detailColor = this.detail.color;

        this.RefreshTheme();
    }

    public void RefreshTheme() {
        this.background.color = ThemeManager.GetCurrentTheme().LevelSetPanel;
        this.padlockIcon.color = ThemeColors.Shade(ThemeManager.GetCurrentTheme().LevelSetPanel, 0.15f);

        if (!this.isEnabled) {
            this.detail.color = ThemeColors.Shade(ThemeManager.GetCurrentTheme().LevelSetPanel, 0.15f);
        }
    }

    public void Switch (bool value) {
        this.background.enabled = value;
        this.detail.enabled = value;

        // Unlocked sets show or hide their buttons with the panel. Locked sets keep the buttons
        // hidden and show the padlock in their place.
        if (this.isEnabled) {
            foreach (LevelSelectButton btn in this.levelSelectButtons) {
                btn.SetEnabled(value);
            }
        }
        else {
            foreach (LevelSelectButton btn in this.levelSelectButtons) {
                btn.SetEnabled(false);
            }
            this.padlockIcon.enabled = value;
        }

    }

    public void SetEnable(bool value) {
        foreach (LevelSelectButton btn in this.levelSelectButtons) {
            btn.SetEnabled(value);
        }

        this.isEnabled = value;

        this.padlockIcon.enabled = !value;
        this.detail.color = value ? this.detailColor : ThemeColors.Shade(ThemeManager.GetCurrentTheme().LevelSetPanel, 0.15f);

        //Check in game progress
        bool[] finishedLevels = LevelManager.GetFinishedLevels();
        bool[] knownLevels = LevelManager.GetKnownLevels();
        foreach (LevelSelectButton btn in levelSelectButtons) {
            // Button levels run from 1 to 60, so Level - 1 indexes the 60-entry progress arrays.
            if (finishedLevels[btn.Level - 1]) {
                btn.SetFinished(true);
            }
            if (knownLevels[btn.Level - 1]) {
                btn.SetKnown(true);
            }
        }
    }


}

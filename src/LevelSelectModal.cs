/*
 * Modal for picking a level, split into three sets, each with a LevelSetPanel of buttons and a
 * LevelSetInfo card. Awake finds these children by GameObject name and wires the close button.
 * UpdateStats unlocks sets according to the rank from LevelManager, labels locked sets with the
 * percentage of levels required, and then closes the modal. Switch shows or hides every part
 * together with the shared overlay, turning game input off while the modal is open and back on
 * when it closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectModal : MonoBehaviour, Themed {

    private UIButton closeBtn;
    private Image image;

    private LevelSetPanel begginerLevels;
    private LevelSetInfo begginerInfo;
    private LevelSetPanel intermediateLevels;
    private LevelSetInfo intermediateInfo;
    private LevelSetPanel advancedLevels;
    private LevelSetInfo advancedInfo;

    public Overlay overlay;

    private void Awake() {
        this.image = GetComponent<Image>();

        UIButton[] uiBtns = this.GetComponentsInChildren<UIButton>();
        foreach (UIButton btn in uiBtns) {
            if (btn.name.Equals("CloseBtn")) {
                this.closeBtn = btn;
                btn.PointerDown = delegate () { this.Switch(false); };
            }
        }

        // Any panel not named BegginerLevels or IntermediateLevels becomes the advanced panel, so
        // the hierarchy is expected to hold exactly these three. The info cards below follow the
        // same rule.
        LevelSetPanel[] levelSetPanels = this.GetComponentsInChildren<LevelSetPanel>();
        foreach (LevelSetPanel panel in levelSetPanels) {
            if (panel.name.Equals("BegginerLevels")) {
                this.begginerLevels = panel;
            }
            else if (panel.name.Equals("IntermediateLevels")) {
                this.intermediateLevels = panel;
            }
            else {
                this.advancedLevels = panel;
            }
        }

        LevelSetInfo[] levelSetInfos = this.GetComponentsInChildren<LevelSetInfo>();
        foreach (LevelSetInfo info in levelSetInfos) {
            if (info.name.Equals("BegginerInfo")) {
                this.begginerInfo = info;
            }
            else if (info.name.Equals("IntermediateInfo")) {
                this.intermediateInfo = info;
            }
            else {
                this.advancedInfo = info;
            }
        }

        this.RefreshTheme();
    }

    private void Start() {
        this.UpdateStats();
    }

    public void UpdateStats() {
        string general = LevelManager.GetGeneralLevel();

        // GetGeneralLevel only returns these four names, so the first set is unlocked in every
        // case.
        if (
            general.Equals(LevelManager.BegginerName) || general.Equals(LevelManager.IntermediateName) 
            || general.Equals(LevelManager.AdvancedName) || general.Equals(LevelManager.GeniusName)
        ) {
            this.begginerLevels.SetEnable(true);
            this.begginerInfo.SetEnable(true);
            this.begginerInfo.SetFinished(LevelManager.GeneralLevelIsFinished(LevelManager.BegginerName));
        }
        if (
            general.Equals(LevelManager.IntermediateName) || general.Equals(LevelManager.AdvancedName)
            || general.Equals(LevelManager.GeniusName)
        ) {
            this.intermediateLevels.SetEnable(true);
            this.intermediateInfo.SetEnable(true);
            this.intermediateInfo.SetFinished(LevelManager.GeneralLevelIsFinished(LevelManager.IntermediateName));
        } else {
            // The required count is shown as a rounded percentage of all levels. For example, 14 *
            // 100 / 60 = 23.33 gives "23% required", and 30 gives "50% required" for Advanced.
            this.intermediateInfo.RequiredPercentText.text 
                = Mathf.RoundToInt(LevelManager.GetRequiredByGeneralLevel(LevelManager.IntermediateName) * 100f / LevelManager.NumOfLevels) + "% required";
        }
        if (
            general.Equals(LevelManager.AdvancedName) || general.Equals(LevelManager.GeniusName)
        ) {
            this.advancedLevels.SetEnable(true);
            this.advancedInfo.SetEnable(true);
            this.advancedInfo.SetFinished(LevelManager.GeneralLevelIsFinished(LevelManager.AdvancedName));
        } else {
            this.advancedInfo.RequiredPercentText.text
                = Mathf.RoundToInt(LevelManager.GetRequiredByGeneralLevel(LevelManager.AdvancedName) * 100f / LevelManager.NumOfLevels) + "% required";
        }

        // Ends closed, which also re-enables game input through Switch. MainCanvas.LevelFinished
        // calls UpdateStats, so finishing a level closes the modal.
        this.Switch(false);
    }

    public void RefreshTheme() {
        this.image.color = ThemeManager.GetCurrentTheme().Modal;
    }

    public void Switch(bool value) {
        this.closeBtn.SetEnabled(value);
        this.image.enabled = value;
        this.begginerLevels.Switch(value);
        this.intermediateLevels.Switch(value);
        this.advancedLevels.Switch(value);
        this.begginerInfo.Switch(value);
        this.intermediateInfo.Switch(value);
        this.advancedInfo.Switch(value);
        this.overlay.Switch(value);
        if (value) {
            // Each open points the overlay's press handler at this modal, so clicking outside the
            // modal closes it.
            this.overlay.PointerDown = delegate () { this.Switch(false); };
        }
        // While the modal is open, InputManager is disabled and SwitchableLine ignores clicks.
        InputManager.SetEnabled(!value);
    }

    /// <summary>
    /// The background image's enabled flag serves as the open state.
    /// </summary>
    public bool IsOpened() {
        return this.image.enabled;
    }

    


}

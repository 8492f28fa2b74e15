/*
 * Runs the in-level screen: its buttons, level number, progress panel and modals, plus small scale
 * and slide animations. Awake records the rank before play and disables the next button.
 * LevelFinished saves the level and animates the finished icon, and one second after that
 * animation ends, LevelFinishedAnim1 either announces a new rank or opens the info panel, then
 * enables the next and info buttons. Update maps Enter to the next button and Escape to closing
 * open panels or toggling the menu. Each animation runs through StepsAnimation as ten steps with
 * 0.01 passed as the step interval.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MainCanvas : MonoBehaviour {

    public ThemedButton nextBtn;
    public ThemedButton infoBtn;
    public ThemedText currentLevel;
    public ProgressPanel progressPanel;

    public Panel mainPanel;
    public MenuPanel menuPanel;
    public SettingsModal settingsModal;
    public LevelSelectModal levelSelectModal;
    private InfoPanel infoPanel;

    public ProgressAlertPanel progressAlertPanel;

    public Image correctedIcon;
    public Image finishedLevelIcon;

    private StepsAnimation stepsAnimation;

    private string generalLevelBeforeFinish;

    // Use this for initialization
    void Awake () {
        Cursors.SetDefault();

        // This snapshot is compared in LevelFinishedAnim1 to detect a rank change.
        this.generalLevelBeforeFinish = LevelManager.GetGeneralLevel();

        this.nextBtn.SetEnabled(false);
        this.nextBtn.PointerDown = delegate { this.NextButtonAction(); };

        // The info button stays off until the level is solved, unless the level was already
        // finished earlier.
        if (!LevelManager.CurrentLevelIsFinished()) {
            this.infoBtn.SetEnabled(false);
        }
        this.infoBtn.PointerDown = delegate {
            AudioManager.instance.ClickInfoBtn();
            ShowInfoPanel();
        };
        this.infoPanel = this.GetComponentInChildren<InfoPanel>();
        this.stepsAnimation = this.GetComponent<StepsAnimation>();
    }

    void Start() {
        AudioManager.instance.LevelStart();
        this.currentLevel.SetText(LevelManager.GetCurrentLevel().ToString());

        this.FromTopAnim(this.mainPanel.transform);
        this.IncreaseAnim(this.currentLevel.transform);
        this.IncreaseAnim(this.progressPanel.transform);

        this.infoPanel.Switch(false);
        this.progressAlertPanel.Switch(false, false);
        this.progressPanel.SetProgress();

        if (LevelManager.CurrentLevelIsFinished()) {
            this.finishedLevelIcon.enabled = true;
            this.IncreaseAnim(this.finishedLevelIcon.transform);
        } else {
            this.finishedLevelIcon.enabled = false;
        }
    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return)) {
            // Enter only acts once the next button has been enabled by LevelFinishedAnim1.
            if (this.nextBtn.IsEnabled()) {
                this.NextButtonAction();
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // One Escape press closes every open panel, and the menu only toggles when nothing was
            // open.
            bool escUsed = false;
            if (this.infoPanel.IsOpened()) {
                this.infoPanel.Switch(false);
                escUsed = true;
            }
            if (this.progressAlertPanel.IsOpened()) {
                this.progressAlertPanel.Switch(false, true);
                escUsed = true;
            }
            if (this.settingsModal.IsOpened()) {
                this.settingsModal.Switch(false);
                escUsed = true;
            }
            if (this.levelSelectModal.IsOpened()) {
                this.levelSelectModal.Switch(false);
                escUsed = true;
            }
            if (!escUsed) {
                this.menuPanel.Toggle();
            }
        }
    }

    public void NextButtonAction() {
        AudioManager.instance.ClickBtn();
        // When the rank blocks the next level, the player is sent to level select instead.
        if (LevelManager.GoToNextLevelIsAllowed()) {
            LevelManager.LoadLevel(LevelManager.GetCurrentLevel() + 1);
        } else {
            this.ShowLevelSelect();
        }
    }

    public void ShowInfoPanel() {
        this.infoPanel.Switch(true);
        this.IncreaseAnim(this.infoPanel.transform);
    }

    public void ShowProgressAlertPanel() {
        AudioManager.instance.LevelUp();
        this.progressAlertPanel.Switch(true, this.infoPanel.AutoOpenIsChecked());
        this.IncreaseAnim(this.progressAlertPanel.transform);
    }

    public void ShowSettings() {
        this.settingsModal.Switch(true);
        this.IncreaseAnim(this.settingsModal.transform);
    }

    public void ShowLevelSelect() {
        this.levelSelectModal.Switch(true);
        this.IncreaseAnim(this.levelSelectModal.transform);
    }

    public void LevelFinished() {
        this.correctedIcon.enabled = true;
        // Saving comes before UpdateStats and SetProgress so both read the new finish.
        LevelManager.SetNewFinishedLevel(LevelManager.GetCurrentLevel());
        this.IncreaseAnim(this.correctedIcon.transform, delegate () {
            AudioManager.instance.LevelFinish();
            // Invoke finds the method by its name string, so renaming LevelFinishedAnim1 breaks
            // this call without a compile error.
            this.Invoke("LevelFinishedAnim1", 1f);
            });
        this.levelSelectModal.UpdateStats();
        this.progressPanel.SetProgress();
    }

    public void LevelFinishedAnim1() {
        string newGeneralLevel = LevelManager.GetGeneralLevel();
        // For example, finishing the 14th level changes Beginner to Intermediate and shows the
        // alert. Replaying an already-finished level changes nothing.
        if (!newGeneralLevel.Equals(this.generalLevelBeforeFinish)) {
            this.progressAlertPanel.SetInfo(newGeneralLevel);
            this.ShowProgressAlertPanel();
        }
        else if (this.infoPanel.AutoOpenIsChecked()) {
            this.ShowInfoPanel();
        }
        this.infoBtn.SetEnabled(true);
        this.nextBtn.SetEnabled(true);
        this.IncreaseAnim(this.nextBtn.transform);
        this.IncreaseAnim(this.infoBtn.transform);
    }

    /// <summary>
    /// Grows the target from zero back to its scale. For example, with a scale of 1, each of the 10
    /// steps adds 0.1. The finish step restores the exact original scale, so float drift is
    /// removed, and it then runs onEnd. The z scale is held at 1 while the animation runs.
    /// </summary>
    private void IncreaseAnim(Transform target, Action onEnd = null) {
        Vector3 originalScale = target.localScale;
        target.localScale = Vector2.zero;

        int steps = 10;
        float factorX = originalScale.x / steps;
        float factorY = originalScale.y / steps;

        Action update = delegate () {
            target.localScale = new Vector3(
                target.localScale.x + factorX,
                target.localScale.y + factorY,
                1
            );
        };

        Action finish = delegate () {
            target.localScale = originalScale;
            if (onEnd != null) {
                onEnd();
            }
        };

        this.stepsAnimation.animate(update, finish, steps, 0.01f);
    }



    /// <summary>
    /// Places the target at local y 400 and moves it back to its original y in 10 equal steps. For
    /// example, an original y of 0 gives 40 per step. The finish step snaps the target to its exact
    /// original position.
    /// </summary>
    private void FromTopAnim(Transform target, Action onEnd = null) {
        Vector3 originalPosition = target.localPosition;
        target.localPosition = new Vector3(
            target.localPosition.x,
            400,
            target.localPosition.z
        );

        int steps = 10;
        float factorY = (target.localPosition.y - originalPosition.y) / steps;

        Action update = delegate () {
            target.localPosition = new Vector3(target.localPosition.x, target.localPosition.y - factorY, target.localPosition.z);
        };

        Action finish = delegate () {
            target.localPosition = originalPosition;
            if (onEnd != null) {
                onEnd();
            }
        };

        this.stepsAnimation.animate(update, finish, steps, 0.01f);
    }
}

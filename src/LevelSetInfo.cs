/*
 * Info card beside one level set, showing its icon, its name, a finished mark and, while the set
 * is locked, a "required" percentage label whose text LevelSelectModal fills in. SetEnable picks
 * the unlocked or locked colours and records the state. Switch and RefreshTheme later read that
 * state, so opening the modal shows only the pieces that fit it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSetInfo : MonoBehaviour, Themed  {

    private Image levelIcon;
    private Image finishedIcon;
    private Image requiredPercentBackground;

    private Text levelName;

    public Text RequiredPercentText { get; set; }

    private Color32 levelIconColor;


    private bool isFinished;
    private bool isEnable;

    // Use this for initialization
    private void Awake () {
        Image[] images = this.GetComponentsInChildren<Image>();
        foreach (Image img in images) {
            if (img.name.Equals("FinishedIcon")) {
                this.finishedIcon = img;
            }
            else if (img.name.Equals("PercentRequiredLabel")) {
                this.requiredPercentBackground = img;
                // The percentage text is the Text under the PercentRequiredLabel image, and it is
                // exposed so LevelSelectModal can write to it.
                this.RequiredPercentText = img.transform.GetComponentInChildren<Text>();
            }
            else if (img.name.Equals("LevelIcon")) {
                this.levelIcon = img;
            }

        }

        Text[] texts = this.GetComponentsInChildren<Text>();
        foreach (Text text in texts) {
            if (text.name.Equals("LevelName")) {
                this.levelName = text;
            }
        }


        this.finishedIcon.enabled = false;
        this.levelName.color = ThemeManager.GetCurrentTheme().LevelSetPanel;

        // Keeps the icon's scene colour so that SetEnable(true) can restore it after it was drawn
        // in the locked colour.
        this.levelIconColor = this.levelIcon.color;

        this.RefreshTheme();
    }

    public void RefreshTheme() {
        this.RequiredPercentText.color = ThemeManager.GetCurrentTheme().Primary;
        this.requiredPercentBackground.color = ThemeManager.GetCurrentTheme().LabelBackground;
        // Locked cards draw the icon and name in the panel colour, so they blend into the
        // background.
        if (!this.isEnable) {
            this.levelIcon.color = ThemeManager.GetCurrentTheme().LevelSetPanel;
            this.levelName.color = ThemeManager.GetCurrentTheme().LevelSetPanel;
        } else {
            this.levelName.color = ThemeManager.GetCurrentTheme().Reverse;
        }
    }

    public void Switch(bool value) {
        this.levelIcon.enabled = value;
        this.levelName.enabled = value;
        this.finishedIcon.enabled = (value && this.isFinished);
        // The percentage label only shows while the set is locked.
        this.requiredPercentBackground.enabled = (value && !this.isEnable);
        this.RequiredPercentText.enabled = (value && !this.isEnable);
    }

    public void SetEnable(bool value) {
        this.levelIcon.color = value ? this.levelIconColor : ThemeManager.GetCurrentTheme().LevelSetPanel;
        this.levelName.color = value ? ThemeManager.GetCurrentTheme().Reverse : ThemeManager.GetCurrentTheme().LevelSetPanel;
        this.requiredPercentBackground.enabled = !value;
        this.RequiredPercentText.enabled = !value;

        this.isEnable = value;
    }

    public void SetFinished(bool value) {
        this.isFinished = value;
        this.finishedIcon.enabled = value;
    }
}

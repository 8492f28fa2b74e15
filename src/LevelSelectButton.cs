/*
 * One numbered button in the level-select grid. Its level number is parsed from its child Text
 * named "Level", and pressing it calls LevelManager.LoadLevel with that number. Colours show the
 * state: unvisited levels use unknownColor on the border and text, visited ones get knownColor
 * text, and finished ones get a translucent background and the finished icon. The current level is
 * drawn inverted and ignores hover and presses. LevelSetPanel drives the button through
 * SetEnabled, SetFinished and SetKnown.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;

public class LevelSelectButton : UIButton {

    public int Level { get; private set; }

    private Text levelText;
    private Image finishedIcon;
    private Image border;
    private bool isFinished = false;
    private bool isKnown = false;

    private Color32 knownColor = new Color32(64, 64, 64, 255);
    private Color32 unknownColor = new Color32(46, 117, 182, 255);
    private Color32 bgColor = new Color32(255, 255, 255, 255);
    private Color32 hoverColor;

    private bool isCurrent = false;



    protected override void Awake() {
        Text[] components = this.GetComponentsInChildren<Text>();
        foreach (Text element in components) {
            if (element.name.Equals("Level")) {
                this.levelText = element;
                // int.Parse throws if the label is not a number, so the visible label doubles as
                // the level id.
                this.Level = int.Parse(element.text);
                this.PointerDown = delegate {
                    // isCurrent is set before the load, so a second press during the scene change
                    // does not load again.
                    if (!this.isCurrent) {
                        this.isCurrent = true;
                        AudioManager.instance.ClickBtn();
                        LevelManager.LoadLevel(this.Level);
                    }
                };
            }
        }

        Image[] images = this.GetComponentsInChildren<Image>();
        foreach (Image img in images) {
            if (img.name.Equals("FinishedIcon")) {
                this.finishedIcon = img;
            }
            else if (img.name.Equals("Border")) {
                this.border = img;
            }
        }

        // The hover colour is the white background shaded by 0.1.
        this.hoverColor = ThemeColors.Shade(this.bgColor, 0.1f);

        // Every button starts in the unvisited look until SetKnown(true) changes it.
        this.border.color = this.unknownColor;
        this.levelText.color = this.unknownColor;
        this.image.color = this.bgColor;
    }

    //Execute when mouse click this button
    public override void OnPointerDown(PointerEventData eventData) {
        base.OnPointerDown(eventData);
        Cursors.SetDefault();
    }

    public override void OnPointerEnter(PointerEventData eventData) {
        if (!this.isCurrent) {
            Cursors.SetPointer();
            this.image.color = this.hoverColor;
        }
    }

    public override void OnPointerExit(PointerEventData eventData) {
        if (!this.isCurrent) {
            Cursors.SetDefault();
            this.image.color = this.bgColor;
        }
    }

    /// <summary>
    /// The current level's button swaps text and background colours. Because isCurrent is then
    /// true, hover, presses and the border are all suppressed.
    /// </summary>
    protected override void Start() {
        //if this button is the current level
        if (LevelManager.GetCurrentLevel() == this.Level) {
            this.isCurrent = true;
            this.levelText.color = this.bgColor;
            this.image.color = this.knownColor;
        }
    }

    /// <summary>
    /// The border only shows for visible buttons whose level is neither visited nor current.
    /// </summary>
    public void SetEnabled(bool value) {
        base.SetEnabled(value);
        this.levelText.enabled = value;
        this.finishedIcon.enabled = (value && this.isFinished);
        this.border.enabled = (value && !this.isKnown && !this.isCurrent);
    }

    /// <summary>
    /// Non-current buttons have their background alpha set to 150 of 255 and applied at once. The
    /// current button keeps its inverted colours.
    /// </summary>
    public void SetFinished(bool value) {
        this.isFinished = value;
        this.finishedIcon.enabled = value;
        if (!this.isCurrent) {
            this.bgColor = new Color32(
                this.bgColor.r,
                this.bgColor.g,
                this.bgColor.b,
                150
            );
            this.image.color = this.bgColor;
        }
    }

    public void SetKnown(bool value) {
        this.isKnown = value;
        // The border tracks whether the text is visible, so calling SetKnown on a hidden button
        // keeps its border hidden.
        this.border.enabled = (this.levelText.enabled && !value && !this.isCurrent);
        if (value && !this.isCurrent) {
            this.levelText.color = this.knownColor;
        }
    }


}

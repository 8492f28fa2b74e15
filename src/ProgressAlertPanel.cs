/*
 * Level-up alert that shows the new general level with its icon, colour and message above an
 * overlay. SetInfo fills in the content, and Switch shows or hides the panel, its overlay and
 * every child image and text together. Closing from the overlay or the close button can then hand
 * control to the canvas info panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ProgressAlertPanel : Panel
{
    private UIButton closeBtn;
    public Overlay overlay;
    public Text title;
    public Image levelIcon;
    public TextPattern level;
    public TextPattern message;
    private Image[] images;
    private Text[] texts;

    public MainCanvas canvas;
   
    public SpriteRenderer intermediate;
    public SpriteRenderer advanced;
    public SpriteRenderer genius;

    protected new void Awake()
    {
        base.Awake();
        closeBtn = GetComponentInChildren<UIButton>();
        // This uses the default showInfoPanelAfter of true, so closing here also opens the info
        // panel.
        closeBtn.PointerDown = () => {Switch(false);};
        images = GetComponentsInChildren<Image>();
        texts = GetComponentsInChildren<Text>();
      
    }

    public override void RefreshTheme(){
        base.RefreshTheme();
        title.color = ThemeManager.GetCurrentTheme().Primary;
    }

    public void SetInfo(String generalLevel){
        // These defaults apply to any level name not matched below, giving no icon, an empty
        // message and the UNSET colour.
        String levelTitle = "Level up";
        Sprite nextIcon = null;
        String levelLabel = generalLevel+" level";
        String description = "";
        Color32 color =  ThemeColors.GetColor(ColorsEnum.UNSET);
        if (generalLevel.Equals(LevelManager.IntermediateName)){
            nextIcon = intermediate.sprite;
            color = new Color32(190,178,20,255);
        }
        else if (generalLevel.Equals(LevelManager.AdvancedName)){
            color = new Color32(68,114,196,255);
            nextIcon = advanced.sprite;
        }
        else if (generalLevel.Equals(LevelManager.GeniusName)){
            color = new Color32(144,88,185,255);
            nextIcon = genius.sprite;
            // Only the genius level replaces the title and adds a closing message.
            levelTitle = "Game finished";
            description = "Thanks for playing!";
        }
        title.text = levelTitle;
        levelIcon.sprite = nextIcon;
        level.SetText(levelLabel);
        message.SetText(description);
        levelIcon.color = color;
    }

    public void Switch(bool value, bool showInfoPanelAfter = true){
        base.Switch(value);
        closeBtn.SetEnabled(value);
        overlay.Switch(value);

        foreach (Image image in images){
            image.enabled = value;
        }
        foreach (Text text in texts){
            text.enabled = value;
        }

        if (value){
            // The overlay's action is replaced each time the panel opens, so it carries the
            // current showInfoPanelAfter value.
            overlay .PointerDown = () => {Switch(false, showInfoPanelAfter);};
        }
        if (!value & showInfoPanelAfter){
            canvas.ShowInfoPanel();
        }
    }
}

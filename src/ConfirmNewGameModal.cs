/*
 * Asks for confirmation before a new game starts. Awake wires the child named CloseBtn to close
 * the modal. Start wires the confirm item to clear level data and load the current level, then
 * hides everything, so the modal starts closed. Switch shows or hides all parts together and turns
 * global input off while the modal is open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ConfirmNewGameModal : MonoBehaviour, Themed
{
    Image image;

    UIButton closeBtn;
    public HomeMenuItem yes;
    Text[] texts;
    public Overlay overlay;

    void Awake() 
    {
        this.image = this.GetComponent<Image>();
        UIButton[] btns = this.GetComponentsInChildren<UIButton>();
        foreach(UIButton btn in btns)
        {
            if (btn.name.Equals("CloseBtn")) 
            {
                this.closeBtn = btn;
                btn.PointerDown = delegate
                {
                    this.Switch(false);
                };
            }
        }

        this.texts = this.GetComponentsInChildren<Text>();
        this.RefreshTheme();
    }

    void Start()
    {
        this.yes.PointerDown = delegate 
        {
            LevelManager.CleanData();
            LevelManager.LoadCurrentLevel();
        };

        // Start runs after every Awake has collected the parts, so this hides the close button,
        // texts, confirm item and overlay together.
        this.Switch(false);
    }

    public void RefreshTheme() 
    {
        this.image.color = ThemeManager.GetCurrentTheme().Modal;
    }

    public void Switch(bool value) 
    {
        this.closeBtn.SetEnabled(value);
        this.image.enabled = value;

        foreach (Text text in this.texts) 
        {
            text.enabled = value;
        }

        this.yes.SetEnable(value);
        this.overlay.Switch(value);

        if (value)
        {
            // The overlay's click handler is replaced on each opening, so a click outside the
            // modal closes this modal.
            this.overlay.PointerDown = delegate
            {
                this.Switch(false);
            };
        }

        // While the modal is open, input is off so figures, which check InputManager, ignore
        // clicks; closing through Switch(false) turns it back on.
        InputManager.SetEnabled(!value);
    }

    public bool IsOpened()
    {
        return this.image.enabled;
    }
}

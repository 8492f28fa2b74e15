/*
 * In-level dropdown menu. The menu button toggles a panel holding level-select, settings and exit
 * buttons: the first two forward to the parent MainCanvas, and exit loads the Home scene. The
 * background image's enabled flag serves as the open state. Disable turns off the menu button's
 * interactivity, which also makes Toggle do nothing when MainCanvas calls it on Escape.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuPanel : MonoBehaviour, Themed {

    private Image background;
    private UIButton menuBtn;
    private UIButton levelSelectBtn;
    private UIButton settingsBtn;
    private UIButton exitBtn;

    void Awake () {
        this.background = GetComponent<Image>();
        UIButton[] uibtns = this.GetComponentsInChildren<UIButton>();

        foreach(UIButton btn in uibtns) {
            if (btn.name.Equals("MenuBtn")) {
                this.menuBtn = btn;
            }
            else if (btn.name.Equals("LevelSelectBtn")) {
                this.levelSelectBtn = btn;
            }
            else if (btn.name.Equals("SettingsBtn")) {
                this.settingsBtn = btn;
            }
            else if (btn.name.Equals("ExitBtn")) {
                this.exitBtn = btn;
            }
        }
        // GetComponentInParent also checks this object itself. The result is captured by the two
        // forwarding delegates.
        MainCanvas canvas = this.transform.GetComponentInParent<MainCanvas>();
        this.menuBtn.PointerDown = delegate {
            AudioManager.instance.ClickBtn();
            this.Switch(!this.background.enabled);
        };
        this.levelSelectBtn.PointerDown = delegate {
            AudioManager.instance.ClickBtn();
            canvas.ShowLevelSelect();
        };
        this.settingsBtn.PointerDown = delegate {
            AudioManager.instance.ClickBtn();
            canvas.ShowSettings();
        };
        this.exitBtn.PointerDown = delegate {
            AudioManager.instance.ClickBtn();
            SceneManager.LoadScene("Home");
        };

        // The menu starts closed, with its child buttons disabled.
        this.Switch(false);

        this.RefreshTheme();
    }

    public void RefreshTheme() {
        this.background.color = ThemeManager.GetCurrentTheme().Modal;
    }

    public void Switch(bool value) {
        this.background.enabled = value;
        this.levelSelectBtn.SetEnabled(value);
        this.settingsBtn.SetEnabled(value);
        this.exitBtn.SetEnabled(value);
    }

    public void Disable() {
        this.menuBtn.interactable = false;
        this.levelSelectBtn.interactable = false;
        this.settingsBtn.interactable = false;
    }

    public void Toggle() {
        // Escape only opens or closes the menu while the menu button is interactable.
        if (this.menuBtn.IsInteractable()) {
            AudioManager.instance.ClickBtn();
            this.Switch(!this.background.enabled);
        }
    }
}

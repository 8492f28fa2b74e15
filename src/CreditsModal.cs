/*
 * Shows the credits: a logo, text and two menu items that open external web pages. Awake wires the
 * child named CloseBtn to close the modal, and Start wires the two items and then hides the modal.
 * Switch shows or hides every part together with the overlay and turns global input off for as
 * long as the modal is open. IsOpened reads the background image's enabled state, which Switch
 * keeps in step with the other parts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CreditsModal : MonoBehaviour, Themed
{
    Image image;
    UIButton closeBtn;
    public Overlay overlay;
    public Image logo;
    public HomeMenuItem site;
    public HomeMenuItem steamPage;
    public TextPattern access;
    
    void Awake() 
    {
        this.image = this.GetComponent<Image>();
        UIButton[] btns = this.GetComponentsInChildren<UIButton>();
        foreach(UIButton btn in btns)
        {
            if(btn.name.Equals("CloseBtn")) 
            {
                this.closeBtn = btn;
                btn.PointerDown = delegate
                {
                    this.Switch(false);
                };
            }
        }

        this.RefreshTheme();
    }

    void Start()
    {
        this.site.PointerDown = delegate {
            // Application.OpenURL passes the address to the operating system, and the game keeps
            // running.
            Application.OpenURL("https://studio.example");
        };

        this.steamPage.PointerDown = delegate {
            Application.OpenURL("https://store.steampowered.com/developer/examplestudio");
        };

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
        this.site.SetEnable(value);
        this.steamPage.SetEnable(value);
        this.logo.enabled = value;
        this.access.SetEnable(value);
        this.overlay.Switch(value);

        if (value)
        {
            this.overlay.PointerDown = delegate
            {
                this.Switch(false);
            };
        }

        // InputManager is static, so input comes back only when the modal is closed through
        // Switch(false).
        InputManager.SetEnabled(!value);
    }

    public bool IsOpened()
    {
        return this.image.enabled;
    }
}

/*
 * An information panel built on Panel, with a close button, an overlay and an auto-open checkbox.
 * Switch shows or hides every child image and text together with the overlay. The checkbox's
 * choice is stored in PlayerPrefs through SetAutoOpen.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoPanel : Panel
{
    private UIButton closeBtn;
    public Overlay overlay;
    Image[] images;
    Text[] texts;
    private Checkbox autoOpenCheck;

    /// <summary>
    /// This hides Panel.Awake, so base.Awake is called first to keep the base setup.
    /// </summary>
    new protected void Awake()
    {
        base.Awake();

        this.closeBtn = GetComponentInChildren<UIButton>();
        this.closeBtn.PointerDown = delegate
        {
            this.Switch(false);
        };

        this.images = this.GetComponentsInChildren<Image>();
        this.texts = this.GetComponentsInChildren<Text>();

        this.autoOpenCheck = this.GetComponentInChildren<Checkbox>();
    }

    void Start() 
    {
        // The box is checked when the preference was never saved or was saved as 1, so auto-open
        // defaults to on.
        this.autoOpenCheck.SetChecked(!PlayerPrefs.HasKey("Auto Open Info Panel") || PlayerPrefs.GetInt("Auto Open Info Panel") == 1);
    }

    public void Switch(bool value)
    {
        base.Switch(value);
        this.closeBtn.SetEnabled(value);
        this.overlay.Switch(value);
        this.autoOpenCheck.SetEnable(value);

        foreach (Image img in this.images)
        {
            img.enabled = value;
        }

        foreach (Text text in this.texts)
        {
            text.enabled = value;
        }

        if (value)
        {
            // Set on each opening, so a click on the overlay closes this panel.
            this.overlay.PointerDown = delegate
            {
                this.Switch(false);
            };
        }
    }

    public void SetAutoOpen(bool value)
    {
        PlayerPrefs.SetInt("Auto Open Info Panel", value ? 1 : 0);
    }

    public bool AutoOpenIsChecked()
    {
        return this.autoOpenCheck.IsChecked();
    }
}

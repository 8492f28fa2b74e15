/*
 * Drives the home screen. Awake wires each HomeMenuItem child to an action chosen by its
 * GameObject name. Start plays grow-in animations for the progress and menu panels and fills in
 * the progress. Update closes the open modals when Escape is pressed. Each Show method opens a
 * modal through its Switch and then grows it from zero to its normal size.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HomeCanvas : MonoBehaviour
{
    public ProgressPanel progressPanel;
    public HomeMenuPanel homeMenuPanel;
    public SettingsModal settingsModal;
    public CreditsModal creditsModal;
    public ConfirmNewGameModal confirmNewGameModal;
    public LevelSelectModal levelSelectModal;
    private StepsAnimation stepsAnimation;

    void Awake()
    {
        // The cursor is global, so this clears any pointer set before this screen loaded.
        Cursors.SetDefault();

        this.stepsAnimation = this.GetComponent<StepsAnimation>();

        HomeMenuItem[] menuItems = GetComponentsInChildren<HomeMenuItem>();
        // Items are matched by exact GameObject name; any other item keeps whatever PointerDown it
        // gets elsewhere.
        foreach(HomeMenuItem item in menuItems)
        {
            if (item.name.Equals("Play")) 
            {
                item.PointerDown = delegate {
                    LevelManager.LoadCurrentLevel();
                };
            }
            else if (item.name.Equals("LevelSelect")) 
            {
                item.PointerDown = delegate {
                    this.ShowLevelSelect();
                };
            }
            else if (item.name.Equals("Settings")) 
            {
                item.PointerDown = delegate {
                    this.ShowSettings();
                };
            }
            else if (item.name.Equals("Credits")) 
            {
                item.PointerDown = delegate {
                    this.ShowCredits();
                };
            }
            else if (item.name.Equals("Exit")) 
            {
                item.PointerDown = delegate {
                    Application.Quit();
                };
            }
            else if (item.name.Equals("NewGame")) 
            {
                item.PointerDown = delegate {
                    // If a game is already under way, the player must confirm first, since
                    // confirming clears level data; otherwise the current level loads at once.
                    if (LevelManager.GameStarted()) 
                    {
                        this.ShowConfirmNewGameModal();
                    }
                    else 
                    {
                        LevelManager.LoadCurrentLevel();
                    }
                };
            }
        }
    }

    void Start()
    {
        this.IncreaseAnim(progressPanel.transform);
        this.IncreaseAnim(homeMenuPanel.transform);
        this.progressPanel.SetProgress();
    }

    void Update()
    {
        // Each modal is checked on its own, so one press of Escape closes every one that is open.
        if (Input.GetKeyDown(KeyCode.Escape)) 
        {
            if (settingsModal.IsOpened())
            {
                settingsModal.Switch(false);
            }
            if (levelSelectModal.IsOpened())
            {
                levelSelectModal.Switch(false);
            }
            if (creditsModal.IsOpened())
            {
                creditsModal.Switch(false);
            }
            if (confirmNewGameModal.IsOpened())
            {
                confirmNewGameModal.Switch(false);
            }
        }
    }

    /// <summary>
    /// Plays the click, then loads the next level when LevelManager allows it and otherwise opens
    /// level selection.
    /// </summary>
    public void NextButtonAction()
    {
        AudioManager.instance.ClickBtn();
        if (LevelManager.GoToNextLevelIsAllowed())
        {
            LevelManager.LoadLevel(LevelManager.GetCurrentLevel() + 1);
        }
        else
        {
            this.ShowLevelSelect();
        }
    }

    public void ShowSettings()
    {
        settingsModal.Switch(true);
        this.IncreaseAnim(this.settingsModal.transform);
    }

    public void ShowLevelSelect()
    {
        levelSelectModal.Switch(true);
        this.IncreaseAnim(this.levelSelectModal.transform);
    }

    public void ShowCredits()
    {
        creditsModal.Switch(true);
        this.IncreaseAnim(this.creditsModal.transform);
    }

    public void ShowConfirmNewGameModal()
    {
        confirmNewGameModal.Switch(true);
        this.IncreaseAnim(this.confirmNewGameModal.transform);
    }

    /// <summary>
    /// Scales target from zero up to its current scale in 10 steps that StepsAnimation runs at 0.01
    /// intervals; a scale of 1 grows by 0.1 per step. The end callback sets the exact original
    /// scale, removing float drift, and then runs onEnd.
    /// </summary>
    private void IncreaseAnim(Transform target, System.Action onEnd = null)
    {
        Vector3 originalScale = target.localScale;
        target.localScale = Vector2.zero;

        int steps = 10;
        float factorX = originalScale.x / steps;
        float factorY = originalScale.y / steps;
        this.stepsAnimation.animate(delegate
        {
            // Z is kept at 1 because setting the scale to Vector2.zero above also set it to zero.
            target.localScale = new Vector3(target.localScale.x + factorX, target.localScale.y + factorY, 1);
        }, delegate
        {
            target.localScale = originalScale;
            if (onEnd != null)
            {
                onEnd.Invoke();
            }
        }, steps, 0.01f);
    }
}

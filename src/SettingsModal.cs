/*
 * Settings window for sound, music, fullscreen, resolution and theme, shown above an overlay.
 * Awake finds its child controls by object name and wires the mute buttons. Start fills the
 * resolution list, restores saved values and then hides the window. While the window is open,
 * InputManager is disabled so the puzzles ignore input, and SetTheme re-themes every Themed
 * component in the scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SettingsModal : MonoBehaviour, Themed
{
    private UIButton closeBtn;
    private Image image;
    public Overlay overlay;

    private UIButton soundBtn;
    private UISlider soundSlider;
    private UIButton musicBtn;
    private UISlider musicSlider;
    private Checkbox fullScreenCheck;
    private UIDropdown resolutionDropdown;
    private UIDropdown themeDropdown;

    private List<Themed> themedComponents;

    private ResolutionInfo resolutionInfo;

    private bool isFullScreenMode;

    void Awake()
    {
        image = GetComponent<Image>();

        foreach (UIButton button in GetComponentsInChildren<UIButton>())
        {
            if (button.name.Equals("CloseBtn"))
            {
                closeBtn = button;
                button.PointerDown = () => {Switch(false);};
            }
            else if (button.name.Equals("SoundBtn"))
            {
                soundBtn = button;
                button.PointerDown = () => {
                    // The mute buttons toggle between 0 and a fixed 0.5 rather than the earlier
                    // level, and the slider is then moved to match.
                    if (AudioManager.instance.GetSoundVolume() == 0){
                        AudioManager.instance.SetSoundVolume(0.5f);
                    }
                    else{
                        AudioManager.instance.SetSoundVolume(0f);
                    }
                    soundSlider.SetValue(AudioManager.instance.GetSoundVolume());
                };
            }
            else if (button.name.Equals("MusicBtn"))
            {
                musicBtn = button;
                button.PointerDown = () => {
                   if (AudioManager.instance.GetMusicVolume() == 0){
                       AudioManager.instance.SetMusicVolume(0.5f);
                   }
                    else{
                        AudioManager.instance.SetMusicVolume(0f);
                    }
                    musicSlider.SetValue(AudioManager.instance.GetMusicVolume());
                };
            }
        }

        // Any slider not named MusicSlider is taken as the sound slider.
        foreach (UISlider slider in GetComponentsInChildren<UISlider>())
        {
            if (slider.name.Equals("MusicSlider")){
                musicSlider = slider;
            }
            else{
                soundSlider = slider;
            }
            
        }

        foreach (UIDropdown dropdown in GetComponentsInChildren<UIDropdown>())
        {
            if (dropdown.name.Equals("ResolutionDropdown")){
                resolutionDropdown = dropdown;
            }
            else if (dropdown.name.Equals("ThemeDropdown")){
                themeDropdown = dropdown;
            }
        }

        fullScreenCheck = GetComponentInChildren<Checkbox>();
        // Only a saved value of 1 counts as fullscreen; a missing key reads as 0.
        isFullScreenMode = PlayerPrefs.GetInt("Screenmanager Fullscreen mode") == 1;
            
        RefreshTheme();
    }

    void Start()
    {
        resolutionInfo = GetResolutionInfo();
        resolutionDropdown.AddOptions(resolutionInfo.ResolutionOptions);
        resolutionDropdown.SetValue(resolutionInfo.InitialResolutionIndex);
        // Resolution choice is locked in fullscreen, where SetFullScreenMode uses the screen's
        // current resolution instead.
        resolutionDropdown.SetInteractable(!isFullScreenMode);
        // With no resolution 600 pixels or taller, fullscreen cannot be toggled either.
        if (resolutionInfo.ResolutionOptions.Count == 0){
            fullScreenCheck.SetInteractable(false);
        }

        fullScreenCheck.SetChecked(isFullScreenMode);
        
        // A volume that has not been saved shows as full, 1.
        musicSlider.SetValue(PlayerPrefs.HasKey("Music Volume")? PlayerPrefs.GetFloat("Music Volume"):1);
        soundSlider.SetValue(PlayerPrefs.HasKey("Sound Volume")? PlayerPrefs.GetFloat("Sound Volume"):1);
        themeDropdown.SetValue(ThemeManager.GetCurrentTheme().Idx);
        // Hiding the window here also re-enables InputManager through Switch.
        Switch(false);
    }

    /// <summary>
    /// Parallel lists: Resolutions[i] is the mode shown as ResolutionOptions[i], and
    /// InitialResolutionIndex points into both.
    /// </summary>
    private class ResolutionInfo
    {
        public List<Resolution> Resolutions { get; set; }
        public List<string> ResolutionOptions {get; set;}
        public int InitialResolutionIndex { get; set; }

        public ResolutionInfo(List<Resolution> resolutions, List<string> options, int  index){
            Resolutions = resolutions;
            ResolutionOptions = options;
            InitialResolutionIndex = index;
        }

    }

    public void RefreshTheme()
    {
        image.color = ThemeManager.GetCurrentTheme().Modal;
    }

    public void Switch(bool value){
        image.enabled = value;
        closeBtn.SetEnabled(value);
        soundBtn.SetEnabled(value);
        soundSlider.SetEnable(value);
        musicBtn.SetEnabled(value);
        musicSlider.SetEnable(value);
        fullScreenCheck.SetEnable(value);
        resolutionDropdown.SetEnable(value);
        themeDropdown.SetEnable(value);
        overlay.Switch(value);

        if (value){
            overlay.PointerDown = () =>{ Switch(false);};
        }
        // Opening the modal blocks game input, and closing it restores input.
        InputManager.SetEnabled(!value);
    }

    /// <summary>
    /// Builds one option for each distinct width x height at least 600 high, so refresh-rate
    /// variants collapse into the first one seen. The initial index is the option matching the
    /// current window size, or the last option if none matches. For example, options 800x600,
    /// 1280x720 and 1920x1080 with a 1280x720 window give 1. With no options, the index stays at
    /// -1.
    /// </summary>
    private ResolutionInfo GetResolutionInfo(){
        List<String> options = new List<String>();
        List<Resolution> resolutions = new List<Resolution>();
        int index = -1;
        int ind = 0;
        foreach (Resolution resolution in Screen.resolutions){
            if (resolution.height >= 600){
            String option = resolution.width+" x "+resolution.height;
            if (!options.Contains(option)){
                if (resolution.width == Screen.width && resolution.height == Screen.height){
                    index = ind;
                }
                options.Add(option);
                resolutions.Add(resolution);
                ind++;
            }
            }
        }
        if (index == -1){
            index = options.Count-1;
        }
        return new ResolutionInfo(resolutions, options, index);
    }

    public void SetSoundVolume(float volume){
        // The button shows its alternate image only at zero volume.
        if (volume > 0){
            soundBtn.DisplayDefaultImage();
        }
        else{
            soundBtn.DisplayTogglebleImage();
        }
        AudioManager.instance.SetSoundVolume(volume);
    }

    public void SetMusicVolume(float volume){
        if (volume > 0){
            musicBtn.DisplayDefaultImage();
        }
        else{
            musicBtn.DisplayTogglebleImage();
        }
        AudioManager.instance.SetMusicVolume(volume);
    }

    public void SetFullScreenMode(bool fullScreen){
        isFullScreenMode = fullScreen;  
        // The flag is still stored, but the method returns early if the dropdown is missing.
        if (!resolutionDropdown){
            return;
        }  
        if (!fullScreen){
            // Leaving fullscreen applies the resolution chosen in the dropdown, in windowed mode.
            SetResolution(resolutionDropdown.GetCurrentValue());           
        }
        else{
            // Entering fullscreen resets the dropdown to the initial option and uses the monitor's
            // current resolution.
            resolutionDropdown.SetValue(resolutionInfo.InitialResolutionIndex);
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, fullScreen);
        }
        resolutionDropdown.SetInteractable(!fullScreen);
    }

    public void SetResolution(int index){
        Screen.SetResolution(resolutionInfo.Resolutions[index].width, resolutionInfo.Resolutions[index].height, isFullScreenMode);
    }

    public void SetTheme(int index){
        // Components are refreshed only if ThemeManager reports that the theme changed.
        if (ThemeManager.ChangeCurrentTheme(index)){
            RefreshAllComponents();
        }
    }

    public void RefreshAllComponents(){
        // The Themed components are gathered once, on the first refresh, and reused after that;
        // objects created later are not added.
        if (themedComponents == null){
            themedComponents = new List <Themed>();
             
            foreach (MonoBehaviour element in FindObjectsOfType<MonoBehaviour>())
            { 
                if (typeof(Themed).IsInstanceOfType(element)){
                    themedComponents.Add((Themed)element);
                }
            }
        }
        foreach (Themed themed in themedComponents){
            themed.RefreshTheme();
        }
    }

    public bool IsOpened(){
        return image.enabled;
    }
}

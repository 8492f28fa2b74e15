/*
 * Keeps one audio object alive across scene loads, with a music source on the same GameObject and
 * a separate effects source assigned in the inspector. The first instance restores both volumes
 * from PlayerPrefs, loads every effect clip from the Resources "Audio" folder, starts the music
 * and registers itself in the static instance field. Other code then plays sounds through
 * AudioManager.instance. The volume setters save to PlayerPrefs and apply the new value at once,
 * and each effect method plays its clip once on the effects source.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Set only by the first Awake; buttons, figures and screens reach the manager through this
    /// field, so it must exist before they make a sound.
    /// </summary>
    public static AudioManager instance;
    AudioSource audioSource;
    public AudioSource effectsAudioSource;

    AudioClip clickBtn;
    AudioClip clickInfoBtn;
    AudioClip switchItem;
    AudioClip valveRotation90;
    AudioClip valveRotation45;
    AudioClip figureRotation;
    AudioClip colorSwitch;
    AudioClip lineSwitch;
    AudioClip error;
    AudioClip levelStart;
    AudioClip levelFinish;
    AudioClip levelUp;

    void Awake()
    {
        // Only the first instance runs setup; a later copy leaves instance and its own fields
        // untouched.
        if(instance == null)
        {
            instance = this;
            this.audioSource = this.GetComponent<AudioSource>();
            // A missing key means nothing was saved yet, so full volume 1.0 is used; the effects
            // volume below follows the same rule.
            this.audioSource.volume = PlayerPrefs.HasKey("Music Volume") ? PlayerPrefs.GetFloat("Music Volume") : 1.0f;
            this.effectsAudioSource.volume = PlayerPrefs.HasKey("Sound Volume") ? PlayerPrefs.GetFloat("Sound Volume") : 1.0f;

            clickBtn = (AudioClip)Resources.Load("Audio/click");
            clickInfoBtn = (AudioClip)Resources.Load("Audio/info-button-click");
            switchItem = (AudioClip)Resources.Load("Audio/switch");
            valveRotation90 = (AudioClip)Resources.Load("Audio/valve-rotation-90");
            valveRotation45 = (AudioClip)Resources.Load("Audio/valve-rotation-45");
            figureRotation = (AudioClip)Resources.Load("Audio/figure-rotation-90");
            colorSwitch = (AudioClip)Resources.Load("Audio/color-switch");
            lineSwitch = (AudioClip)Resources.Load("Audio/line-switch");
            error = (AudioClip)Resources.Load("Audio/error");
            levelStart = (AudioClip)Resources.Load("Audio/level-start");
            levelFinish = (AudioClip)Resources.Load("Audio/level-finish");
            levelUp = (AudioClip)Resources.Load("Audio/level-up");

            this.audioSource.Play();

            // Keeps the GameObject through scene changes so the music keeps playing between menus
            // and levels.
            DontDestroyOnLoad(AudioManager.instance);
        }
    }

    /// <summary>
    /// Saves under the same key Awake reads, so the value is restored on the next run, then applies
    /// it to the music source.
    /// </summary>
    public void SetMusicVolume(float volume) 
    {
        PlayerPrefs.SetFloat("Music Volume", volume);
        this.audioSource.volume = volume;
    }

    public float GetMusicVolume()
    {
        return this.audioSource.volume;
    }

    public void SetSoundVolume(float volume) 
    {
        PlayerPrefs.SetFloat("Sound Volume", volume);
        this.effectsAudioSource.volume = volume;
    }

    public float GetSoundVolume()
    {
        return this.effectsAudioSource.volume;
    }

    /// <summary>
    /// PlayOneShot lets several effects overlap on one source without cutting each other off; every
    /// effect method below works this way.
    /// </summary>
    public void ClickBtn() 
    {
        this.effectsAudioSource.PlayOneShot(clickBtn);
    }

    public void ClickInfoBtn() 
    {
        this.effectsAudioSource.PlayOneShot(clickInfoBtn);
    }

    public void Switch() 
    {
        this.effectsAudioSource.PlayOneShot(switchItem);
    }

    public void ValveRotation90() 
    {
        this.effectsAudioSource.PlayOneShot(valveRotation90);
    }

    public void ValveRotation45() 
    {
        this.effectsAudioSource.PlayOneShot(valveRotation45);
    }

    public void FigureRotation() 
    {
        this.effectsAudioSource.PlayOneShot(figureRotation);
    }

    public void ColorSwitch() 
    {
        this.effectsAudioSource.PlayOneShot(colorSwitch);
    }

    public void LineSwitch() 
    {
        this.effectsAudioSource.PlayOneShot(lineSwitch);
    }

    public void Error() 
    {
        this.effectsAudioSource.PlayOneShot(error);
    }

    public void LevelStart() 
    {
        this.effectsAudioSource.PlayOneShot(levelStart);
    }

    public void LevelFinish() 
    {
        this.effectsAudioSource.PlayOneShot(levelFinish);
    }

    public void LevelUp() 
    {
        this.effectsAudioSource.PlayOneShot(levelUp);
    }
}

/*
 * Shows overall progress: a bar with finished levels over total levels, a percentage, and an icon
 * and colour for the current general level. SetProgress also unlocks the achievement for that
 * level each time it runs. The four sprite renderers serve only as sprite sources and are hidden
 * at Start.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ProgressPanel : MonoBehaviour,Themed
{
    public ProgressBar bar;
    public Image background;
    public Image icon;
    public Text title;
    public Text label;
    public Text percent;
    
    public SpriteRenderer begginer;
    public SpriteRenderer intermediate;
    public SpriteRenderer advanced;
    public SpriteRenderer genius;
    private AchievementsManager achievementsManager;

    void Awake()
    {
        achievementsManager = (AchievementsManager) FindObjectOfType(typeof(AchievementsManager));
        RefreshTheme();
    }

   void Start(){
       begginer.enabled = false;
       intermediate.enabled = false;
       advanced.enabled = false;
       genius.enabled = false;
   }

   public void RefreshTheme(){
        Color32 backgroundColor = ThemeManager.GetCurrentTheme().LevelSetPanel;
        // An alpha of 50 out of 255 makes the background a faint tint of the theme colour.
        backgroundColor.a = 50;
        background.color = backgroundColor;
        title.color = ThemeManager.GetCurrentTheme().Primary;
   }

   public void SetProgress(){
       // This is held as a float so the division below is not integer division.
       float levelsFinished = LevelManager.GetNumberOfLevelsFinished();
       float progress = levelsFinished / LevelManager.NumOfLevels;
       bar.SetValue(progress);
       String generalLevel = LevelManager.GetGeneralLevel(); 
       Color32 color;
       if (generalLevel.Equals(LevelManager.GeniusName)){
           color = new Color32(144,88,185,255);
           icon.sprite = genius.sprite;
           achievementsManager.UnlockGeniusAchievement();
       }
       else if (generalLevel.Equals(LevelManager.AdvancedName)){
           color = new Color32(68,114,196,255);
           icon.sprite = advanced.sprite;
           achievementsManager.UnlockAdvancedAchievement();
       }
       else if (generalLevel.Equals(LevelManager.IntermediateName)){
           color = new Color32(190,178,20,255);
           icon.sprite = intermediate.sprite;
           achievementsManager.UnlockIntermediateAchievement();
       }
       else{
           color = new Color32(217,63,111,255);
           icon.sprite = begginer.sprite;
           // A beginner with no finished levels gets no achievement.
           if (levelsFinished > 0){
               achievementsManager.UnlockBegginerAchievement();
           }

       }
       bar.SetColor(color);
       icon.color = color;
       // For example, 7 of 40 levels gives 17.5%; a comma decimal separator from the current
       // culture becomes a dot.
       percent.text = (progress * 100).ToString("0.0").Replace(",", ".")+"%";
       label.text = generalLevel;
   }
}

/*
 * Plays whole player tasks through the base class's Do, which feeds text actions to the host and
 * returns what it printed, then checks that output, saved PlayerPrefs and components found by
 * name. Each test starts from a cleared save at Home. Progress a test needs is built by playing
 * Solutions or by calling Finish, and Restart then reloads the run so cached level state is read
 * again from the save. All tests share static game state, which is why the assembly turns off
 * parallel test runs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each job a player does, from Home to the end of a tier.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void HomeShowsProgressAndPlayLoadsTheSavedLevel()
    {
        // "show" prints the current screen; a fresh save shows 0.0% progress and the first tier's
        // name.
        string screen = Do("show");
        Assert.Contains("Percent: \"0.0%\"", screen);
        Assert.Contains("Label: \"Beginner\"", screen);
        Assert.Contains("Label: \"Play\"", screen);
        // With nothing saved, Play opens level 1.
        Assert.Contains("scene: 1", Do("click Play"));

        // Opening level 3 from inside a level is enough to save it as the current level, so after
        // Restart, Play resumes there even though it is not finished.
        Do("click MenuBtn", "click LevelSelectBtn", "click Level3");
        Restart();
        Assert.Contains("scene: 3", Do("click Play"));
    }

    [Fact]
    public void NewGameAsksOnlyWhenThereIsProgressToLose()
    {
        // With no progress, New Game loads level 1 at once, without asking.
        Assert.Contains("scene: 1", Do("click NewGame"));
        Do(Solutions[0]);
        // Finishes level 1 and opens level 2, so both finished and started progress exist before
        // New Game is pressed again.
        Do("click MenuBtn", "click ExitBtn", "click LevelSelect", "click Level2", "click MenuBtn", "click ExitBtn");

        // Each dismissal must close the question without resetting anything, so the next pass can
        // ask it again.
        foreach (string dismiss in new[] { "click CloseBtn", "click Overlay", "key Escape" })
        {
            Assert.Contains("Start a new game?", Do("click NewGame", "show"));
            Assert.DoesNotContain("Start a new game?", Do(dismiss, "show"));
        }
        Assert.Contains("scene: 1", Do("click NewGame", "click Yes"));
        // Confirming wipes progress as well as loading level 1.
        Assert.Equal(0, LevelManager.GetNumberOfLevelsFinished());
    }

    [Fact]
    public void CreditsOpenTheirLinksAndClose()
    {
        Assert.Contains("Steam page", Do("click Credits", "show"));
        // A link click prints the url it opens.
        Assert.Contains("url: https://studio.example", Do("click Site"));
        Assert.Contains("url: https://store.steampowered.com/", Do("click SteamPage"));
        // Credits are reopened after each dismissal, so every way of closing is tried on an open
        // panel.
        foreach (string dismiss in new[] { "click CloseBtn", "click Overlay", "key Escape" })
        {
            Assert.DoesNotContain("Steam page", Do(dismiss, "show"));
            Do("click Credits");
        }
    }

    [Fact]
    public void ExitQuits()
    {
        Assert.Contains("quit", Do("click Exit"));
    }

    [Fact]
    public void LevelSelectOpensTiersByProgress()
    {
        // A fresh save shows the share of finished levels that each locked tier needs.
        string screen = Do("click LevelSelect", "show");
        Assert.Contains("\"23% required\"", screen);
        Assert.Contains("\"50% required\"", screen);
        // A locked level's button is not shown, so the host finds nothing to click.
        Assert.Contains("nothing shown is named Level21", Do("click Level21"));
        Assert.Contains("scene: 2", Do("click Level2"));

        Do(Solutions[1]);
        Do("click NextBtn", "click MenuBtn", "click LevelSelectBtn");
        Transform level2 = Find<LevelSelectButton>("Level2").transform;
        // On finished Level2 the first mark image is on and the second is off, and SetKnown(true)
        // does not turn the second back on; Level4, never opened, still has its second mark on.
        Assert.True(level2.GetChild(1).GetComponent<Image>().enabled);
        Assert.False(level2.GetChild(2).GetComponent<Image>().enabled);
        Find<LevelSelectButton>("Level2").SetKnown(true);
        Assert.False(level2.GetChild(2).GetComponent<Image>().enabled);
        Assert.Equal(new Color32(64, 64, 64, 255), level2.GetComponentInChildren<Text>().color);
        Assert.True(Find<LevelSelectButton>("Level4").transform.GetChild(2).GetComponent<Image>().enabled);

        // With level 2 already finished this makes 14 finished levels, 23.3% of the 60 levels,
        // which opens the 23% tier holding level 21.
        Finish(1, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14);
        Restart();
        Assert.Contains("scene: 21", Do("click LevelSelect", "click Level21"));
        // 30 finished levels is 50%, so every tier is open and no requirement label is left.
        Finish(15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30);
        Restart();
        Assert.DoesNotContain("required", Do("click LevelSelect", "show"));
        Assert.Contains("scene: 41", Do("click Level41"));
    }

    [Fact]
    public void SettingsChangeVolumesScreenAndTheme()
    {
        // The slider writes straight into the "Sound Volume" pref; the mute button then sets the
        // volume to 0 and swaps its icon.
        Do("click Settings", "set SoundSlider 0.3");
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("Sound Volume"));
        Assert.Contains("SoundBtn: image sound-off", Do("click SoundBtn", "show"));
        Assert.Equal(0f, AudioManager.instance.GetSoundVolume());
        // Dragging the music slider to 0 shows the muted icon as well.
        Assert.Contains("MusicBtn: image music-off", Do("set MusicSlider 0", "show"));

        Assert.Contains("screen: 1920 x 1080, full screen", Do("set FullScreen true"));
        // Dropdown index 0 is the 800 x 600 size.
        Assert.Contains("screen: 800 x 600, windowed", Do("set FullScreen false", "set ResolutionDropdown 0"));

        // Theme 1 recolours the open modal and the camera background at once.
        Do("set ThemeDropdown 1");
        Assert.Equal(new Color32(45, 45, 45, 255), Find<SettingsModal>("SettingsModal").GetComponent<Image>().color);
        Assert.Equal(new Color32(30, 30, 30, 255), Camera.main.backgroundColor);
        // Both the theme and the muted music survive Restart.
        Restart();
        Assert.Contains("Effect: image  RGBA(50, 50, 50, 255)", Do("show"));
        Assert.Equal(0f, AudioManager.instance.GetMusicVolume());
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    [InlineData(6)]
    public void EachKindOfPuzzleIsSolvedByItsSolutionAlone(int level)
    {
        // Levels 1 to 6 each map to a different row of Solutions, one per puzzle kind.
        Do("click LevelSelect", "click Level" + level);
        string[] solution = Solutions[level - 1];
        // Every step but the last must leave the level unfinished, so no shorter sequence solves
        // it.
        for (int i = 0; i < solution.Length - 1; i++)
        {
            Assert.DoesNotContain("level-finish", Do(solution[i]));
        }
        Assert.Contains("sound: level-finish", Do(solution[solution.Length - 1]));
        Assert.True(LevelManager.CurrentLevelIsFinished());
    }

    [Fact]
    public void AWrongTextAnswerPlaysTheErrorSound()
    {
        // The first answer differs from the solution's 7, so Return submits a wrong answer.
        Do("click LevelSelect", "click Level6", "type 8", "key Tab", "type blue");
        string output = Do("key Return");
        Assert.Contains("sound: error", output);
        Assert.DoesNotContain("level-finish", output);
    }

    [Fact]
    public void FinishingALevelSavesItAndLeadsOn()
    {
        Do("click Play");
        string screen = Do(Solutions[0]) + Do("show");
        Assert.Contains("CorrectedIcon: image", screen);
        // One finished level out of 60 shows as 1.7%.
        Assert.Contains("Percent: \"1.7%\"", screen);
        Assert.Contains("NextBtn: image", screen);
        Assert.Contains("InfoBtn: image", screen);
        Assert.Contains("Info: \"Level 1", screen);
        Assert.True(LevelManager.GetFinishedLevels()[0]);

        // Turns off opening the info panel by itself; Escape then closes level 1's info and Return
        // moves on.
        Do("click AutoOpen");
        Assert.Contains("scene: 2", Do("key Escape", "key Return"));
        // With AutoOpen off, finishing level 2 does not show its info until InfoBtn is pressed.
        Assert.DoesNotContain("Info: \"Level 2", Do(Solutions[1]) + Do("show"));
        Assert.Contains("Info: \"Level 2", Do("click InfoBtn", "show"));
        Assert.Contains("scene: 3", Do("click CloseBtn", "click NextBtn"));

        Do("click MenuBtn", "click LevelSelectBtn", "click Level20");
        // Level 20 ends the first tier with the next tier locked, so Return after solving it opens
        // level select instead of level 21; (20 - 1) % 6 picks Solutions[1].
        Assert.Contains("LevelSelectModal: image", Do(Solutions[1]) + Do("key Return", "show"));
    }

    [Fact]
    public void ANewTierShowsTheAlertAndUnlocksItsAchievement()
    {
        // 13 finished levels, so solving level 14 crosses into the second tier.
        Finish(1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13);
        Restart();
        string output = Solve(14) + Do("show");
        Assert.Contains("achievement: INTERMEDIATE_LEVEL", output);
        Assert.Contains("sound: level-up", output);
        Assert.Contains("Level: \"Intermediate level\"", output);
        // The tier alert is shown first, and the level's info waits until the alert is closed.
        Assert.DoesNotContain("Info: \"Level 14", output);
        Assert.Contains("Info: \"Level 14", Do("click ProgressAlertPanel/CloseBtn", "show"));
    }

    [Fact]
    public void TheLevelMenuAndEscapeOpenAndCloseOverlays()
    {
        Do("click Play", "click MenuBtn");
        Assert.Contains("ExitBtn: image", Do("show"));
        // Escape toggles the level menu: it closes it here and opens it again on the next press.
        Assert.DoesNotContain("ExitBtn: image", Do("key Escape", "show"));
        Assert.Contains("LevelSelectBtn: image", Do("key Escape", "show"));

        Do("click SettingsBtn");
        // While a modal is open, clicks do not reach the puzzle, so no switch sound plays.
        Assert.DoesNotContain("sound: switch", Do("click Figure1"));
        Assert.DoesNotContain("SettingsModal: image", Do("key Escape", "show"));
        Do("click LevelSelectBtn");
        Assert.DoesNotContain("LevelSelectModal: image", Do("key Escape", "show"));
        // Once every modal is closed, puzzle clicks work again.
        Assert.Contains("sound: switch", Do("click Figure1"));
        Assert.Contains("scene: Home", Do("click ExitBtn"));
    }

    [Fact]
    public void HoveringShowsThePointerAndTheHoverColour()
    {
        string output = Do("hover Play", "show");
        Assert.Contains("cursor: cursor-pointer", output);
        // Hovering a button changes the cursor and darkens its label from 64 to 51 until the
        // pointer leaves.
        Assert.Contains("Label: \"Play\" RGBA(51, 51, 51, 255)", output);
        output = Do("hover Background", "show");
        Assert.Contains("cursor: default", output);
        Assert.Contains("Label: \"Play\" RGBA(64, 64, 64, 255)", output);
    }
}

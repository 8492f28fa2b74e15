/*
 * Checks single rules directly on LevelManager, CryptManager, ThemeManager and puzzle components,
 * and goes through Do only where a click is the only way to reach a behaviour. Puzzle tests open a
 * level from level select, find its components by name, and read their state after each click.
 * Pointers turns a valve's pointer children into a T/F string so that whole configurations compare
 * as one value.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void LevelCodesRoundTripAndABadCodeFallsBack()
    {
        // Every level number encodes and decodes back to itself.
        for (int level = 1; level <= LevelManager.NumOfLevels; level++)
        {
            Assert.Equal(level, CryptManager.Decode(CryptManager.Encode(level)));
        }
        // A code that does not decode gives -1 by default; a null code gives the fallback passed
        // in, here 5.
        Assert.Equal(-1, CryptManager.DecodeWithExceptionHandler("jhehdz"));
        Assert.Equal(5, CryptManager.DecodeWithExceptionHandler(null, 5));
    }

    [Fact]
    public void TiersFollowTheNumberOfFinishedLevels()
    {
        // The keys are counts of finished levels at the tier edges: the last count of one tier and
        // the first of the next.
        Dictionary<int, string> tiers = new Dictionary<int, string>
        {
            { 13, LevelManager.BegginerName },
            { 14, LevelManager.IntermediateName },
            { 29, LevelManager.IntermediateName },
            { 30, LevelManager.AdvancedName },
            { 59, LevelManager.AdvancedName },
            { 60, LevelManager.GeniusName }
        };
        // Levels are finished one at a time on a fresh save, so after this call exactly `level`
        // levels are finished.
        for (int level = 1; level <= LevelManager.NumOfLevels; level++)
        {
            Finish(level);
            if (tiers.ContainsKey(level))
            {
                Assert.Equal(tiers[level], LevelManager.GetGeneralLevel());
            }
        }
    }

    [Fact]
    public void TheNextLevelStopsAtTheEndOfATierNotPassed()
    {
        LevelManager.LoadLevel(19);
        Assert.True(LevelManager.GoToNextLevelIsAllowed());
        // Level 20 ends the first tier; going on from it is refused until 14 levels are finished,
        // and level 40 likewise waits for 30.
        LevelManager.LoadLevel(20);
        Assert.False(LevelManager.GoToNextLevelIsAllowed());
        Finish(Enumerable.Range(1, 14).ToArray());
        Assert.True(LevelManager.GoToNextLevelIsAllowed());
        LevelManager.LoadLevel(40);
        Assert.False(LevelManager.GoToNextLevelIsAllowed());
        Finish(Enumerable.Range(15, 16).ToArray());
        LevelManager.LoadLevel(60);
        Assert.True(LevelManager.GoToNextLevelIsAllowed());
        // From level 60 with every tier open, going on is allowed and the next level counts as not
        // finished.
        Assert.False(LevelManager.NextLevelIsFinished());
        LevelManager.LoadLevel(61);
        // Loading a level past the last one falls back to level 1.
        Assert.Equal(1, LevelManager.GetCurrentLevel());
    }

    [Fact]
    public void SavedProgressIsClearedWhenCorruptOrCleaned()
    {
        // One entry that does not decode makes the whole saved list unusable. The cache is cleared
        // so the list is read again, and then all flags read false and the key is deleted.
        PlayerPrefs.SetString("Finished levels", CryptManager.Encode(3) + CryptManager.Separator + "garbage");
        LevelManager.FinishedLevelsCache = null;
        Assert.DoesNotContain(true, LevelManager.GetFinishedLevels());
        Assert.False(PlayerPrefs.HasKey("Finished levels"));

        Finish(3);
        LevelManager.LoadLevel(4);
        Assert.True(LevelManager.GameStarted());
        LevelManager.CleanData();
        // CleanData clears the started state, finished and known flags and the saved current level
        // together.
        Assert.False(LevelManager.GameStarted());
        Assert.Equal(0, LevelManager.GetNumberOfLevelsFinished());
        Assert.DoesNotContain(true, LevelManager.GetKnownLevels());
        Assert.Equal("", PlayerPrefs.GetString("Current Level"));
    }

    [Fact]
    public void ValveConfigurationsCycleWithAndWithoutThreePointers()
    {
        Do("click LevelSelect", "click Level5");
        Valve three = Find<ValvePanel>("ValvePanel1").GetComponentInChildren<Valve>();
        Valve two = Find<ValvePanel>("ValvePanel2").GetComponentInChildren<Valve>();
        string[] threeCycle = { "TTFF", "TFTF", "TTTF", "TFFF" };
        foreach (string config in threeCycle)
        {
            Do("click ValvePanel1/TypeNext");
            Assert.Equal(config, Pointers(three));
        }
        string[] twoCycle = { "TFFF", "TFTF", "TTFF", "TFFF" };
        Do("click ValvePanel2/TypeNext");
        Assert.Equal(twoCycle[0], Pointers(two));
        // Panel 2's cycle has only three configurations, so three TypePrevious clicks return to
        // TFFF and TTTF never appears.
        for (int i = 1; i < twoCycle.Length; i++)
        {
            Do("click ValvePanel2/TypePrevious");
            Assert.Equal(twoCycle[i], Pointers(two));
        }
    }

    [Fact]
    public void ValveDirectionsFallInSlotsOf90And45Degrees()
    {
        Do("click LevelSelect", "click Level5");
        Valve quarter = Find<ValvePanel>("ValvePanel1").GetComponentInChildren<Valve>();
        // Each click moves panel 1's single pointer one 90-degree slot down the index order: 3, 2,
        // 1, then 0.
        foreach (int slot in new[] { 3, 2, 1, 0 })
        {
            Do("click ValvePanel1/Valve");
            Assert.Equal(Enumerable.Range(0, 4).Select(i => i == slot), quarter.GetCurrentPointersConfig());
        }
        Valve eighth = Find<ValvePanel>("ValvePanel2").GetComponentInChildren<Valve>();
        for (int turn = 1; turn <= 8; turn++)
        {
            Do("click ValvePanel2/Valve");
            // Two opposite pointers out of eight are on: turn 1 gives first = 7, so pointers 7 and
            // 3; turn 8 gives first = 0, so pointers 0 and 4.
            int first = (8 - turn) % 8;
            Assert.Equal(Enumerable.Range(0, 8).Select(i => i == first || i == (first + 4) % 8), eighth.GetCurrentPointersConfig());
        }
    }

    [Fact]
    public void FigureRotationsFallInFourSlots()
    {
        Do("click LevelSelect", "click Level2");
        RotatableFigure figure = Find<FigurePanel>("FigurePanel2").GetComponentInChildren<RotatableFigure>();
        foreach (int slot in new[] { 4, 3, 2, 1 })
        {
            Do("click FigurePanel2/Figure");
            // The figure's slot is found by making each slot 1 to 4 the only solution in turn and
            // taking the one CheckSolution accepts; this overwrites the figure's own solutions for
            // the rest of the test.
            Assert.Equal(slot, Enumerable.Range(1, 4).First(s =>
            {
                figure.rotationSolutions = new List<int> { s };
                return figure.CheckSolution();
            }));
        }
    }

    [Fact]
    public void AShapeStartingUnsetCyclesBackToBlank()
    {
        Do("click LevelSelect", "click Level3");
        MultiColorShape shape = Find<MultiColorShape>("Shape2");
        // Index 1 is the second Image found under the shape, the fill that is checked after the
        // colours cycle.
        Image fill = shape.GetComponentsInChildren<Image>()[1];
        foreach (ColorsEnum color in new[] { ColorsEnum.GREEN, ColorsEnum.PURPLE, ColorsEnum.UNSET })
        {
            Do("click Shape2");
            Assert.Equal(color, shape.color);
        }
        // Back at UNSET, the index returns to 0 and the fill takes the theme's blank colour.
        Assert.Equal(0, shape.currentIdx);
        Assert.Equal(ThemeManager.GetCurrentTheme().CleanImage, fill.color);
    }

    [Fact]
    public void TabAndShiftTabWrapAroundTheAnswers()
    {
        Do("click LevelSelect", "click Level6");
        // Each step is "keys:expected selected name"; from answer 0, Tab moves to 1 and then wraps
        // to 0, and Shift+Tab does the same backwards.
        foreach (string step in new[] { "key Tab:1", "key Tab:0", "key Tab LeftShift:1", "key Tab LeftShift:0" })
        {
            Do(step.Split(':')[0]);
            Assert.Equal(step.Split(':')[1], EventSystem.current.currentSelectedGameObject.name);
        }
    }

    [Fact]
    public void SettingsListScreenSizesAndMuteToggles()
    {
        Dropdown resolutions = Find<Dropdown>("ResolutionDropdown");
        Assert.Equal(new[] { "800 x 600", "1280 x 720", "1920 x 1080" }, resolutions.options);
        // The largest size, index 2, is selected from the start.
        Assert.Equal(2, resolutions.value);

        Do("click Settings", "click MusicBtn");
        Assert.Equal(0f, AudioManager.instance.GetMusicVolume());
        // Unmuting brings back a volume of 0.5 and moves the slider to match.
        Assert.Contains("MusicBtn: image music-on", Do("click MusicBtn", "show"));
        Assert.Equal(0.5f, AudioManager.instance.GetMusicVolume());
        Assert.Equal(0.5f, Find<Slider>("MusicSlider").value);
    }

    [Fact]
    public void ChangingThemeReportsOnlyARealChange()
    {
        // Theme 0 is current on a fresh save, so only a change to a different index returns true.
        Assert.False(ThemeManager.ChangeCurrentTheme(0));
        Assert.True(ThemeManager.ChangeCurrentTheme(1));
        Assert.False(ThemeManager.ChangeCurrentTheme(1));
        Assert.Equal(1, ThemeManager.GetCurrentTheme().Idx);
    }

    private static string Pointers(Valve valve)
    {
        // One letter for each Pointer under the valve, in child order: T when it is enabled, F
        // when not.
        return string.Concat(valve.GetComponentsInChildren<Pointer>().Select(pointer => pointer.IsEnabled() ? "T" : "F"));
    }
}

/*
 * Tracks level progress in PlayerPrefs: which of the 60 levels have been finished or visited,
 * which one is current, and the player's rank. The finished and known sets are each stored under
 * one key as CryptManager-encoded level numbers joined by CryptManager.Separator. They are read
 * lazily into static bool caches indexed by level minus one. LoadLevel is the one place
 * CurrentLevel is assigned; it marks the level known, loads the scene named by its number and
 * saves it as the current level. The rank derived from the finished count decides which level sets
 * the UI unlocks and whether the next button may advance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager{

    private static readonly string FinishedLevelsKey = "Finished levels";
    private static readonly string knownLevelsKey = "known levels";
    /// <summary>
    /// Level numbers run from 1 to NumOfLevels, while every bool array here uses index level - 1.
    /// </summary>
    public static readonly int NumOfLevels = 60;

    public static readonly string BegginerName = "Beginner";
    public static readonly string IntermediateName = "Intermediate";
    public static readonly string AdvancedName = "Advanced";
    public static readonly string GeniusName = "Genius";

    private static readonly string CurrentLevelTrapText = "iwrjehfbiuetge4785y64uh7&&HFHUF8(huuf78dhUJJuyd88"; //to save the levels ordered to impede the save of many levels
    /// <summary>
    /// Stays 0 until LoadLevel has run, so GetCurrentLevel returns 0 before any level is loaded.
    /// </summary>
    private static int CurrentLevel;

    /// <summary>
    /// Null means not yet read from PlayerPrefs. CleanData sets both caches back to null, so the
    /// next read reloads from storage.
    /// </summary>
    public static bool[] FinishedLevelsCache = null;
    public static bool[] KnownLevelsCache = null;


    /// <summary>
    /// Strips the padding text before decoding, and -1 is passed to the decoder as its fallback. A
    /// -1 result becomes level 1, and LoadLevel also turns any saved number above NumOfLevels into
    /// 1.
    /// </summary>
    public static void LoadCurrentLevel() {
        int current = CryptManager.DecodeWithExceptionHandler(
            PlayerPrefs.GetString("Current Level").Replace(CurrentLevelTrapText, ""), 
            -1
        );
        if (current == -1) {
            current = 1;
        }
        LevelManager.LoadLevel(current);
    }

    public static int GetCurrentLevel() {
        return LevelManager.CurrentLevel;
    }

    /// <summary>
    /// The thresholds are counts of finished levels: 14 of 60 for Intermediate and 30 for Advanced.
    /// Any other name gets 0, so Beginner needs nothing.
    /// </summary>
    public static int GetRequiredByGeneralLevel(string levelName) {
        if (levelName.Equals(LevelManager.IntermediateName)) {
            return 14;
        } else if (levelName.Equals(LevelManager.AdvancedName)) {
            return 30;
        }
        return 0;
    }

    public static int GetNumberOfLevelsFinished() {
        bool[] finishedLevels = LevelManager.GetFinishedLevels();
        int num = 0;
        foreach (bool finishedLevel in finishedLevels) {
            if (finishedLevel) {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// Ranks are checked from highest to lowest. For example, 35 finished passes 35 &gt;= 30 and
    /// gives Advanced, 13 finished gives Beginner, and all 60 finished gives Genius.
    /// </summary>
    public static string GetGeneralLevel() {
        int numberOfLevelsFinished = GetNumberOfLevelsFinished();

        if (numberOfLevelsFinished >= LevelManager.NumOfLevels) {
            return LevelManager.GeniusName;
        }
        if (numberOfLevelsFinished >= LevelManager.GetRequiredByGeneralLevel(LevelManager.AdvancedName)) {
            return LevelManager.AdvancedName;
        }
        if (numberOfLevelsFinished >= LevelManager.GetRequiredByGeneralLevel(LevelManager.IntermediateName)) {
            return LevelManager.IntermediateName;
        }
        return LevelManager.BegginerName;
    }

    /// <summary>
    /// Each set is a fixed block of 20 levels: Intermediate covers indices 20–39 and Advanced
    /// covers 40–59. Beginner, and any unrecognised name, covers 0–19. This is separate from the
    /// rank thresholds, so a player can reach Intermediate without finishing the first block.
    /// </summary>
    public static bool GeneralLevelIsFinished(string generalLevelName) {
        bool[] finishedLevels = LevelManager.GetFinishedLevels();
        int initialIndex = 0;
        int lastIndex = 20;
        if (generalLevelName.Equals(LevelManager.IntermediateName)) {
            initialIndex = 20;
            lastIndex = 40;
        }
        if (generalLevelName.Equals(LevelManager.AdvancedName)) {
            initialIndex = 40;
            lastIndex = LevelManager.NumOfLevels;
        }

        for (int i = initialIndex; i < lastIndex; ++i) {
            if (!finishedLevels[i]) {
                return false;
            }
        }
        return true;
    }
    
    public static bool[] GetFinishedLevels() {
        if (FinishedLevelsCache == null) {
            LevelManager.FinishedLevelsCache = LevelManager.GetLevelsStats(LevelManager.FinishedLevelsKey);
        }
        return LevelManager.FinishedLevelsCache;
    }

    /// <summary>
    /// Writes to PlayerPrefs first, then mirrors the change into the cache so later reads need no
    /// reload.
    /// </summary>
    public static void SetNewFinishedLevel(int level) {
        LevelManager.SetLevelsStats(level, LevelManager.FinishedLevelsKey);
        LevelManager.FinishedLevelsCache[level - 1] = true;
    }


    public static bool[] GetKnownLevels() {
        if (LevelManager.KnownLevelsCache == null) {
            LevelManager.KnownLevelsCache = LevelManager.GetLevelsStats(LevelManager.knownLevelsKey);
        }
        return LevelManager.KnownLevelsCache;
    }

    /// <summary>
    /// The cache is patched only when it is already loaded. Otherwise the next GetKnownLevels call
    /// reads the level from PlayerPrefs anyway.
    /// </summary>
    public static void SetNewKnownLevel(int level) {
        LevelManager.SetLevelsStats(level, LevelManager.knownLevelsKey);
        if (LevelManager.KnownLevelsCache != null) {
            LevelManager.KnownLevelsCache[level - 1] = true;
        }
    }

    /// <summary>
    /// Only numbers above NumOfLevels are replaced by 1. The scene name is the level number as
    /// text, so level 7 loads the scene "7". Unity finishes LoadScene on a later frame, so the
    /// PlayerPrefs write after it still runs.
    /// </summary>
    public static void LoadLevel(int level) {
        if (level <= LevelManager.NumOfLevels) {
            LevelManager.CurrentLevel = level;
        } else {
            //Level unknown, going to level 1
            LevelManager.CurrentLevel = 1;
        }

        LevelManager.SetNewKnownLevel(LevelManager.CurrentLevel);
        SceneManager.LoadScene(LevelManager.CurrentLevel.ToString());
        PlayerPrefs.SetString("Current Level", CryptManager.Encode(LevelManager.CurrentLevel) + LevelManager.CurrentLevelTrapText);
    }

    public static bool CurrentLevelIsFinished() {
        return LevelManager.GetFinishedLevels()[LevelManager.GetCurrentLevel() - 1];
    }

    public static bool NextLevelIsFinished() {
        // CurrentLevel is 1-based, so index CurrentLevel is the next level. The last level has none.
        return LevelManager.GetCurrentLevel() < LevelManager.NumOfLevels && LevelManager.GetFinishedLevels()[LevelManager.GetCurrentLevel()];
    }

    /// <summary>
    /// Beginner players may not go past level 20, and Intermediate players may not go past level
    /// 40. For example, a Beginner on level 20 gets 21 &gt; 20 and false, so MainCanvas opens level
    /// select instead. Advanced and Genius are never blocked, and a next step from level 60 wraps
    /// to 1 through LoadLevel.
    /// </summary>
    public static bool GoToNextLevelIsAllowed() {
        string generalLevel = LevelManager.GetGeneralLevel();

        if (generalLevel.Equals(LevelManager.BegginerName) && (LevelManager.GetCurrentLevel() + 1 > 20)) {
            return false;
        }
        if (generalLevel.Equals(LevelManager.IntermediateName) && (LevelManager.GetCurrentLevel() + 1 > 40)) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The finished key first appears on the first SetNewFinishedLevel call and is removed by
    /// CleanData.
    /// </summary>
    public static bool GameStarted() {
        return PlayerPrefs.HasKey(LevelManager.FinishedLevelsKey);
    }

    public static void CleanData() {
        PlayerPrefs.DeleteKey(LevelManager.FinishedLevelsKey);
        PlayerPrefs.DeleteKey(LevelManager.knownLevelsKey);
        PlayerPrefs.DeleteKey("Current Level");
        LevelManager.FinishedLevelsCache = null;
        LevelManager.KnownLevelsCache = null;
    }

    /// <summary>
    /// Builds a fresh array of NumOfLevels entries from the stored list. Each entry is decoded and
    /// reduced by 1 to get its index, and negative indices are skipped. Any exception, such as a
    /// decode failure or an index of 60 or more, deletes the stored key and returns all false.
    /// Corrupt progress therefore resets rather than crashing.
    /// </summary>
    private static bool[] GetLevelsStats(string keyName) {
        bool[] levelsStats = new bool[LevelManager.NumOfLevels];
        System.Array.Clear(levelsStats, 0, levelsStats.Length);

        try {
            if (PlayerPrefs.HasKey(keyName)) {
                string levels = PlayerPrefs.GetString(keyName);
                // A stored value such as "enc(1) SEP enc(3)" splits into two items, which set
                // indices 0 and 2.
                string[] levelsSplited = levels.Split(CryptManager.Separator);
                int levelIndex;
                foreach (string level in levelsSplited) {
                    levelIndex = CryptManager.Decode(level) - 1;
                    if (levelIndex >= 0) {
                        levelsStats[levelIndex] = true;
                    }
                }
            }
            return levelsStats;
        }
        catch (System.Exception) {
            PlayerPrefs.DeleteKey(keyName);
            System.Array.Clear(levelsStats, 0, levelsStats.Length);
            return levelsStats;
        }

    }

    /// <summary>
    /// Re-reads the list from PlayerPrefs rather than the cache, sets the level, and rewrites the
    /// whole list in ascending order. A level outside 1 to 60 throws on the index before anything
    /// is written.
    /// </summary>
    private static void SetLevelsStats(int level, string keyName) {
        bool[] levelsStats = LevelManager.GetLevelsStats(keyName);
        levelsStats[level - 1] = true;

        System.Text.StringBuilder items = new System.Text.StringBuilder();
        for (int i = 0; i < levelsStats.Length; ++i) {
            if (levelsStats[i]) {
                items.Append(CryptManager.Encode(i + 1) + CryptManager.Separator);
            }
        }
        // Drops the trailing separator so the stored text has one separator between items and none
        // at the end.
        if (items.Length > 0) {
            items.Remove(items.Length - 1, 1);
        }
        PlayerPrefs.SetString(keyName, items.ToString());
    }
}

/*
 * Each public unlock method passes one fixed achievement name to Unlock, which sets it through
 * Steamworks user stats and then stores the stats so the change is saved.
 */
using Steamworks;
using UnityEngine;

/// <summary>
/// Unlocks the Steam achievement of each general level the player reaches.
/// </summary>
public class AchievementsManager : MonoBehaviour
{
    public void UnlockBegginerAchievement()
    {
        this.Unlock("BEGINNER_LEVEL");
    }

    public void UnlockIntermediateAchievement()
    {
        this.Unlock("INTERMEDIATE_LEVEL");
    }

    public void UnlockAdvancedAchievement()
    {
        this.Unlock("ADVANCED_LEVEL");
    }

    public void UnlockGeniusAchievement()
    {
        this.Unlock("GENIUS_LEVEL");
    }

    private void Unlock(string achievement)
    {
        SteamUserStats.SetAchievement(achievement);
        SteamUserStats.StoreStats();
    }
}

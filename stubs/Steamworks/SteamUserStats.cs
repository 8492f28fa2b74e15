// Stands in for Steamworks.NET, the Steam client's API, which cannot be had here: an achievement
// set is printed instead of reaching Steam.
using System;

namespace Steamworks
{
    /// <summary>
    /// The player's Steam achievements.
    /// </summary>
    public static class SteamUserStats
    {
        public static bool SetAchievement(string pchName)
        {
            Console.WriteLine("achievement: " + pchName);
            return true;
        }

        /// <summary>
        /// Steam would upload the achievements set; there is nothing to upload to here.
        /// </summary>
        public static bool StoreStats()
        {
            return true;
        }
    }
}

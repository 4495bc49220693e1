// Stand-in for the Google Play Games plug-in: a local player signs in; progress, scores and stats stay in memory.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;
        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }
        /// <summary>
        /// Set but never read here; in the plug-in it turns on the plug-in's debug logging.
        /// </summary>
        public static bool DebugLogEnabled { private get; set; }

        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        internal readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        internal readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        string defaultLeaderboard;

        /// <summary>
        /// The configuration is ignored in this stub, while the plug-in builds its client from it.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (instance == null) instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return user; } }

        public void SetDefaultLeaderboardForUI(string leaderboardId) { defaultLeaderboard = leaderboardId; }

        public void SignOut()
        {
            user.authenticated = false;
            Debug.Log("Play Games: signed out");
        }

        public void ReportProgress(string achievementId, double progress, Action<bool> callback)
        {
            if (user.authenticated)
            {
                double old;
                achievements.TryGetValue(achievementId, out old);
                achievements[achievementId] = Math.Max(old, progress);
            }
            if (callback != null) callback(user.authenticated);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated)
            {
                long old;
                if (!scores.TryGetValue(board, out old) || score > old) scores[board] = score;
            }
            if (callback != null) callback(user.authenticated);
        }

        /// <summary>
        /// This stub only logs the stored progress, while the plug-in opens the Play Games
        /// achievements screen.
        /// </summary>
        public void ShowAchievementsUI()
        {
            Debug.Log("Play Games achievements UI: " + achievements.Count + " achievement(s)");
            foreach (var a in achievements) Debug.Log("  " + a.Key + " " + a.Value + "%");
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("Play Games leaderboard UI (default " + defaultLeaderboard + ")");
            foreach (var s in scores) Debug.Log("  " + s.Key + ": " + user.userName + " " + s.Value);
        }
    }

    public class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; internal set; }
        public string userName { get { return "Local Player"; } }
        int sessions;

        /// <summary>
        /// Signs in at once, with no network and a fixed name, while in the plug-in sign-in can
        /// fail or be cancelled.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            if (!authenticated) sessions++;
            authenticated = true;
            Debug.Log("Play Games: signed in as " + userName);
            if (callback != null) callback(true);
        }

        public void GetStats(Action<CommonStatusCodes, PlayerStats> callback)
        {
            if (!authenticated) { callback(CommonStatusCodes.SignInRequired, new PlayerStats()); return; }
            callback(CommonStatusCodes.Success, new PlayerStats { NumberOfSessions = sessions });
        }
    }

    // Named by src/GooglePlayGames/IClientImpl.cs only.
    public interface TokenClient { }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }

    public enum CommonStatusCodes { Success = 0, SignInRequired = 4 }

    public class PlayerStats
    {
        public int NumberOfSessions { get; set; }
    }

    // Named by src/GooglePlayGames interface files only.
    public enum ResponseStatus { }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation { }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}

// Named by the Android binding interfaces under src/Com only.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }
    public class GoogleApiClient { }
    public class PendingResult<R> { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class PlayerStats { }
    public class Stats_LoadPlayerStatsResultObject { }
}

/*
 * Wraps Google Play Games sign-in, achievements, the leaderboard and player stats behind static
 * methods that reach the scene instance through mee. Start configures and activates the Play Games
 * platform. It then reuses an existing session or signs the user in, requests stats, and finally
 * fills allAchievements. Slots line up by index: a level stored at position i of
 * unlockAchievementsInThisLevel unlocks the ID at position i of allAchievements. The UI methods
 * sign in on demand, while score submission and level-based unlocks report only when the user is
 * already signed in.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

public class Zenritro_GPGManager : MonoBehaviour
{
    public static Zenritro_GPGManager mee;
    /// <summary>
    /// Level number per achievement slot; index i pairs with allAchievements[i], so both arrays
    /// need the same ordering and at least ten entries.
    /// </summary>
    public int[] unlockAchievementsInThisLevel = new int[10];
    /// <summary>
    /// Static and shared by every static method; entries stay null until Start assigns them, so
    /// unlock calls made before Start have no IDs to report.
    /// </summary>
    public static string[] allAchievements = new string[10];

    void Awake()
    {
        // The static methods depend on this reference; Awake sets it before the Start methods of
        // objects already in the scene run.
        mee = this;
    }
    void Start()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
                                                  .Build();
        // InitializeInstance must come before Activate, which installs Play Games as
        // Social.Active; the cast below relies on that.
        PlayGamesPlatform.InitializeInstance(config);

        PlayGamesPlatform.DebugLogEnabled = false;

        PlayGamesPlatform.Activate();

        ((PlayGamesPlatform)Social.Active).SetDefaultLeaderboardForUI("YOUR_LEADERBOARD_ID");

        // Skips the sign-in prompt when a session already exists; either way getStats runs only
        // for an authenticated user.
        if (Social.localUser != null && Social.localUser.authenticated)
        {
            getStats();
        }
        else
        {
            // Sign-in is asynchronous, so this callback may run after the achievement IDs below
            // have been assigned.
            Social.localUser.Authenticate((bool success) =>
            {
                Debug.Log("Google Play Success=" + success);
                if (success)
                {
                    getStats();
                }
            });
        }

        allAchievements[0] = "YOUR_ACHIEVEMENT_ID_0";
        allAchievements[1] = "YOUR_ACHIEVEMENT_ID_1";
        allAchievements[2] = "YOUR_ACHIEVEMENT_ID_2";
        allAchievements[3] = "YOUR_ACHIEVEMENT_ID_3";
        allAchievements[4] = "YOUR_ACHIEVEMENT_ID_4";
        allAchievements[5] = "YOUR_ACHIEVEMENT_ID_5";
        allAchievements[6] = "YOUR_ACHIEVEMENT_ID_6";
        allAchievements[7] = "YOUR_ACHIEVEMENT_ID_7";
        allAchievements[8] = "YOUR_ACHIEVEMENT_ID_8";
        allAchievements[9] = "YOUR_ACHIEVEMENT_ID_9";
    }

    public static void showAchievements()
    {
        // This check only warns; execution continues, because the social calls below do not use
        // mee.
        if (mee == null)
        {
            Zenritro_Utils2018.jarToast("GooglePlayManager.cs not added...");
        }


        // When the user is signed out, this signs in first and opens the achievements screen only
        // if sign-in succeeds; a failed sign-in shows nothing.
        if (Social.localUser.authenticated)
        {
            Debug.Log("Opening ShowAchievementsUI");

            Social.ShowAchievementsUI();
        }
        else
        {
            Social.localUser.Authenticate((bool success) =>
            {
                Debug.Log("Google Play Success=" + success);
                if (success)
                {
                    Debug.Log("Opening ShowAchievementsUI");
                    Social.ShowAchievementsUI();
                }
            });
        }
    }

    public static void showLeaderBoard()
    {
        if (mee == null)
        {
            Zenritro_Utils2018.jarToast("GooglePlayManager.cs not added...");
        }

        // Same sign-in-then-open flow as showAchievements, for the default leaderboard set in
        // Start.
        if (Social.localUser.authenticated)
        {
            Debug.Log("Opening ShowLeaderboardUI");

            Social.ShowLeaderboardUI();
        }
        else
        {
            Social.localUser.Authenticate((bool success) =>
            {
                Debug.Log("Google Play Success=" + success);
                if (success)
                {
                    Debug.Log("Opening ShowLeaderboardUI");
                    Social.ShowLeaderboardUI();
                }
            });
        }
    }

    /// <summary>
    /// Unlocks the achievement whose slot holds currentLevel. Example: with
    /// unlockAchievementsInThisLevel = {5, 10, …} and currentLevel 10, IndexOf gives 1 and
    /// allAchievements[1] is reported at 100 percent. A level not in the array gives -1 and nothing
    /// is reported; with duplicate levels only the first slot is used.
    /// </summary>
    public static void checkAchievementUnlock(int currentLevel)
    {
        if (mee == null || mee.unlockAchievementsInThisLevel.Length < allAchievements.Length)
        {
            Zenritro_Utils2018.jarToast("Achievements are not defined in unlockAchievementsInThisLevel \n or GooglePlayManager.cs not added..");
        }
        // An exception in here, such as one raised through a null mee, is only logged and is not
        // rethrown.
        try
        {
            int tempvalue = System.Array.IndexOf(mee.unlockAchievementsInThisLevel, currentLevel);
            if (tempvalue != -1)
            {
                if (Social.localUser.authenticated)
                {
                    Social.ReportProgress(allAchievements[tempvalue], 100.0, (bool success) =>
                    {
                        Zenritro_Utils2018.jarToast("Acheivement Unlocked=" + success + " id=" + allAchievements[tempvalue], true);
                    });
                }
                else
                {
                    Zenritro_Utils2018.jarToast("Google Play Not signed in Ach=" + tempvalue, true);
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError("Acheivement error" + ex.Message);
        }
    }

    /// <summary>
    /// Reports without checking sign-in; achNo must lie between 0 and 9 to index allAchievements.
    /// </summary>
    public static void UnLockThisAch(int achNo)
    {
        Social.ReportProgress(allAchievements[achNo], 100.0, (bool success) =>
        {
            Zenritro_Utils2018.jarToast("Acheivement Unlocked=" + success + " id=" + allAchievements[achNo], true);
        });
    }

    public static void submitScoreToLeaderBoard(int score)
    {
        // Scores go to the same fixed leaderboard ID that Start sets as the UI default; when the
        // user is signed out nothing is sent and only a tester toast appears.
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, "YOUR_LEADERBOARD_ID", (bool success) =>
            {
                Zenritro_Utils2018.jarToast("Google Play Leader Score submitted=" + score, true);
            });
        }
        else
        {
            Zenritro_Utils2018.jarToast("Google Play Not signed in Ach=" + score, true);
        }
    }

    public static void signOut()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
        Debug.Log("Signed Out");
    }

    public static void getStats()
    {
        ((PlayGamesLocalUser)Social.localUser).GetStats(
                (CommonStatusCodes rc, PlayerStats stats) =>
                {
                    // Forwards the session count to this object as a "playerstats" message; the
                    // callback needs mee, which Awake sets before Start calls getStats.
                    if (rc <= CommonStatusCodes.Success)
                    {
                        Debug.Log(stats.NumberOfSessions);
                        mee.gameObject.SendMessage("playerstats", stats.NumberOfSessions);
                    }
                });
    }

}

/*
 * Shows how game code drives the analytics singleton. One setup method initializes it, keeps its
 * AnalyticsDb in a static field, sets a custom dimension and starts the session. Event handlers
 * then change the model's attributes before tagging, so the tags carry the new values. Every
 * handler reads OG.analyticsDb, so OGRoot_Awake, called directly or through InitBtnPressed, must
 * run first or the handlers throw NullReferenceException.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OGAnalyticsSampleScript : MonoBehaviour {
    /// <summary>
    /// Inside this class the nested OGConstant hides the top-level class of the same name, so
    /// references here resolve to these members.
    /// </summary>
    protected static class OGConstant {
        public const string EventCharacterUnlocked = "Character Unlocked";
        public const string EventGameEnded = "Game Ended";
        public const string EventHighscoreReached = "Highscore Reached";
        public const string EventRatedUs = "Rated Us";
        public const string EventResultShared = "Result Shared";
        public const string ScreenCharacterShop = "Character Shop";
        public const string ScreenHome = "Home";
        public const string ScreenInGame = "In Game";
        public const string ScreenResult = "Result";
        public static string LocalyticsAndroidAppKey = "YOUR_LOCALYTICS_ANDROID_APP_KEY";
        public static string LocalyticsIosAppKey = "YOUR_LOCALYTICS_IOS_APP_KEY";
    }

    protected static class OG {
        public static AnalyticsDb analyticsDb;
    }

    private int currentScore = 1;

    public void InitBtnPressed() {
        this.OGRoot_Awake();
    }
    /// <summary>
    /// Order matters: once StartSession has run, SetCustomDimension logs an error instead of
    /// proceeding.
    /// </summary>
    public void OGRoot_Awake() {
        // Initialize Localytics - EnableLogging, setup AppKey (iOS/Android)
        Singleton<OGAnalytics>.Instance.EnableLogging();
        Singleton<OGAnalytics>.Instance.InitLocalytics(OGConstant.LocalyticsIosAppKey);

        // OGRoot references analyticsDb to be used by all other classes
        OG.analyticsDb = Singleton<OGAnalytics>.Instance.db;

        // *Take Note
        // Set CustomDimension after InitLocalytics() but before StartSession()
        Singleton<OGAnalytics>.Instance.SetCustomDimension(0, System.Convert.ToString(OG.analyticsDb.customDimension.minutesSpentIntervaled()));
        Singleton<OGAnalytics>.Instance.StartSession();
    }

    public void OnCharacterUnlocked() {
        // Integer Random.Range excludes its upper bound, so the index is 0 to 4.
        int unlockedCharacterIndex = UnityEngine.Random.Range(0, 5);

        Dictionary<string,string> customAttributes = new Dictionary<string,string>() {
            { "unlockedCharacterIndex", System.Convert.ToString(unlockedCharacterIndex) }
        };

        // Update AnalyticsDb as a result of Unlocking Character
        OG.analyticsDb.playerAttributes.charactersUnlocked++;

        // Tag Event
        Singleton<OGAnalytics>.Instance.TagEvent(OGConstant.EventCharacterUnlocked, customAttributes);
    }
    public void OnEnterHomeScreen() {
        Singleton<OGAnalytics>.Instance.TagScreen(OGConstant.ScreenHome);
        Singleton<OGAnalytics>.Instance.TagScreen(OGConstant.ScreenInGame);
        Singleton<OGAnalytics>.Instance.TagScreen(OGConstant.ScreenResult);
        Singleton<OGAnalytics>.Instance.TagScreen(OGConstant.ScreenCharacterShop);
    }
    /// <summary>
    /// lastScore takes the score from before the increment of 1 to 4. With currentScore at 1, the
    /// first game records 1 and the next records 2 to 5. A score equal to the highscore does not
    /// count as new.
    /// </summary>
    public void OnGameEnded() {
        OG.analyticsDb.gameAttributes.lastScore = this.currentScore;
        this.currentScore += UnityEngine.Random.Range(1,5);

        OG.analyticsDb.gameAttributes.lastCharacterUsed = 3;

        // Update AnalyticsDb as a result of the Game Ended
        if (OG.analyticsDb.playerAttributes.highscore < OG.analyticsDb.gameAttributes.lastScore) {
            OG.analyticsDb.playerAttributes.highscore = OG.analyticsDb.gameAttributes.lastScore;
            OG.analyticsDb.gameAttributes.lastIsNewHighscore = true;
        } else {
            OG.analyticsDb.gameAttributes.lastIsNewHighscore = false;
        }
        OG.analyticsDb.playerAttributes.retries++;

        // Tag Event
        Singleton<OGAnalytics>.Instance.TagEvent(OGConstant.EventGameEnded);
    }
    public void OnNewHighscore() {
        int newHighscore = OG.analyticsDb.playerAttributes.highscore + 5;

        // Update AnalyticsDb as a result of New Highscore
        OG.analyticsDb.playerAttributes.highscore = newHighscore;
        OG.analyticsDb.gameAttributes.lastScore = newHighscore;
        OG.analyticsDb.gameAttributes.lastIsNewHighscore = true;

        // Tags once per distinct highscoreIntervaled value. Further highscores with the same value
        // are dropped by TagEventOnlyOnce.
        Singleton<OGAnalytics>.Instance.TagEventOnlyOnce(
            OGConstant.EventHighscoreReached,
            // Add eventUniqueValue - Unique Values for every new highscore interval reached
            System.Convert.ToString(OG.analyticsDb.playerAttributes.highscoreIntervaled())
        );
    }
    public void OnRatedUs() {
        // Stars range from 1 to 4 because the upper bound is excluded. Each star count gets its
        // own id, e.g. "Rated Us_3", so each count can be tagged once.
        int numOfStarsUsed = UnityEngine.Random.Range(1,5);
        Dictionary<string, string> customAttributes = new Dictionary<string, string>() {
            { "numOfStars", System.Convert.ToString(numOfStarsUsed) }
        };

        Singleton<OGAnalytics>.Instance.TagEventOnlyOnce(
            OGConstant.EventRatedUs,
            // Add eventUniqueValue - Unique Values for every number of stars used when rating
            System.Convert.ToString(numOfStarsUsed),
            customAttributes
        );
    }
    public void OnSharedResult() {
        // With no unique value the id is the same on every call, so only the first share is ever
        // tagged.
        Singleton<OGAnalytics>.Instance.TagEventOnlyOnce(
            OGConstant.EventResultShared
        );
    }
}

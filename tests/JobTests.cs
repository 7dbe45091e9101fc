/*
 * Plays each job of the game as a player would, on top of the SceneTest harness. A test can first
 * write a GameDb or AnalyticsDb with Save, then starts the game with Launch or Relaunch and drives
 * it with Player taps, holds, back presses, crashes and frame counts. It then checks the open
 * popup, label texts, the OG databases, the printed output and the XML files under SaveFolder.
 * Printed output stands in for outside effects, such as the "[open url]" line that
 * Application.OpenURL writes. The last test calls the OGUtil helpers directly and needs no scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using GoogleMobileAds.Common;
using talretec;
using UnityEngine;
using Xunit;
using CharacterController = talretec.CharacterController;
using Object = UnityEngine.Object;

/// <summary>One test for each job of the game, played as a player does.</summary>
public class JobTests : SceneTest
{
    [Fact]
    public void LaunchShowsTheTitleWithTheSavedStateAndMigratesTheDatastore()
    {
        // The seeded save selects rider 1 with a best of 3.5 and music off, so every assertion
        // below should read these values back rather than the defaults.
        Save(new GameDb { ROUND9_GAME_BEST_SCORE = 3.5f, ROUND9_GAME_LASTUSED = 1, ROUND9_GAME_UNLOCKABLES = "0_False 1_False 2_True ", ROUND9_BGM_TOGGLE = false });
        Launch();

        Assert.Equal(1, OG.db.dbDsVersion);
        Assert.Equal(1, OG.analyticsDb.usageAttributes.daysActive);
        Assert.Equal("OPopupTitle", Popup());
        Assert.Equal("Best: 3.5m", Label("Highscore"));
        Assert.Equal(1, Singleton<MileageSystemManager>.Instance.m_nCharIndex);
        Assert.Equal("Unlocked", Label("IsUnlocked"));
        OPopupTitle title = Object.FindObjectOfType<OPopupTitle>();
        Assert.False(title.toggleBgm.m_isToggled);
        Assert.Equal(title.btnStartPos.position, title.btn_Start.transform.position);
        // Because music was saved as off, no bgm sound line is expected in the output.
        string printed = Printed();
        Assert.Contains("signed in = True", printed);
        Assert.DoesNotContain("[sound] bgm", printed);

        // Removing the save folder makes the relaunch start from defaults, where music is on and
        // the bgm loop line appears.
        Directory.Delete(SaveFolder, true);
        Relaunch();
        Assert.Contains("[sound] bgm (loop)", Printed());
    }

    [Fact]
    public void BrowsingRidersShowsTheLockAndDisablesPlayForALockedOne()
    {
        Launch();
        // Browsing starts at the first rider, which has no left arrow.
        Assert.Null(Player.Button("btn-left"));

        Player.Tap("btn-right");
        // One tap right reaches rider 1, which is locked in a fresh save, so Play is greyed to
        // alpha 0.3 and tapping it leaves the title open.
        Assert.Equal("1m to unlock", Label("IsUnlocked"));
        OButton play = Player.Button("btn_Start");
        Assert.True(play.isDisabled);
        Assert.Equal(0.3f, play.GetComponent<SpriteRenderer>().color.a);
        Player.Tap("btn_Start");
        Assert.Equal("OPopupTitle", Popup());

        Player.Tap("btn-right");
        Assert.Equal("5m to unlock", Label("IsUnlocked"));
        // Rider 2 is the last one, so the right arrow is gone. Two taps left return to rider 0,
        // where Play is enabled at alpha 1.
        Assert.Null(Player.Button("btn-right"));

        Player.Tap("btn-left");
        Player.Tap("btn-left");
        Assert.Equal("Unlocked", Label("IsUnlocked"));
        Assert.False(play.isDisabled);
        Assert.Equal(1f, play.GetComponent<SpriteRenderer>().color.a);
        Assert.Null(Player.Button("btn-left"));
    }

    [Fact]
    public void MusicAndSoundTogglesDriveTheAudioAndAreSaved()
    {
        Launch();
        // This call reads and drops the output printed so far, so the later Printed check covers
        // only the run with both toggles off.
        Printed();
        Player.Tap("btn_bgm");
        Player.Tap("btn_sfx");
        Assert.False(OG.db.ROUND9_BGM_TOGGLE);
        Assert.False(OG.db.ROUND9_SFX_TOGGLE);
        RideAndCrash(10);
        Assert.DoesNotContain("[sound]", Printed());

        // The toggles are set again from the pause menu of a new run, and the menu shows the saved
        // off state before they are flipped back on.
        Player.Tap("btn_Retry");
        Player.Tap("btn_pause");
        OPopupPauseMenu pause = Object.FindObjectOfType<OPopupPauseMenu>();
        Assert.False(pause.toggleSfx.m_isToggled);
        Player.Tap("btn_bgm");
        Player.Tap("btn_sfx");
        Assert.True(OG.db.ROUND9_BGM_TOGGLE);
        Assert.True(OG.db.ROUND9_SFX_TOGGLE);
        Assert.Contains("[sound] bgm (loop)", Printed());

        // Pausing the app writes GameDb.xml, which must now hold the sound toggle as true.
        Engine.SendApplicationPause(true);
        Assert.Contains("<ROUND9_SFX_TOGGLE>true</ROUND9_SFX_TOGGLE>", File.ReadAllText(Path.Combine(SaveFolder, "GameDb.xml")));
    }

    [Fact]
    public void StartingARunBuildsTheLevelAndPutsTheRiderUnderGravity()
    {
        // With this seeded unlock string, rider 1 can start. In a fresh save it is locked and
        // Start stays on the title.
        Save(new GameDb { ROUND9_GAME_UNLOCKABLES = "0_False 1_False 2_True " });
        Launch();
        Player.Tap("btn-right");
        Player.Tap("btn_Start");

        Assert.Contains("[ad] banner", Printed());
        Assert.Null(Popup());
        R9_Chunk[] chunks = Object.FindObjectsOfType<R9_Chunk>();
        // A run starts with five chunks. Chunk0 sits at z -1 and the two backgrounds at x 0 and x
        // 20.
        Assert.Equal(5, chunks.Length);
        Assert.Contains(chunks, c => c.name == "Chunk0(Clone)" && c.transform.position.Equals(new Vector3(0, 0, -1)));
        Assert.Equal(new[] { 0f, 20f }, Object.FindObjectsOfType<Background>().Select(b => b.transform.position.x).OrderBy(x => x));
        CharacterController rider = Singleton<CharacterController>.Instance;
        Assert.Equal(1.75f, rider.m_bodyChar.gravityScale);
        Assert.Equal(2f, rider.m_bodyWheel.gravityScale);
        Assert.False(rider.IsGameOver);
        // Starting the run saves the chosen rider, which is index 1 after one tap right.
        Assert.Equal(1, OG.db.ROUND9_GAME_LASTUSED);
    }

    [Fact]
    public void HoldingTheDriveButtonsMovesTheRiderAndTheCameraFollows()
    {
        Launch();
        Player.Tap("btn_Start");
        CharacterController rider = Singleton<CharacterController>.Instance;

        // Holding right for 60 frames gives positive x and speed. After 60 free frames the drive
        // direction is back to 0 and the speed has dropped.
        Player.Hold("btnTab_Right", 60);
        float x = rider.transform.position.x;
        float speed = rider.m_bodyChar.velocity.x;
        Assert.True(x > 0 && speed > 0);
        Player.Frames(60);
        Assert.Equal(0, rider.m_fDir);
        Assert.True(rider.m_bodyChar.velocity.x < speed);
        // The camera trails the rider by a fixed +4 on x, compared to 3 decimal places.
        Assert.Equal(rider.transform.position.x + 4f, Camera.main.transform.position.x, 3);

        x = rider.transform.position.x;
        Player.Hold("btnTab_Left", 120);
        Assert.True(rider.m_bodyChar.velocity.x < 0);
        Assert.True(rider.transform.position.x < x);
    }

    [Fact]
    public void ACrashScoresSavesAndAnimatesTheResultScreen()
    {
        Launch();
        RideAndCrash(120);

        // The distance drives every result value. For example, 12.34 shows as "12.3m" on the
        // result screen and is stored as lastScore (int)(12.34 * 10) = 123.
        float distance = Singleton<LevelManager>.Instance.m_nGameScore;
        Assert.True(distance > 1f);
        Assert.Equal(distance, OG.db.ROUND9_GAME_BEST_SCORE);
        Assert.Equal(distance.ToString("F1") + "m", Label("Current"));
        Assert.Equal("Best: " + distance.ToString("F1") + "m", Label("Best"));
        Assert.Equal((int)(distance * 10), OG.analyticsDb.gameAttributes.lastScore);
        Assert.True(OG.analyticsDb.gameAttributes.lastIsNewHighscore);
        Assert.Contains("<Highscore Reached_50>", OG.analyticsDb.uniqueEventIds);
        Assert.True(OG.db.playTime > 0f);
        // XmlConvert gives the same invariant float text the XML file holds, so this match does
        // not depend on the culture.
        Assert.Contains("<playTime>" + XmlConvert.ToString(OG.db.playTime) + "<", File.ReadAllText(Path.Combine(SaveFolder, "GameDb.xml")));
        // Every result button must be both enabled and not greyed out once the result animation
        // has run.
        foreach (string id in new[] { "btn_home", "btn_share", "btn_rateus", "btn_Retry", "btn_fb", "btn_unlock" })
        {
            Assert.True(Player.Button(id).enabled && !Player.Button(id).isDisabled, id);
        }
        Assert.Equal(1f, Player.Button("btn_Retry").GetComponent<SpriteRenderer>().color.a);

        Assert.Equal("Unlocked!", Label("Unlockable"));
        // Only the prefix is pinned, so nothing after the three entries is checked.
        Assert.StartsWith("0_False 1_False 2_True", OG.db.ROUND9_GAME_UNLOCKABLES);
        Assert.Equal(1, OG.analyticsDb.playerAttributes.charactersUnlocked);
        Assert.Contains("[sound] unlocked", Printed());
    }

    [Fact]
    public void ResultScreenRetryUnlockAndHome()
    {
        Launch();
        RideAndCrash(120);
        CharacterController rider = Singleton<CharacterController>.Instance;

        // Unlock selects rider 1 and starts a new run at once, so the game is no longer over and
        // the unlock button is gone.
        Player.Tap("btn_unlock");
        Assert.Equal(1, Singleton<MileageSystemManager>.Instance.m_nCharIndex);
        Assert.False(rider.IsGameOver);
        Assert.Null(Player.Button("btn_unlock"));

        Player.Hold("btnTab_Right", 30);
        Player.Crash();
        Player.Frames(150);
        Player.Tap("btn_Retry");
        // Retry clears both the game-over flag and the seat's game-over animation, resets the
        // score and x to 0, and counts one retry.
        Assert.False(rider.IsGameOver || rider.m_seat.m_bGameOverPlaying);
        Assert.Equal("0.0m", Label("Score"));
        Assert.Null(Player.Button("btn_Retry"));
        Assert.Equal(0f, rider.transform.position.x);
        Assert.Equal(1, OG.analyticsDb.playerAttributes.retries);

        Player.Hold("btnTab_Right", 30);
        Player.Crash();
        Player.Frames(150);
        // Home from the result screen reopens the title, with the rider back on the start screen
        // and left in the game-over state.
        Player.Tap("btn_home");
        Assert.Equal("OPopupTitle", Popup());
        Assert.True(rider.m_bStartScreen && rider.IsGameOver);
    }

    [Fact]
    public void ContinueShowsAReadyVideoAdOrGoesOnAtOnce()
    {
        // Each case relaunches, so the second case runs on a new game. FailNextRequest is set
        // afterward, just before the run, to control whether a video ad is ready.
        foreach (bool adReady in new[] { true, false })
        {
            Relaunch();
            DummyAdClient.FailNextRequest = !adReady;
            RideAndCrash(60);
            CharacterController rider = Singleton<CharacterController>.Instance;
            float x = rider.transform.position.x;
            // Continue is shown on six runs in ten.
            rider.m_seat.m_btnContinue.gameObject.SetActive(true);
            Printed();

            // Continue resumes from the crash position with no result screen, whether or not a
            // video ad played. Driving right then moves the rider on.
            Player.Tap("btn_continue");
            Assert.Equal(adReady, Printed().Contains("[ad] video"));
            Assert.False(rider.IsGameOver || rider.m_seat.m_bGameOverPlaying);
            Assert.Equal(x, rider.transform.position.x);
            Assert.Null(Player.Button("btn_Retry"));
            Player.Hold("btnTab_Right", 30);
            Assert.True(rider.transform.position.x > x);
        }
    }

    [Fact]
    public void ResultScreenShareRateAndFacebook()
    {
        Launch();
        RideAndCrash(60);
        string distance = Singleton<LevelManager>.Instance.m_nGameScore.ToString("F1") + "m";
        Printed();

        Player.Tap("btn_share");
        Player.Tap("btn_rateus");
        // The second rate tap still opens the store link, but the Rated Us event must be recorded
        // only once in the comma-separated id list.
        Player.Tap("btn_rateus");
        Player.Tap("btn_fb");
        string printed = Printed();
        Assert.Contains("[share] " + string.Format(OGConstant.SocialShareMsg, distance) + " " + OGConstant.SocialShareLink, printed);
        Assert.Contains("[open url] " + OGConstant.GooglePlayLinkForAndroidDevice, printed);
        Assert.Contains("[open url] " + OGConstant.FacebookPageLink, printed);
        Assert.Single(OG.analyticsDb.uniqueEventIds.Split(','), id => id == "<Rated Us_>");
    }

    [Fact]
    public void PauseFreezesTheRunAndTheMenuResumesRetriesOrGoesHome()
    {
        Launch();
        Player.Tap("btn_Start");
        CharacterController rider = Singleton<CharacterController>.Instance;

        Player.Tap("btn_pause");
        Assert.Equal("OPopupPauseMenu", Popup());
        // Pausing stops time with timeScale 0 and hides the pause button. Back closes the menu and
        // restores timeScale 1, and a second Back during the run opens the menu again.
        Assert.Equal(0f, Time.timeScale);
        Assert.Null(Player.Button("btn_pause"));
        Player.Back();
        Assert.Null(Popup());
        Assert.Equal(1f, Time.timeScale);
        Player.Back();
        Assert.Equal("OPopupPauseMenu", Popup());
        Player.Tap("btn_resume");
        Assert.Null(Popup());
        Assert.Equal(1f, Time.timeScale);

        Player.Hold("btnTab_Right", 30);
        Player.Tap("btn_pause");
        // Retry from the pause menu restarts at x 0 and also leaves time running at 1.
        Player.Tap("btn_Retry");
        Assert.Null(Popup());
        Assert.Equal(0f, rider.transform.position.x);
        Assert.Equal(1f, Time.timeScale);

        Player.Tap("btn_pause");
        // Home from the pause menu reaches the title with timeScale restored, so the title does
        // not stay frozen.
        Player.Tap("btn_home");
        Assert.Equal("OPopupTitle", Popup());
        Assert.True(rider.m_bStartScreen);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void AboutOpensFromTheTitleAndReturnsByHomeOrBack()
    {
        Launch();
        Player.Tap("btn_info");
        Assert.Equal("OPopupAbout", Popup());
        Assert.Null(Player.Button("btn_Start"));
        Player.Tap("btn_home");
        Assert.Equal("OPopupTitle", Popup());

        Player.Tap("btn_info");
        // Back from the About popup returns to the title just as its home button does, and the
        // Start button can be found again.
        Player.Back();
        Assert.Equal("OPopupTitle", Popup());
        Assert.NotNull(Player.Button("btn_Start"));
    }

    [Fact]
    public void TitleSocialButtons()
    {
        Save(new GameDb { ROUND9_GAME_BEST_SCORE = 12.34f });
        Launch();
        Printed();
        Player.Tap("rate_button");
        Player.Tap("share_button");
        Player.Tap("fb_button");
        Player.Tap("gameCenter_button");
        string printed = Printed();
        Assert.Contains("[open url] " + OGConstant.GooglePlayLinkForAndroidDevice, printed);
        // The seeded best of 12.34 appears in the share text with one decimal, as "12.3m".
        Assert.Contains("[share] " + string.Format(OGConstant.SocialShareMsg, "12.3m"), printed);
        Assert.Contains("[open url] " + OGConstant.FacebookPageLink, printed);
        Assert.Contains("[leaderboard " + GPGSIds.leaderboard_highscore + "] best", printed);
    }

    [Fact]
    public void TheAppPausedWritesEveryModelAndTheNextLaunchReadsThemBack()
    {
        Launch();
        RideAndCrash(120);
        float best = OG.db.ROUND9_GAME_BEST_SCORE;
        Player.Tap("btn_home");
        // The sound toggle is switched off on the title after the run, so the relaunch must show
        // it off alongside the best score and unlocked rider.
        Player.Tap("btn_sfx");
        Engine.SendApplicationPause(true);
        Assert.True(File.Exists(Path.Combine(SaveFolder, "GameDb.xml")));
        Assert.True(File.Exists(Path.Combine(SaveFolder, "AnalyticsDb.xml")));

        Relaunch();
        Assert.Equal(best, OG.db.ROUND9_GAME_BEST_SCORE);
        Assert.Equal("Best: " + best.ToString("F1") + "m", Label("Highscore"));
        Assert.Equal(1, Singleton<MileageSystemManager>.Instance.m_nCharIndex);
        Assert.Equal("Unlocked", Label("IsUnlocked"));
        Assert.False(Object.FindObjectOfType<OPopupTitle>().toggleSfx.m_isToggled);
        Assert.Equal(1, OG.analyticsDb.playerAttributes.charactersUnlocked);

        // An unclosed root element makes GameDb.xml unreadable, and the next launch must fall back
        // to a best of 0.0.
        File.WriteAllText(Path.Combine(SaveFolder, "GameDb.xml"), "<GameDb>");
        Relaunch();
        Assert.Equal("Best: 0.0m", Label("Highscore"));
    }

    [Fact]
    public void AnalyticsCountsDaysOnWakeAndTagsMinutesPerInterval()
    {
        // First active three days ago and last active yesterday, so this launch is a new day:
        // daysActive goes from 2 to 3 and daysSinceFirstActive is 3.
        Save(new AnalyticsDb { dateTimeFirstActive = DateTime.UtcNow.AddDays(-3), dateTimeLastActive = DateTime.UtcNow.AddDays(-1), secondsAppActive = 350f, usageAttributes = { daysActive = 2 } });
        Launch();
        AnalyticsDb db = OG.analyticsDb;
        Assert.Equal(3, db.usageAttributes.daysSinceFirstActive);
        Assert.Equal(3, db.usageAttributes.daysActive);

        OGAnalytics.Instance.EnableLogging(true);
        // With 350 seconds already saved, these 540 frames leave the total short of the next whole
        // minute. The next 60 frames reach 6 minutes and print the Minutes Spent event.
        Player.Frames(60 * 9);
        Assert.DoesNotContain("Minutes Spent", Printed());
        Player.Frames(60);
        Assert.Equal(6, db.customDimension.minutesSpent);
        Assert.Contains("event=[ Minutes Spent ]", Printed());

        Engine.SendApplicationPause(true);
        Relaunch();
        // A relaunch on the same day must not count another active day.
        Assert.Equal(3, OG.analyticsDb.usageAttributes.daysActive);
    }

    [Fact]
    public void AnalyticsSampleScriptHandlersUpdateTheDbAndTag()
    {
        Launch();
        OGAnalyticsSampleScript sample = new GameObject("Sample").AddComponent<OGAnalyticsSampleScript>();
        // InitBtnPressed runs before any handler, and the db is read from OGAnalytics.Instance
        // after it.
        sample.InitBtnPressed();
        AnalyticsDb db = OGAnalytics.Instance.db;

        sample.OnCharacterUnlocked();
        Assert.Equal(1, db.playerAttributes.charactersUnlocked);
        // OnGameEnded records score 1, highscore 1, character 3 and one retry. OnNewHighscore
        // raises the highscore to 6, which is tagged with the next bucket, 10.
        sample.OnGameEnded();
        Assert.Equal(1, db.gameAttributes.lastScore);
        Assert.Equal(1, db.playerAttributes.highscore);
        Assert.Equal(3, db.gameAttributes.lastCharacterUsed);
        Assert.Equal(1, db.playerAttributes.retries);
        sample.OnNewHighscore();
        Assert.Equal(6, db.playerAttributes.highscore);
        Assert.Contains("<Highscore Reached_10>", db.uniqueEventIds);
        sample.OnRatedUs();
        Assert.Contains("<Rated Us_", db.uniqueEventIds);
        sample.OnSharedResult();
        sample.OnSharedResult();
        sample.OnEnterHomeScreen();
        Assert.Contains("event=[ Character Unlocked ]", Printed());
        // Sharing twice still leaves a single Result Shared id.
        Assert.Single(db.uniqueEventIds.Split(','), id => id == "<Result Shared_>");
    }

    [Fact]
    public void UtilHelpersConvertMergeAndRoundUp()
    {
        // An empty dictionary yields null, not an empty string. Otherwise each entry becomes "[
        // key ] = value" followed by a newline.
        Assert.Null(OGUtil.ConvertDictionaryToString(new Dictionary<string, string>()));
        Assert.Equal("[ a ] = 1\n[ b ] = 2\n", OGUtil.ConvertDictionaryToString(new Dictionary<string, object> { { "a", 1 }, { "b", 2 } }));
        Assert.Contains("<ROUND9_GAME_LASTUSED>2</ROUND9_GAME_LASTUSED>", OGUtil.ConvertObjectToXmlString<GameDb>(new GameDb { ROUND9_GAME_LASTUSED = 2 }));
        Assert.Equal("3", OGUtil.ConvertObjectToDictionary(new AnalyticsDb.GameAttributes { lastScore = 3 })["lastScore"]);
        // A null field still gets its key, with the empty string as its value.
        Assert.Equal("", OGUtil.ConvertObjectToDictionary(new AnalyticsDb { uniqueEventIds = null })["uniqueEventIds"]);

        var me = new Dictionary<string, string> { { "a", "1" }, { "b", "1" } };
        // The null argument is skipped and later dictionaries win, so "b" ends as "3". The
        // receiver "me" is left unchanged.
        Dictionary<string, string> merged = me.MergeDictionaries<Dictionary<string, string>, string, string>(null, new Dictionary<string, string> { { "b", "2" } }, new Dictionary<string, string> { { "b", "3" } });
        Assert.Equal("3", merged["b"]);
        Assert.Equal("1", merged["a"]);
        Assert.Equal("1", me["b"]);

        // 12.3 rounds up to the next multiple of 5, giving 15. The test expects -3 to give 5.
        Assert.Equal(15, OGUtil.RoundUpToNearestNumber(12.3f, 5));
        Assert.Equal(5, OGUtil.RoundUpToNearestNumber(-3f, 5));
        // With a list of steps, 12 goes to the first step not below it, 50. A value of 120, above
        // every step, gives the last step, 100.
        Assert.Equal(50, OGUtil.RoundUpToNearestNumber(12f, new[] { 10, 50, 100 }));
        Assert.Equal(100, OGUtil.RoundUpToNearestNumber(120f, new[] { 10, 50, 100 }));
    }
}

/*
 * Xunit tests on the SceneTest base: each launches the built scene, drives it with Player inputs,
 * then checks saved OG.db fields, on-screen labels and console output read through Printed.
 * Between runs the tests set shop, level and save fields directly to reach the cases they need.
 * Printed clears what it returns, so calling it before an action leaves only that action's output
 * for the next check.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using talretec;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : SceneTest
{
    [Fact]
    public void ShopSavesLockStatesAndUnlocksReachableRidersSkippingSpecialOnes()
    {
        Launch();
        MileageSystemManager shop = Singleton<MileageSystemManager>.Instance;
        // On a fresh save, rider 0 is unlocked and riders 1 and 2 are locked.
        Assert.Equal("0_False 1_True 2_True ", OG.db.ROUND9_GAME_UNLOCKABLES);

        RideAndCrash(20);
        Assert.Equal("1m to unlock", Label("Unlockable"));
        Assert.True(Player.Button("btn_unlock").isDisabled);

        Player.Tap("btn_Retry");
        // With the mileage requirements cut to 0.1 and 0.2, one 60-frame ride reaches both riders.
        // The last rider unlocked becomes the last used, and analytics counts 2 unlocked.
        shop.m_shopItem[1].m_fMileageRequired = 0.1f;
        shop.m_shopItem[2].m_fMileageRequired = 0.2f;
        Player.Hold("btnTab_Right", 60);
        Player.Crash();
        Player.Frames(150);
        Assert.Equal("0_False 1_False 2_False ", OG.db.ROUND9_GAME_UNLOCKABLES);
        Assert.Equal(2, OG.db.ROUND9_GAME_LASTUSED);
        Assert.Equal(2, OG.analyticsDb.playerAttributes.charactersUnlocked);

        // Both riders are locked again and rider 1 is marked special, so only rider 2 unlocks.
        // Rider 1 stays locked, yet CanUnlockAnything reports false.
        OG.db.ROUND9_GAME_UNLOCKABLES = "0_False 1_True 2_True ";
        shop.m_shopItem[1].m_bIsSpecial = true;
        Player.Tap("btn_Retry");
        Player.Hold("btnTab_Right", 60);
        Player.Crash();
        Player.Frames(150);
        Assert.Equal("0_False 1_True 2_False ", OG.db.ROUND9_GAME_UNLOCKABLES);
        Assert.False(shop.CanUnlockAnything());

        Player.Tap("btn_Retry");
        // With nothing left to unlock, the result screen has no unlock button at all.
        Player.Crash();
        Player.Frames(150);
        Assert.Null(Player.Button("btn_unlock"));
    }

    [Fact]
    public void BestScoreOnlyRisesAndTheLeaderboardGetsItInTenths()
    {
        // The saved best of 500.5 beats a 30-frame ride, so it stays.
        Save(new GameDb { ROUND9_GAME_BEST_SCORE = 500.5f });
        Launch();
        RideAndCrash(30);
        Assert.Equal(500.5f, OG.db.ROUND9_GAME_BEST_SCORE);
        Assert.Equal("Best: 500.5m", Label("Best"));
        Assert.Equal("500.5", Label("Highscore"));

        Player.Tap("btn_home");
        // Clears earlier output so the next check sees only the leaderboard report, where 500.5 is
        // sent as 5005.
        Printed();
        Player.Tap("gameCenter_button");
        Assert.Contains("[leaderboard " + GPGSIds.leaderboard_highscore + "] best 5005", Printed());
    }

    [Fact]
    public void SpawnDrawsChunksByPlannedSlotAndBestScore()
    {
        Launch();
        LevelManager level = Singleton<LevelManager>.Instance;
        // Filling all 60 planned slots with DIFF_UP_SET_1 limits draws to chunks 4 and 5, and a
        // best score of 10 adds chunk 6.
        level.m_diffLevels = Enumerable.Repeat(LevelManager.EditorDifficulties.DIFF_UP_SET_1, 60).ToArray();

        Assert.Equal(new[] { 4, 5 }, Spawned(level, 60));
        OG.db.ROUND9_GAME_BEST_SCORE = 10f;
        Assert.Equal(new[] { 4, 5, 6 }, Spawned(level, 60));
        level.m_diffLevels = new LevelManager.EditorDifficulties[0];
        Assert.Equal(Enumerable.Range(1, 9), Spawned(level, 120));
        Assert.Equal(0, level.m_nSpawnCount);
    }

    /// <summary>The chunk indexes drawn after the start piece, from a reset level.</summary>
    private static IEnumerable<int> Spawned(LevelManager level, int count)
    {
        // Resetting first makes every call count from the start piece.
        level.Reset();
        var drawn = new SortedSet<int>();
        for (int i = 0; i < count; i++)
        {
            level.Spawn();
            // The chunk index is the single character at position 5 of the chunk's name, so only
            // indexes 0 to 9 can be read.
            drawn.Add(int.Parse(level.m_chunkLastSpawned.name.Substring(5, 1)));
        }
        // The scene must hold exactly one chunk per spawn, so Reset has to remove chunks left by
        // earlier calls.
        Assert.Equal(count, Object.FindObjectsOfType<R9_Chunk>().Length);
        // Index 0 is the start piece, so it is dropped.
        drawn.Remove(0);
        return drawn;
    }

    [Fact]
    public void AnalyticsTagsOnceByIdMergesAttributesAndGuardsItsLimits()
    {
        Launch();
        OGAnalytics analytics = OGAnalytics.Instance;
        analytics.EnableLogging(true);
        Printed();

        // "a" with "10" and "a" with "1" are different ids. The repeated "1" is refused and logged
        // as "Tag not performed".
        analytics.TagEventOnlyOnce("a", "10");
        analytics.TagEventOnlyOnce("a", "1");
        analytics.TagEventOnlyOnce("a", "1");
        Assert.Equal("<a_10>,<a_1>,", analytics.db.uniqueEventIds);
        string printed = Printed();
        // The number of split pieces minus one counts the matches, here 2.
        Assert.Equal(2, printed.Split("event=[ a (once) ]").Length - 1);
        Assert.Contains("Tag not performed", printed);

        analytics.TagEvent("x", new Dictionary<string, string> { { "highscore", "999" } });
        printed = Printed();
        Assert.Contains("[ highscore ] = 999", printed);
        // The stored attribute daysActive is merged into the caller's attributes.
        Assert.Contains("[ daysActive ] = 1", printed);
        Assert.DoesNotContain("> 50", printed);
        // 50 caller keys plus the merged attributes go over the limit.
        analytics.TagEvent("x", Enumerable.Range(0, 50).ToDictionary(i => "k" + i, i => "v"));
        Assert.Contains("Total Attributes > 50", Printed());

        analytics.SetCustomDimension(0, "5");
        Assert.Contains("Failed to SetCustomDimension", Printed());
    }

    [Fact]
    public void DatastoreCachesModelsAndReadsAndDeletesTheirFiles()
    {
        Launch();
        OGDatastore store = Singleton<OGDatastore>.Instance;
        // Nothing has been saved yet. GetModel returns the cached instance.
        Assert.Null(store.ReadAllModelsFromDiskAsXmlString());
        Assert.Same(store.gameDb, store.GetModel<GameDb>());

        OG.db.ROUND9_GAME_LASTUSED = 2;
        store.SaveAllModelsToDisk();
        Assert.Contains("<ROUND9_GAME_LASTUSED>2<", store.ReadModelFromDiskAsXmlString<GameDb>());
        Assert.Contains("<AnalyticsDb", store.ReadAllModelsFromDiskAsXmlString());

        // Deleting the GameDb file keeps the cached model.
        store.DeleteModelFromDisk<GameDb>();
        Assert.Null(store.ReadModelFromDiskAsXmlString<GameDb>());
        Assert.Same(OG.db, store.gameDb);

        // Deleting all models removes the folder and replaces the cached model with a fresh one.
        store.DeleteAllModelsFromDisk();
        Assert.False(Directory.Exists(SaveFolder));
        Assert.NotSame(OG.db, store.gameDb);
        Assert.Equal(0, store.gameDb.ROUND9_GAME_LASTUSED);
    }
}

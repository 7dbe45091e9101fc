using System;

/// <summary>
/// The Ids identifying Google Play resources associated with this game, as
/// defined through the Play Games Console.
/// </summary>
public static class GPGSIds
{

    // leaderboard_highscore
    public const string leaderboard_highscore = "YOUR_LEADERBOARD_ID";
}

using System;

/// <summary>
/// The analytics model, written by OGDatastore as XML. Every field of the attribute groups becomes
/// an event attribute through OGUtil.ConvertObjectToDictionary, so none may be null.
/// </summary>
public class AnalyticsDb
{
    public DateTime dateTimeFirstActive = DateTime.UtcNow;
    public DateTime dateTimeLastActive;
    public float secondsAppActive;
    public string uniqueEventIds = string.Empty;

    public UsageAttributes usageAttributes = new UsageAttributes();
    public CustomDimension customDimension = new CustomDimension();
    public PlayerAttributes playerAttributes = new PlayerAttributes();
    public GameAttributes gameAttributes = new GameAttributes();

    public class UsageAttributes
    {
        public int daysSinceFirstActive;
        public int daysActive;
        public int minutesSpent;

        /// <summary>
        /// Minutes in steps of five, so "Minutes Spent" is tagged once per five minutes.
        /// </summary>
        public int minutesSpentIntervaled()
        {
            return OGUtil.RoundUpToNearestNumber(minutesSpent, 5);
        }
    }

    public class CustomDimension
    {
        public int minutesSpent;

        public int minutesSpentIntervaled()
        {
            return OGUtil.RoundUpToNearestNumber(minutesSpent, 5);
        }
    }

    public class PlayerAttributes
    {
        public int charactersUnlocked;
        public int highscore;
        public int retries;

        /// <summary>
        /// The highscore (tenths of a metre) rounded up to the next threshold, so "Highscore
        /// Reached" is tagged once per threshold.
        /// </summary>
        public int highscoreIntervaled()
        {
            return OGUtil.RoundUpToNearestNumber(highscore, new int[] { 10, 50, 100, 250, 500, 1000 });
        }
    }

    public class GameAttributes
    {
        public int lastScore;
        public int lastCharacterUsed;
        public bool lastIsNewHighscore;
    }
}

/// <summary>
/// The game's saved model, written by OGDatastore as XML.
/// </summary>
public class GameDb
{
    public int dbDsVersion;
    public float playTime;
    public float totalPlayTime;
    public bool showInterstitialAD;

    public float ROUND9_GAME_BEST_SCORE;
    /// <summary>
    /// Empty until the shop first saves its lock states (MileageSystemManager.LoadShop).
    /// </summary>
    public string ROUND9_GAME_UNLOCKABLES = string.Empty;
    public int ROUND9_GAME_LASTUSED;
    public bool ROUND9_BGM_TOGGLE = true;
    public bool ROUND9_SFX_TOGGLE = true;
}

/// <summary>
/// Holds app-wide settings: identifiers, store and share link strings, ad placement ids and refresh
/// intervals in seconds, analytics event and screen names, and a share message. The const members
/// are compiled into calling code. The static readonly and plain static members are read at run
/// time, and the plain static ones, such as the app keys, can be reassigned. SocialShareMsg is a
/// composite format string whose {0} takes the distance, e.g. through string.Format. The event and
/// screen names match the nested copies in the sample script.
/// </summary>
public static class OGConstant {

    // Global Constants
    public const string AndroidPackageName = "com.rentelor.unicycle";
    public const string AppleAppId = "998274300";
    public const string AppDisplayName = "One Wheel";
    public const string AppVersion = "1.0";
    public const string AppstoreAppName = "One Wheel";
    public const int BuildNumber = 1;
    public const string BundleId = "com.rentelor.unicycle";
    public const int GameFps = 60;
    public const string OGServerHostName = "http://gameserver.example";
    public const string Sku = "unicycle";

    // App Specific Constants
    public static readonly int AppDsVersion = 1;

    public static readonly string DeepLinkScheme = "comrentelorunicycle";
    public static readonly string GooglePlayLinkForAndroidDevice = "market://details?id=com.rentelor.unicycle";
    public static readonly string GooglePlayLinkForWeb = "https://play.google.com/store/apps/details?id=com.rentelor.unicycle";
    public static readonly string ItunesLinkForIOSDevice = "itms-apps://itunes.apple.com/us/app/id998274300?mt=8";
    public static readonly string ItunesLinkForWeb = "https://itunes.apple.com/us/app/id998274300?mt=8";

    public static string LocalyticsAndroidAppKey = "YOUR_LOCALYTICS_ANDROID_APP_KEY";
    public static string LocalyticsIosAppKey = "YOUR_LOCALYTICS_IOS_APP_KEY";
    public static string MatAdvertiserId = "YOUR_MAT_ADVERTISER_ID";
    public static string MatConversionKey = "YOUR_MAT_CONVERSION_KEY";

    public static readonly int CrossSellFullAdIntervalInSecs = 120;

    // MMedia
    public const string MMediaAdAndroidBannerApId = "YOUR_MMEDIA_ANDROID_BANNER_APID";
    public const string MMediaAdAndroidInterstitialApId = "YOUR_MMEDIA_ANDROID_INTERSTITIAL_APID";
    public const string MMediaAdAndroidRectangleApId = "YOUR_MMEDIA_ANDROID_RECTANGLE_APID";
    public const string MMediaAdIOSBannerApId = "YOUR_MMEDIA_IOS_BANNER_APID";
    public const string MMediaAdIOSInterstitialApId = "YOUR_MMEDIA_IOS_INTERSTITIAL_APID";
    public const string MMediaAdIOSRectangleApId = "YOUR_MMEDIA_IOS_RECTANGLE_APID";
    public static readonly int MMediaBannerAutoRefreshIntervalInSeconds = 45;
    public static readonly int MMediaSecondsBeforeNextBannerRefresh = 45;
    public static readonly int MMediaSecondsBeforeNextInterstitial = 90;

    // Analytics - Events
    public const string EventCharacterUnlocked = "Character Unlocked";
    public const string EventCrossSellAdClicked = "CrossSell Ad Clicked";
    public const string EventGameEnded = "Game Ended";
    public const string EventHighscoreReached = "Highscore Reached";
    public const string EventRatedUs = "Rated Us";
    public const string EventResultShared = "Result Shared";
    // Analytics - Screens
    public const string ScreenCharacterShop = "Character Shop";
    public const string ScreenHome = "Home";
    public const string ScreenInGame = "In Game";
    public const string ScreenResult = "Result";

    public const string SocialShareLink = "http://share.example/app";
    public const string FacebookPageLink = "http://facebook.example/page";
    public const string SocialShareMsg = "Keep Calm and Unicycle On! Beat my distance of {0} in One Wheel! #RentelorStudio";


}

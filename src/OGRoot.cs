using System;
using UnityEngine;

public class OGRoot : Singleton<OGRoot>
{
    public static bool enableGameLogs = false;

    private long frameCount = 0;

    private bool isPaused = false;

    // ------------
    // MonoBehaviour
    //

    private void Awake()
    {
        enableGameLogs = false;

        // Datastores
        Singleton<OGDatastore>.Instance.gameDb.playTime = 0f;
        Singleton<OGDatastore>.Instance.EnableLogging(false);

        OG.db = Singleton<OGDatastore>.Instance.gameDb;
        // A stored version of 0 is raised by one per pass until it reaches the app version; any
        // other lower version is raised to the app version and the loop stops. For example, with
        // an app version of 3, a stored 0 ends at 3 and so does a stored 2.
        while (OG.db.dbDsVersion < OGConstant.AppDsVersion)
        {
            if (OG.db.dbDsVersion != 0)
            {
                OG.db.dbDsVersion = OGConstant.AppDsVersion;
                continue;
            }

            OG.db.dbDsVersion++;
        }

        // Analytics
        OGAnalytics.Instance.EnableLogging(false);
        OGAnalytics.Instance.InitLocalytics(OGConstant.LocalyticsIosAppKey);
        OG.analyticsDb = OGAnalytics.Instance.db;

        OGAnalytics.Instance.SetCustomDimension(0, Convert.ToString(OG.analyticsDb.customDimension.minutesSpentIntervaled()));
        OGAnalytics.Instance.StartSession();
        OGAnalytics.Instance.TagScreen("Home");

        // Device configuration
        Application.targetFrameRate = OGConstant.GameFps;
    }

    public void HomeScreen_OnEnter()
    {

    }

    // -----------
    // MMediaHelper
    //
    public void OnAdClicked()
    {
    }

    public void OnAdClosed()
    {
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
        }
    }

    private void OnBannerClickedLeavingApp()
    {
        Debug.Log("OGMmediaAdSample. <<<<<<<<-- OnBannerClickedLeavingApp()");
        this.isPaused = true;
    }

    private void OnBannerClickedReturningToApp()
    {
        Debug.Log("OGMmediaAdSample. <<<<<<<<-- OnBannerClickedReturningToApp()");
        this.isPaused = false;
    }

    public void OnEnter_HomeScreen()
    {

    }

    private void OnInterstitialCloseFullPageAd()
    {

    }

    private void OnInterstitialShowFullPageAd()
    {

    }

    public void ResultScreen_OnEnter()
    {
        if (!Singleton<OGDatastore>.Instance.gameDb.showInterstitialAD)
        {
            // Turns the stored start time into the time elapsed. For example, a stored 0 and
            // Time.time at 95 give a play time of 95 seconds, which is added to the total.
            Singleton<OGDatastore>.Instance.gameDb.playTime = Time.time - Singleton<OGDatastore>.Instance.gameDb.playTime;
            Singleton<OGDatastore>.Instance.gameDb.totalPlayTime += Singleton<OGDatastore>.Instance.gameDb.playTime;
        }

        // Runs as a coroutine, so this relies on this component being active.
        Singleton<OGDatastore>.Instance.SaveAllModelsToDisk();
    }

    private void Start()
    {

    }
}

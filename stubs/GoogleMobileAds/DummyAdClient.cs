// Stand-in for the Google Mobile Ads plugin's platform client (not its code): an ad client for
// the mobile ads, banner and interstitial interfaces. A request is filled at once unless a test
// has set FailNextRequest; nothing is drawn; showing a loaded ad raises opening, then closed.
using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    public class DummyAdClient : IMobileAdsClient, IBannerClient, IInterstitialClient
    {
        public static bool FailNextRequest;

        private string m_sAdUnitId;
        private bool m_isLoaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void Initialize(string appId)
        {
        }

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            m_sAdUnitId = adUnitId;
        }

        public void CreateBannerView(string adUnitId, AdSize adSize, int x, int y)
        {
            m_sAdUnitId = adUnitId;
        }

        public void CreateInterstitialAd(string adUnitId)
        {
            m_sAdUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            // Both load events fire inside this call, before LoadAd returns. The plugin's real
            // clients raise them later, once the ad request is answered.
            m_isLoaded = !FailNextRequest;
            FailNextRequest = false;
            if (m_isLoaded)
            {
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
            }
        }

        public bool IsLoaded()
        {
            return m_isLoaded;
        }

        public void ShowBannerView()
        {
            if (m_isLoaded)
            {
                Debug.Log("[ad] banner " + m_sAdUnitId);
            }
        }

        public void HideBannerView()
        {
        }

        public void DestroyBannerView()
        {
        }

        public void ShowInterstitial()
        {
            if (!m_isLoaded)
            {
                return;
            }
            m_isLoaded = false;
            Debug.Log("[ad] video " + m_sAdUnitId);
            // Closed follows opening at once here, whereas a real interstitial closes only when
            // the user dismisses it.
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void DestroyInterstitial()
        {
        }
    }
}

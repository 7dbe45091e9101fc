using System;
using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

namespace talretec
{
	/// <summary>
	/// The banner shown once a run starts, and the video ad behind Continue: when it closes the run
	/// goes on and the next one is asked for.
	/// </summary>
	public class ADSController : Singleton<ADSController>
	{
		public string m_sAppId = "YOUR_ADMOB_APP_ID";
		public string m_sBannerId = "YOUR_ADMOB_BANNER_ID";
		public string m_sVideoId = "YOUR_ADMOB_VIDEO_ID";

		private IBannerClient m_banner;
		private IInterstitialClient m_video;

		void Awake()
		{
			IMobileAdsClient mobileAds = new DummyAdClient();
			mobileAds.Initialize(m_sAppId);

			m_banner = new DummyAdClient();
			m_banner.CreateBannerView(m_sBannerId, AdSize.Banner, AdPosition.Bottom);

			m_video = new DummyAdClient();
			m_video.CreateInterstitialAd(m_sVideoId);
			m_video.OnAdClosed += OnVideoClosed;
			m_video.LoadAd(new AdRequest());
		}

		public void ShowBannerAds()
		{
			m_banner.LoadAd(new AdRequest());
			m_banner.ShowBannerView();
		}

		public bool isADSReady()
		{
			return m_video.IsLoaded();
		}

		public void ShowVideoAds()
		{
			m_video.ShowInterstitial();
		}

		private void OnVideoClosed(object sender, EventArgs args)
		{
			OMainGameScene.Instance.ContinuePlay();
			m_video.LoadAd(new AdRequest());
		}
	}
}

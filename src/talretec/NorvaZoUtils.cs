using UnityEngine;
using GooglePlayGames;

namespace talretec
{
	/// <summary>
	/// Social calls of the game: sign-in and the highscore leaderboard, sharing the best distance,
	/// and the store and Facebook pages.
	/// </summary>
	public class NorvaZoUtils : Singleton<NorvaZoUtils>
	{
		public void SocialLogin()
		{
			PlayGamesPlatform.Instance.Authenticate(success => Debug.Log("NorvaZoUtils.SocialLogin() :: signed in = " + success));
		}

		public void ShowLeaderBoard()
		{
			if (PlayGamesPlatform.Instance.IsAuthenticated())
			{
				PlayGamesPlatform.Instance.ShowLeaderboardUI(GPGSIds.leaderboard_highscore);
			}
			else
			{
				SocialLogin();
			}
		}

		public void ReportScoreImmediately(long score)
		{
			if (PlayGamesPlatform.Instance.IsAuthenticated())
			{
				PlayGamesPlatform.Instance.ReportScore(score, GPGSIds.leaderboard_highscore, success => { });
			}
		}

		/// <summary>
		/// Shares the best distance as the Best labels show it, e.g. "12.3m".
		/// </summary>
		public void Share()
		{
			string distance = Singleton<OGDatastore>.Instance.gameDb.ROUND9_GAME_BEST_SCORE.ToString("F1") + "m";
			ShareSheet.Share(string.Format(OGConstant.SocialShareMsg, distance), OGConstant.SocialShareLink);
		}

		public void Rate()
		{
			Application.OpenURL(OGConstant.GooglePlayLinkForAndroidDevice);
		}

		public void OpenNorvaZoFacebookPage()
		{
			Application.OpenURL(OGConstant.FacebookPageLink);
		}
	}
}

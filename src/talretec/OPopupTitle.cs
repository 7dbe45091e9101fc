/*
 * Runs the title popup. Start logs into the social service, loads the saved music and sound flags
 * into both toggles and the audio manager, starts music if it is enabled, and slides the title
 * widgets into place with iTween. OnButtonUp matches released buttons by id to start a run, step
 * the character index, open the About popup, change audio settings, or call the rating, sharing,
 * page and leaderboard helpers. Starting a run rebuilds the scene the same way the pause menu's
 * retry does and also records the selected character index.
 */
using UnityEngine;

namespace talretec {
    public class OPopupTitle : OPopupScene
    {
        /// <summary>
        /// Each GameObject below is paired with a Transform marking where Start's tween moves it.
        /// The pairing is by name; for example, bgmButton goes to musicButtonPos.
        /// </summary>
        public OSpriteToggleButton toggleBgm;
        public OSpriteToggleButton toggleSfx;
        public GameObject blackground;
        public Transform blackgroundPos;
        public GameObject gameCenterButton;
        public Transform gameCenterButtonPos;
        public GameObject rateButton;
        public Transform rateButtonPos;
        public GameObject shareButton;
        public Transform shareButtonPos;
        public GameObject noAdsButton;
        public Transform noAdsButtonPos;
        public GameObject bgmButton;
        public Transform musicButtonPos;
        public GameObject btn_Start;
        public Transform btnStartPos;
        public GameObject nameLogo;
        public Transform namePos;
        public GameObject labelIsUnlocked;
        public Transform unlockPos;
        public GameObject btnleft;
        public Transform btnleftPos;
        public GameObject btnright;
        public Transform btnrightPos;

        public override void OnButtonUp(OButton button)
        {
            if (button.m_buttonId == "btn_Start")
            {
                // Showing the banner ad is part of starting a run here; the pause menu's retry
                // path does not do this.
                ADSController.Instance.ShowBannerAds();
                Singleton<OGAnalytics>.Instance.TagScreen("In Game");
                Singleton<LevelManager>.Instance.m_goScore.SetActive(true);

                OMainGameScene.Instance.Reset();
                Singleton<OGameMgr>.Instance.HidePopup();
                Singleton<CharacterController>.Instance.Reset();
                Singleton<CharacterController>.Instance.gameObject.SetActive(true);
                Singleton<CharacterController>.Instance.SetGravity(true);
                Singleton<LevelManager>.Instance.Reset();
                // Five level pieces and two background pieces are spawned after
                // LevelManager.Reset, so the new run opens with them in place.
                for (int i = 0; i < 5; ++i)
                {
                    Singleton<LevelManager>.Instance.Spawn();
                }
                for (int i = 0; i < 2; ++i)
                {
                    Singleton<BackgroundManager>.Instance.Spawn(BackgroundManager.EnumBGLayer.LAYER_1);
                }
                
                OMainGameScene.Instance.m_goRootAll.SetActive(true);

                // Stores MileageSystemManager's current character index, as stepped by the left
                // and right buttons, as the last-used value when the run begins.
                Singleton<OGDatastore>.Instance.gameDb.ROUND9_GAME_LASTUSED = Singleton<MileageSystemManager>.Instance.m_nCharIndex;
            }

            // These two ids use hyphens while the others use underscores; each must match the
            // button's m_buttonId exactly.
            if (button.m_buttonId == "btn-left")
            {
                Singleton<MileageSystemManager>.Instance.Prev();
            }

            if (button.m_buttonId == "btn-right")
            {
                Singleton<MileageSystemManager>.Instance.Next();
            }

            // Opens About on top; its home and Escape handlers lead back to a fresh title popup.
            if (button.m_buttonId == "btn_info")
            {
                Singleton<OGameMgr>.Instance.ShowPopup("OPopupAbout");
            }

            if (button.m_buttonId == "btn_sfx")
            {
                Singleton<OAudioMgr>.Instance.SetEnabledSFX(toggleSfx.m_isToggled);
                Singleton<OGDatastore>.Instance.gameDb.ROUND9_SFX_TOGGLE = toggleSfx.m_isToggled;
                Debug.Log("SFX: " + toggleSfx.m_isToggled);
            }

            if (button.m_buttonId == "btn_bgm")
            {
                Singleton<OAudioMgr>.Instance.SetEnabledBGM(toggleBgm.m_isToggled);
                Singleton<OGDatastore>.Instance.gameDb.ROUND9_BGM_TOGGLE = toggleBgm.m_isToggled;

                if (toggleBgm.m_isToggled)
                {
                    OMainGameScene.Instance.PlayBGM();
                }
                
                Debug.Log("BGM: " + toggleBgm.m_isToggled);
            }

            if (button.m_buttonId == "fb_button")
            {
                NorvaZoUtils.Instance.OpenNorvaZoFacebookPage();
            }

            if (button.m_buttonId == "rate_button")
            {
                NorvaZoUtils.Instance.Rate();
            }

            if (button.m_buttonId == "share_button")
            {
                NorvaZoUtils.Instance.Share();
            }

            if (button.m_buttonId == "gameCenter_button")
            {
                NorvaZoUtils.Instance.ShowLeaderBoard();
            }
        }

        /// <summary>
        /// Escape is ignored on the title screen, so the key never closes this popup.
        /// </summary>
        public override void OnKeycodeEscape()
        {
        }

        // Use this for initialization
        void Start()
        {
            NorvaZoUtils.Instance.SocialLogin();
            // The toggles are set from saved flags first, then their m_isToggled is read back to
            // configure the audio manager, so the buttons and the audio start in agreement.
            toggleBgm.Toggle(Singleton<OGDatastore>.Instance.gameDb.ROUND9_BGM_TOGGLE);
            toggleSfx.Toggle(Singleton<OGDatastore>.Instance.gameDb.ROUND9_SFX_TOGGLE);
            Singleton<OAudioMgr>.Instance.SetEnabledBGM(toggleBgm.m_isToggled);
            Singleton<OAudioMgr>.Instance.SetEnabledSFX(toggleSfx.m_isToggled);

            if (toggleBgm.m_isToggled)
            {
                OMainGameScene.Instance.PlayBGM();
            }
            
            // All eleven widgets ease from their scene positions to their target transforms over
            // the same 0.4 seconds with easeOutExpo, so they arrive together. The position
            // argument is each target's world position.
            float time = 0.4f;
            iTween.MoveTo(blackground, iTween.Hash("easeType", iTween.EaseType.easeOutExpo, "position", blackgroundPos.position, "time", time));
            iTween.MoveTo(labelIsUnlocked, iTween.Hash("easeType", iTween.EaseType.easeOutExpo, "position", unlockPos.position, "time", time));
            iTween.MoveTo(btnleft, iTween.Hash("easeType", iTween.EaseType.easeOutExpo, "position", btnleftPos.position, "time", time));
            iTween.MoveTo(btnright, iTween.Hash("easeType", iTween.EaseType.easeOutExpo, "position", btnrightPos.position, "time", time));
            iTween.MoveTo(btn_Start, iTween.Hash("easeType", iTween.EaseType.easeOutExpo, "position", btnStartPos.position, "time", time));
            iTween.MoveTo(nameLogo, iTween.Hash("easeType", iTween.EaseType.easeOutExpo, "position", namePos.position, "time", time));
            iTween.MoveTo(gameCenterButton, iTween.Hash("easeType", iTween.EaseType.easeOutExpo, "position", gameCenterButtonPos.position, "time", time));
            iTween.MoveTo(rateButton, iTween.Hash("easeType", iTween.EaseType.easeOutExpo, "position", rateButtonPos.position, "time", time));
            iTween.MoveTo(shareButton, iTween.Hash("easeType", iTween.EaseType.easeOutExpo, "position", shareButtonPos.position, "time", time));
            iTween.MoveTo(noAdsButton, iTween.Hash("easeType", iTween.EaseType.easeOutExpo, "position", noAdsButtonPos.position, "time", time));
            iTween.MoveTo(bgmButton, iTween.Hash("easeType", iTween.EaseType.easeOutExpo, "position", musicButtonPos.position, "time", time));
        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}

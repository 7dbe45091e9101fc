/*
 * Drives the pause popup by matching each released button's id string. Retry restarts a run in
 * place, home tears the run down and returns to the title popup, the audio toggles apply and store
 * settings, and resume closes the popup. Every path that leaves the popup sets Time.timeScale back
 * to 1. Start copies the stored flags into the two toggles so they match saved settings.
 */
using UnityEngine;

namespace talretec
{
    public class OPopupPauseMenu : OPopupScene
    {
        /// <summary>
        /// Their m_isToggled value is what gets applied and saved; Start dereferences both without
        /// a null check.
        /// </summary>
        public OSpriteToggleButton toggleBgm;
        public OSpriteToggleButton toggleSfx;
        public override void OnButtonUp(OButton button)
        {
            if (button.m_buttonId == "btn_Retry")
            {
                Singleton<OGAnalytics>.Instance.TagScreen("In Game");
                Singleton<LevelManager>.Instance.m_goScore.SetActive(true);

                // The run is reset before gravity is switched on and the level is rebuilt, so the
                // restarted run begins from the reset state.
                OMainGameScene.Instance.Reset();
                Singleton<OGameMgr>.Instance.HidePopup();
                Singleton<CharacterController>.Instance.Reset();
                Singleton<CharacterController>.Instance.gameObject.SetActive(true);
                
                Singleton<CharacterController>.Instance.SetGravity(true);
                Singleton<LevelManager>.Instance.Reset();
                // Five level pieces and two background-layer pieces are spawned after
                // LevelManager.Reset, so the restarted run opens with them already placed.
                for (int i = 0; i < 5; ++i)
                {
                    Singleton<LevelManager>.Instance.Spawn();
                }
                for (int i = 0; i < 2; ++i)
                {
                    Singleton<BackgroundManager>.Instance.Spawn(BackgroundManager.EnumBGLayer.LAYER_1);
                }
                
                OMainGameScene.Instance.m_goRootAll.SetActive(true);

                Time.timeScale = 1f;
            }

            if (button.m_buttonId == "btn_home")
            {
                Singleton<OGAnalytics>.Instance.TagScreen("Home");
                // Unlike the About popup's home path, this one also tags analytics, notifies the
                // root object, resets the time scale and reapplies the audio settings.
                Singleton<OGRoot>.Instance.OnEnter_HomeScreen();
                
                Singleton<LevelManager>.Instance.m_labelScore.gameObject.SetActive(true);
                Singleton<OGameMgr>.Instance.HidePopup();
                OMainGameScene.Instance.Reset();
                Singleton<CharacterController>.Instance.Reset();

                Singleton<LevelManager>.Instance.Reset();

                Singleton<CharacterController>.Instance.SetGravity(false);
                Singleton<CharacterController>.Instance.IsGameOver = true;

                Singleton<OGameMgr>.Instance.ShowPopup("OPopupTitle");
                
                OMainGameScene.Instance.m_tDummyUniRoot.localPosition = Vector2.zero;
                Singleton<CharacterController>.Instance.m_bStartScreen = true;

                Singleton<LevelManager>.Instance.m_goScore.SetActive(false);

                Time.timeScale = 1f;

                OMainGameScene.Instance.SetBGMSFX();
            }

            if (button.m_buttonId == "btn_sfx")
            {
                // Applies the toggle's current state to the audio manager and stores it, so Start
                // can restore it the next time the popup opens.
                Singleton<OAudioMgr>.Instance.SetEnabledSFX(toggleSfx.m_isToggled);
                Singleton<OGDatastore>.Instance.gameDb.ROUND9_SFX_TOGGLE = toggleSfx.m_isToggled;
                Debug.Log("SFX: " + toggleSfx.m_isToggled);
            }

            if (button.m_buttonId == "btn_bgm")
            {
                Singleton<OAudioMgr>.Instance.SetEnabledBGM(toggleBgm.m_isToggled);
                Singleton<OGDatastore>.Instance.gameDb.ROUND9_BGM_TOGGLE = toggleBgm.m_isToggled;

                // Only turning music on starts playback; turning it off relies on SetEnabledBGM
                // alone.
                if (toggleBgm.m_isToggled)
                {
                    OMainGameScene.Instance.PlayBGM();
                }

                Debug.Log("BGM: " + toggleBgm.m_isToggled);
            }

            if (button.m_buttonId == "btn_resume")
            {
                // Clears the paused flag and restores normal time before hiding the popup and
                // showing the game root again.
                Singleton<OGameMgr>.Instance.SetPaused(false);
                Time.timeScale = 1f;

                Singleton<OGameMgr>.Instance.HidePopup();
                
                OMainGameScene.Instance.m_goRootAll.SetActive(true);
            }
        }

        /// <summary>
        /// Escape acts like resume, except that it does not call SetPaused(false).
        /// </summary>
        public override void OnKeycodeEscape()
        {
            Singleton<OGameMgr>.Instance.HidePopup();

            Time.timeScale = 1f;

            OMainGameScene.Instance.m_goRootAll.SetActive(true);
        }

        // Use this for initialization
        void Start()
        {
            toggleBgm.Toggle(Singleton<OGDatastore>.Instance.gameDb.ROUND9_BGM_TOGGLE);
            toggleSfx.Toggle(Singleton<OGDatastore>.Instance.gameDb.ROUND9_SFX_TOGGLE);
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}

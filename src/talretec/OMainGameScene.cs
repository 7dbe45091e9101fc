/*
 * Routes input and button events for the main scene and moves it between title, play, pause and
 * game over by resetting other singletons in a fixed order. Unlock and retry share one restart:
 * rider refresh, score shown, touch state cleared, character reset with gravity on, level reset,
 * five chunks and two background layers spawned, then the play root shown. ContinuePlay keeps the
 * current track and calls Continue instead. Start leaves the title popup up, with gravity off and
 * the play root hidden.
 */
using UnityEngine;

namespace talretec
{
	public class OMainGameScene : OGameScene
	{
		public static OMainGameScene Instance;
		bool isPaused;
		public AudioClip m_BGM;
		public OButton m_btnRight;
		public GameObject m_goRootAll;
		public OSpriteToggleButton m_menuToggleBgm;
		public OSpriteToggleButton m_menuToggleSfx;
		public OSpriteToggleButton m_pauseToggleBgm;
		public OSpriteToggleButton m_pauseToggleSfx;

		public Transform m_tDummyUniRoot;
		public Vector2 m_vLastTouchPosition = Vector2.zero;
		public Vector2 m_vRelativeTouchPosition = Vector2.zero;

		private void LateUpdate()
		{
			if (!Singleton<CharacterController>.Instance.IsGameOver)
			{
				UpdateTouchSpriteDown();
			}
		}

		public override void OnButtonDown(OButton button)
		{
			// Tabs set a direction only on press; the per-frame touch check clears m_fDir once no
			// touch remains.
			if (button.m_buttonId == "btnTab_Left" || button.m_buttonId == "btnTab_Right")
			{
				if (button.m_buttonId == "btnTab_Left")
				{
					Singleton<CharacterController>.Instance.UpdateGoDirection(true);
				}
				if (button.m_buttonId == "btnTab_Right")
				{
					Singleton<CharacterController>.Instance.UpdateGoDirection(false);
				}
			}
		}

		public override void OnButtonUp(OButton button)
		{
			// Pause is refused while a popup is open, after game over, or while
			// m_seat.m_bGameOverPlaying is set.
			if (button.m_buttonId == "btn_pause" && !Singleton<OGameMgr>.Instance.IsPopupVisible() && !Singleton<CharacterController>.Instance.IsGameOver && !Singleton<CharacterController>.Instance.m_seat.m_bGameOverPlaying)
			{
				Singleton<OGameMgr>.Instance.SetPaused(true);
			}
			// Both btn_rateus checks fire on the same release: this one tags the event, and the
			// later one calls Rate.
			if (button.m_buttonId == "btn_rateus" && button.gameObject.active)
			{
				Singleton<OGAnalytics>.Instance.TagEventOnlyOnce("Rated Us", null, null, true);
			}
			
			if (button.m_buttonId == "btn_unlock" && button.gameObject.active)
			{
				if (!button.gameObject.activeSelf) return;
				// Switches to the newly unlocked rider before the Reset below refreshes the
				// screen.
				Singleton<MileageSystemManager>.Instance.ActivateUnlocked();
				Singleton<MileageSystemManager>.Instance.Reset();
				Singleton<LevelManager>.Instance.m_goScore.SetActive(true);
				Instance.Reset();
				Singleton<CharacterController>.Instance.Reset();
				Singleton<CharacterController>.Instance.gameObject.SetActive(true);
				Singleton<CharacterController>.Instance.SetGravity(true);
				
				// Level reset empties the chain, so the first of the five Spawn calls places the
				// start chunk.
				Singleton<LevelManager>.Instance.Reset();
				for (int i = 0; i < 5; i++)
				{
					Singleton<LevelManager>.Instance.Spawn();
				}
				for (int j = 0;j < 2; j++)
				{
					Singleton<BackgroundManager>.Instance.Spawn(BackgroundManager.EnumBGLayer.LAYER_1);
				}
				Instance.m_goRootAll.SetActive(true);
			}

			if (button.m_buttonId == "btn_share" && button.gameObject.active)
			{
				NorvaZoUtils.Instance.Share();
			}
			if (button.m_buttonId == "btn_fb" && button.gameObject.active)
			{
				NorvaZoUtils.Instance.OpenNorvaZoFacebookPage();
			}
			
			if (button.m_buttonId == "btn_rateus" && button.gameObject.active)
			{
				NorvaZoUtils.Instance.Rate();
			}
			if (button.m_buttonId == "btn_Retry" && button.gameObject.active)
			{
				OG.analyticsDb.playerAttributes.retries++;
				Singleton<OGAnalytics>.Instance.TagScreen("In Game");
				Singleton<MileageSystemManager>.Instance.Reset();
				Singleton<LevelManager>.Instance.m_goScore.SetActive(true);
				Instance.Reset();
				Singleton<CharacterController>.Instance.Reset();
				Singleton<CharacterController>.Instance.gameObject.SetActive(true);
				Singleton<CharacterController>.Instance.SetGravity(true);
				
				Singleton<LevelManager>.Instance.Reset();
				for (int i = 0; i < 5; i++)
				{
					Singleton<LevelManager>.Instance.Spawn();
				}
				for (int j = 0;j < 2; j++)
				{
					Singleton<BackgroundManager>.Instance.Spawn(BackgroundManager.EnumBGLayer.LAYER_1);
				}
				Instance.m_goRootAll.SetActive(true);
			}

			
			// Returns to the title: the level is reset without spawning, gravity is turned off,
			// and IsGameOver stops LateUpdate from reading touches.
			if (button.m_buttonId == "btn_home" && button.gameObject.active)
			{
				Singleton<OGAnalytics>.Instance.TagScreen("Home");
				Singleton<OGRoot>.Instance.OnEnter_HomeScreen();
				Singleton<MileageSystemManager>.Instance.Reset();
				Singleton<LevelManager>.Instance.m_labelScore.gameObject.SetActive(true);
				Instance.Reset();
				Singleton<CharacterController>.Instance.Reset();
				Singleton<LevelManager>.Instance.Reset();
				Singleton<CharacterController>.Instance.SetGravity(false);
				
				Singleton<CharacterController>.Instance.IsGameOver = true;
				Singleton<OGameMgr>.Instance.ShowPopup("OPopupTitle");
				Instance.m_tDummyUniRoot.localPosition = Vector2.zero;
				Singleton<CharacterController>.Instance.m_bStartScreen = true;
				
				//toggleOff
				Singleton<LevelManager>.Instance.m_goScore.SetActive(false);
				SetBGMSFX();
			}
			if (button.m_buttonId == "btn_continue" && button.gameObject.active)
			{
				// When an ad is ready, ContinuePlay is not called here.
				if (ADSController.Instance.isADSReady())
				{
					ADSController.Instance.ShowVideoAds();
				}
				else ContinuePlay();
			}
			Debug.Log(button.m_buttonId);
		}

		public void ContinuePlay()
		{
			OG.analyticsDb.playerAttributes.retries++;
			Singleton<OGAnalytics>.Instance.TagScreen("In Game");
			Singleton<MileageSystemManager>.Instance.Reset();
			Singleton<LevelManager>.Instance.m_goScore.SetActive(true);
			Instance.Reset();
			Singleton<CharacterController>.Instance.Continue();
			Singleton<CharacterController>.Instance.gameObject.SetActive(true);
			Singleton<CharacterController>.Instance.SetGravity(true);
			
			Instance.m_goRootAll.SetActive(true);		
		}
		
		public override void OnKeycodeEscape()
		{
			// Unlike btn_pause, IsGameOver is not checked here.
			if (!Singleton<OGameMgr>.Instance.IsPopupVisible() && !Singleton<CharacterController>.Instance.m_seat.m_bGameOverPlaying)
			{
				Singleton<OGameMgr>.Instance.SetPaused(true);
			}
			else
			{
				Debug.Log("bool: "+ !Singleton<CharacterController>.Instance.m_seat.m_bGameOverPlaying);
			}
		}
		
		/// <summary>
		/// Pausing hides the play root, shows the pause popup and sets timeScale to 0, which halts
		/// physics steps and scaled time. Unpausing restores 1; a pause request while a popup is up
		/// changes nothing.
		/// </summary>
		public override void OnScenePause(bool paused)
		{
			if (paused)
			{
				if (!Singleton<OGameMgr>.Instance.IsPopupVisible() && !Singleton<CharacterController>.Instance.m_seat.m_bGameOverPlaying)
				{
					Instance.m_goRootAll.SetActive(false);
					Singleton<OGameMgr>.Instance.ShowPopup("OPopupPauseMenu");
					SetBGMSFX();
					Time.timeScale = 0;
				}
			}
			else
			{
				Singleton<OGameMgr>.Instance.HidePopup();
				Time.timeScale = 1;
				m_goRootAll.SetActive(true);
			}
		}

		public void PlayBGM()
		{
			Singleton<OAudioMgr>.Instance.PlayBGM(m_BGM,true);
		}

		public void Reset()
		{
			m_vLastTouchPosition = Vector2.zero;
			m_vRelativeTouchPosition = Vector2.zero;
		}

		public void SetBGMSFX()
		{
			// Copies the stored BGM and SFX flags onto both the pause and title toggles, so both
			// menus match the saved settings.
			m_pauseToggleBgm.Toggle(Singleton<OGDatastore>.Instance.gameDb.ROUND9_BGM_TOGGLE);
			m_pauseToggleSfx.Toggle(Singleton<OGDatastore>.Instance.gameDb.ROUND9_SFX_TOGGLE);
			
			m_menuToggleBgm.Toggle(Singleton<OGDatastore>.Instance.gameDb.ROUND9_BGM_TOGGLE);
			m_menuToggleSfx.Toggle(Singleton<OGDatastore>.Instance.gameDb.ROUND9_SFX_TOGGLE);
		}
		private void Start()
		{
			Instance = this;
			Singleton<CharacterController>.Instance.IsGameOver = true;
			Singleton<OGameMgr>.Instance.ShowPopup("OPopupTitle");
			Instance.m_tDummyUniRoot.localPosition = Vector2.zero;
			Singleton<CharacterController>.Instance.SetGravity(false);
			Singleton<CharacterController>.Instance.m_bStartScreen = true;
			Singleton<LevelManager>.Instance.m_goScore.SetActive(false);
			m_goRootAll.SetActive(false);
		}

		private void Update()
		{
			
		}
		
		private void UpdateTouchSpriteDown()
		{
			// Touch is read only during a run. No touch clears m_fDir, a held right button repeats
			// the btnTab_Right call each frame, and other touches leave m_fDir unchanged.
			if (!Singleton<CharacterController>.Instance.IsGameOver && !Singleton<CharacterController>.Instance.m_bStartScreen)
			{
				if (Singleton<OInputMgr>.Instance.getTouchCount() == 0)
				{
					Singleton<CharacterController>.Instance.m_fDir = 0;
				}
				else if(Singleton<OInputMgr>.Instance.isSpriteTouch(m_btnRight.gameObject))
				{
					Singleton<CharacterController>.Instance.UpdateGoDirection(false);
				}
			}
	    }
		
		private void UpdateTouchSwipe()
		{
			// Records where a touch starts, then on each held frame passes the value from
			// getTouchDownPos to UpdatePositionOnSwipe; a release frame changes nothing.
			if (Singleton<OInputMgr>.Instance.getTouchCount() == 0)
			{
				return;
			}

			if (Singleton<OInputMgr>.Instance.isTouchDown())
			{
				m_vLastTouchPosition = m_vRelativeTouchPosition = Singleton<OInputMgr>.Instance.getTouchDownPos();
			}
			else if (!Singleton<OInputMgr>.Instance.isTouchUp())
			{
				
				Vector2 vTouchPosition = Singleton<OInputMgr>.Instance.getTouchDownPos();
				
				
				Singleton<CharacterController>.Instance.UpdatePositionOnSwipe(vTouchPosition); 
				
				m_vLastTouchPosition = vTouchPosition;
			}
			
		}
		
	}
}

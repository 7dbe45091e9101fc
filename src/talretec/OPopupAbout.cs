/*
 * Handles the About popup's way back to the title screen. The home button and the Escape key run
 * the same steps: close this popup, reset the main scene, character and level, and leave the
 * character without gravity and flagged as game over. They then show the title popup with the
 * score object hidden.
 */
using UnityEngine;

namespace talretec
{
    public class OPopupAbout : OPopupScene
    {
        public override void OnButtonUp(OButton button)
        {
            // Only the home button id reacts; any other button released in this popup does
            // nothing.
            if (button.m_buttonId == "btn_home")
            {
                Singleton<OGameMgr>.Instance.HidePopup();
                Singleton<LevelManager>.Instance.m_labelScore.gameObject.SetActive(true);
                OMainGameScene.Instance.Reset();
                Singleton<CharacterController>.Instance.Reset();

                Singleton<LevelManager>.Instance.Reset();

                Singleton<CharacterController>.Instance.SetGravity(false);
                Singleton<CharacterController>.Instance.IsGameOver = true;

                Singleton<OGameMgr>.Instance.ShowPopup("OPopupTitle");

                // Puts the dummy root back at the origin so the title screen starts from an
                // unshifted view; the Vector2 converts to a Vector3 with z set to zero.
                OMainGameScene.Instance.m_tDummyUniRoot.localPosition = Vector2.zero;
                Singleton<CharacterController>.Instance.m_bStartScreen = true;
                
                Singleton<LevelManager>.Instance.m_goScore.SetActive(false);
            }
        }

        public override void OnKeycodeEscape()
        {
            Singleton<OGameMgr>.Instance.HidePopup();
            Singleton<LevelManager>.Instance.m_labelScore.gameObject.SetActive(true);
            OMainGameScene.Instance.Reset();
            Singleton<CharacterController>.Instance.Reset();
            
            Singleton<LevelManager>.Instance.Reset();

            Singleton<CharacterController>.Instance.SetGravity(false);
            Singleton<CharacterController>.Instance.IsGameOver = true;

            Singleton<OGameMgr>.Instance.ShowPopup("OPopupTitle");

            OMainGameScene.Instance.m_tDummyUniRoot.localPosition = Vector2.zero;
            Singleton<CharacterController>.Instance.m_bStartScreen = true;

            Singleton<LevelManager>.Instance.m_goScore.SetActive(false);
        }

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}

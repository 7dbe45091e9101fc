using UnityEngine;

/// <summary>
/// Shows one popup of the scene at a time and passes the back key to the shown popup, else to the
/// scene.
/// </summary>
public class OGameMgr : Singleton<OGameMgr>
{
    public OGameScene m_gameScene;
    public OPopupScene[] m_popups;

    private OPopupScene m_popupShown;

    public void ShowPopup(string popupName)
    {
        HidePopup();
        foreach (OPopupScene popup in m_popups)
        {
            if (popup.name == popupName)
            {
                popup.gameObject.SetActive(true);
                m_popupShown = popup;
            }
        }
    }

    public void HidePopup()
    {
        if (m_popupShown != null)
        {
            m_popupShown.gameObject.SetActive(false);
            m_popupShown = null;
        }
    }

    public bool IsPopupVisible()
    {
        return m_popupShown != null;
    }

    /// <summary>
    /// Every call reaches the scene, so a pause after a back-key resume pauses again.
    /// </summary>
    public void SetPaused(bool paused)
    {
        m_gameScene.OnScenePause(paused);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (m_popupShown != null)
            {
                m_popupShown.OnKeycodeEscape();
            }
            else
            {
                m_gameScene.OnKeycodeEscape();
            }
        }
    }
}

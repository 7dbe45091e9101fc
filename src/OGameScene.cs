using UnityEngine;

/// <summary>
/// Base of a scene controller: OGameMgr hands it the buttons that no popup holds, the back key when
/// no popup is shown, and the pause calls.
/// </summary>
public class OGameScene : MonoBehaviour
{
    public virtual void OnButtonDown(OButton button)
    {
    }

    public virtual void OnButtonUp(OButton button)
    {
    }

    public virtual void OnKeycodeEscape()
    {
    }

    public virtual void OnScenePause(bool paused)
    {
    }
}

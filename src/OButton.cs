using UnityEngine;

/// <summary>
/// A touch on the button reaches OnButtonDown and OnButtonUp of the popup that holds it, else of the
/// scene. Nothing is sent while isDisabled is set or the component is disabled.
/// </summary>
public class OButton : MonoBehaviour
{
    public string m_buttonId;
    public bool isDisabled;

    public void Disable(bool disable)
    {
        isDisabled = disable;
    }

    public void OnTouchDown()
    {
        if (isDisabled || !enabled)
        {
            return;
        }

        OPopupScene popup = GetComponentInParent<OPopupScene>();
        if (popup != null)
        {
            popup.OnButtonDown(this);
        }
        else
        {
            Singleton<OGameMgr>.Instance.m_gameScene.OnButtonDown(this);
        }
    }

    public void OnTouchUp()
    {
        if (isDisabled || !enabled)
        {
            return;
        }

        OnRelease();
        OPopupScene popup = GetComponentInParent<OPopupScene>();
        if (popup != null)
        {
            popup.OnButtonUp(this);
        }
        else
        {
            Singleton<OGameMgr>.Instance.m_gameScene.OnButtonUp(this);
        }
    }

    protected virtual void OnRelease()
    {
    }
}

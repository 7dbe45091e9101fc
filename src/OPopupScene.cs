using UnityEngine;

/// <summary>
/// Base of a popup: it gets the presses of the buttons it holds, and the back key while shown.
/// </summary>
public class OPopupScene : MonoBehaviour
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
}

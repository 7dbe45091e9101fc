using UnityEngine;

/// <summary>
/// Reads the first touch, and hands a touch that begins on an active button to it, and the touch's
/// end to the same button.
/// </summary>
public class OInputMgr : Singleton<OInputMgr>
{
    private OButton m_buttonDown;

    public int getTouchCount()
    {
        return Input.touchCount;
    }

    public bool isTouchDown()
    {
        return Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began;
    }

    public bool isTouchUp()
    {
        return Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended;
    }

    public Vector3 getTouchDownPos()
    {
        return Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
    }

    /// <summary>
    /// Whether the touch lies on the sprite of an active object.
    /// </summary>
    public bool isSpriteTouch(GameObject sprite)
    {
        if (Input.touchCount == 0 || !sprite.activeInHierarchy)
        {
            return false;
        }

        Bounds bounds = sprite.GetComponent<Renderer>().bounds;
        Vector3 touch = getTouchDownPos();
        touch.z = bounds.center.z;
        return bounds.Contains(touch);
    }

    private void Update()
    {
        if (isTouchDown())
        {
            foreach (OButton button in FindObjectsOfType<OButton>())
            {
                if (isSpriteTouch(button.gameObject))
                {
                    m_buttonDown = button;
                    button.OnTouchDown();
                    break;
                }
            }
        }
        else if (isTouchUp() && m_buttonDown != null)
        {
            m_buttonDown.OnTouchUp();
            m_buttonDown = null;
        }
    }
}

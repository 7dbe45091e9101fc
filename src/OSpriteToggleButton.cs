using UnityEngine;

/// <summary>
/// A button that flips m_isToggled when released, before OnButtonUp arrives, and shows the sprite of
/// its state.
/// </summary>
public class OSpriteToggleButton : OButton
{
    public bool m_isToggled;
    public Sprite m_spriteOn;
    public Sprite m_spriteOff;

    public void Toggle(bool isToggled)
    {
        m_isToggled = isToggled;
        GetComponent<SpriteRenderer>().sprite = isToggled ? m_spriteOn : m_spriteOff;
    }

    protected override void OnRelease()
    {
        Toggle(!m_isToggled);
    }
}

using UnityEngine;

/// <summary>
/// A text label; its Renderer carries the colour that fades use.
/// </summary>
public class OLabel : MonoBehaviour
{
    public string m_sText = string.Empty;

    public void UpdateLabel(string text)
    {
        m_sText = text;
    }

    public void UpdateLabel(float value)
    {
        UpdateLabel(value.ToString());
    }
}

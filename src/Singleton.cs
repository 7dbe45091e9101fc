using UnityEngine;

/// <summary>
/// Base of the game's managers: Instance is the live instance in the scene, else one made on a new
/// GameObject named after the type.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T m_instance;

    public static T Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = FindObjectOfType<T>();
                if (m_instance == null)
                {
                    m_instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }

            return m_instance;
        }
    }
}

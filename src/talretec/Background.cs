using UnityEngine;

namespace talretec
{
	/// <summary>
	/// One piece of a background layer; the next piece starts m_fWidth to its right.
	/// </summary>
	public class Background : MonoBehaviour
	{
		public float m_fWidth = 20f;
	}
}

using UnityEngine;

namespace talretec 
{
	/// <summary>
	/// Singleton with empty handlers; only m_tSaucer holds data.
	/// </summary>
	public class Cup : Singleton<Cup> {
		void OnTriggerEnter2D(Collider2D other)
		{
		}

		public void Reset()
		{
		}
		// Use this for initialization
		void Start () {
		
		}

		public Transform m_tSaucer;
		
		// Update is called once per frame
		void Update () {
		
		}
	}
}

/*
 * Each LateUpdate, moves the camera to the character's position plus an offset on whichever axes
 * are enabled, keeping its own z. FollowSeat suspends that tracking: a coroutine tweens the camera
 * to the seat's x at y zero over the given time, then clears the flag so tracking resumes.
 */
using UnityEngine;
using System.Collections;

namespace talretec
{


	public class CameraController : Singleton<CameraController>
	{
		public bool m_bShouldFollowX = true;
		public float m_fCameraMaxYOffset = 4.0f;
		public float m_fCameraMinYOffset = -4.0f;
		public float m_fCameraSmoothenTime = 0.3f;
		public bool m_bFollowSeat;
		public bool m_bShouldFollow;
		public bool m_bShouldFollowY;
		public float m_fCameraMaxXOffset;
		public float m_fCameraMinXOffset;
		public Vector3 m_vCameraInitialPosition;


		// Use this for initialization
		void Start()
		{

		}

		// Update is called once per frame
		void Update()
		{

		}

		IEnumerator EnumFollowSeat(Transform seat, float time)
		{
			var tween = LeanTween.move(gameObject, new Vector2(seat.position.x, 0), time);
			// The wait matches the tween's duration, so by then the camera should have arrived.
			yield return new WaitForSeconds(time);
			CameraController.Instance.Reset();
			LeanTween.cancel(this.gameObject, tween.id, false);

		}

		public void FollowSeat(Transform seat, float time)
		{
			m_bFollowSeat = true;
			StartCoroutine(EnumFollowSeat(seat, time));
		}

		void LateUpdate()
		{
			// While the seat move runs, tracking is skipped so LateUpdate does not overwrite the
			// tween's position.
			if (!m_bFollowSeat)
			{
				if (m_bShouldFollow == true)
				{
					float x = transform.position.x;
					float y = transform.position.y;
					// Only the max offsets are added; for example, character x 10 with a max X
					// offset of 2 puts the camera at x 12.
					if (m_bShouldFollowX)
						x = CharacterController.Instance.transform.position.x + m_fCameraMaxXOffset;
					else
						x = transform.position.x;


					if (m_bShouldFollowY)
						y = CharacterController.Instance.transform.position.y + m_fCameraMaxYOffset;
					else
						y = transform.position.y;
					transform.position = new Vector3(x, y, transform.position.z);

				}

			}
		}

		public void Reset()
		{
			m_bFollowSeat = false;
		}

		public void Init()
		{

		}
	}
}

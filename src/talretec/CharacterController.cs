using UnityEngine;
using System.Collections;

namespace talretec
{
	/// <summary>
	/// Drives the rider with the chosen shop item's tuning. The buttons set m_fDir; while it is set
	/// the motor speeds up by the pull strength within the motor bounds, otherwise it slows by the
	/// deceleration, and the body moves at the motor's share of the top speed.
	/// </summary>
	public class CharacterController : Singleton<CharacterController>
	{
		public bool IsGameOver;
		public bool m_bStartScreen;
		/// <summary>
		/// -1 drives left, 1 drives right, 0 lets the motor slow down.
		/// </summary>
		public float m_fDir;

		public GameObject m_goSeat;
		public Seat m_seat;
		public ParticleSystem m_dotParticles;
		public AudioClip m_sfxScoredDied1;

		public Rigidbody2D m_bodyChar;
		public Rigidbody2D m_bodyWheel;
		/// <summary>
		/// Seconds after a crash before the rider's bodies stop falling, behind the result screen.
		/// </summary>
		public float m_fRetryDelay = 1.3f;

		private float m_fMotor;
		private Vector3 m_vStartPosition;

		void Awake()
		{
			m_vStartPosition = transform.localPosition;
		}

		void Update()
		{
			if (IsGameOver || m_bStartScreen)
			{
				return;
			}
			CharacterShopItem item = Singleton<MileageSystemManager>.Instance.getCurrent();
			if (m_fDir != 0)
			{
				m_fMotor = Mathf.Clamp(m_fMotor + m_fDir * item.m_fBikePullStrength, item.m_fMinMotor, item.m_fMaxMotor);
			}
			else
			{
				m_fMotor *= item.m_fMotorDeceleration;
			}
			m_bodyChar.velocity = new Vector2(m_fMotor / item.m_fMaxMotor * item.m_fTopSpeed, m_bodyChar.velocity.y);
		}

		public void UpdateGoDirection(bool left)
		{
			m_fDir = left ? -1 : 1;
		}

		public void UpdatePositionOnSwipe(Vector2 touchPosition)
		{
			UpdateGoDirection(touchPosition.x < OMainGameScene.Instance.m_vLastTouchPosition.x);
		}

		public void SetGravity(bool on)
		{
			CharacterShopItem item = Singleton<MileageSystemManager>.Instance.getCurrent();
			m_bodyChar.gravityScale = on ? item.m_fGravityChar : 0;
			m_bodyWheel.gravityScale = on ? item.m_fGravityWheel : 0;
		}

		/// <summary>
		/// A new run from the start, with the seat's result screen put away.
		/// </summary>
		public void Reset()
		{
			Continue();
			transform.localPosition = m_vStartPosition;
		}

		/// <summary>
		/// Goes on from where the run ended, with the seat's result screen put away.
		/// </summary>
		public void Continue()
		{
			StopAllCoroutines();
			IsGameOver = false;
			m_bStartScreen = false;
			m_fDir = 0;
			m_fMotor = 0;
			m_bodyChar.velocity = m_bodyWheel.velocity = Vector2.zero;
			m_seat.Reset();
		}

		/// <summary>
		/// Stops the drive at the crash.
		/// </summary>
		public void KillPlayer()
		{
			m_fDir = 0;
			m_fMotor = 0;
			m_bodyChar.velocity = Vector2.zero;
		}

		/// <summary>
		/// Lets the rider settle, then turns its gravity off until the next run.
		/// </summary>
		public void Delay_Retry()
		{
			StartCoroutine(Enum_Retry());
		}

		IEnumerator Enum_Retry()
		{
			yield return new WaitForSeconds(m_fRetryDelay);
			SetGravity(false);
		}
	}
}

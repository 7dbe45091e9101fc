/*
 * Serializable data record for one rider in the shop: physics tuning defaults, lock and special
 * flags, the mileage needed to unlock it, and the sprites and transforms that MileageSystemManager
 * copies onto the displayed unicycle.
 */
using UnityEngine;

namespace talretec 
{
	[System.Serializable]
	public class CharacterShopItem {
		public float m_fBikePullStrength = 35.5f;
		public float m_fGravityChar = 1.75f;
		public float m_fGravityWheel = 2f;

		public float m_fMaxMotor = 1000f;
		public float m_fMinMotor = -1000f;
		public float m_fMotorDeceleration = 0.975f;
		/// <summary>
		/// Only seeds the first saved unlock string; after that, LoadShop overwrites it.
		/// </summary>
		public bool m_bIsLocked = false;
		public bool m_bIsSpecial = false;

		//visuals
		public Transform m_bodyPosition;
		public Sprite m_bodySprite;
		public float m_fMileageRequired;
		public Transform m_particlePositionBack;
		public Transform m_particlePositionFront;
		public Sprite m_pedalSprite1;
		public Sprite m_pedalSprite2;
		public Transform m_seatPosition;
		public Sprite m_seatSprite;
		public string m_sProductName;
		public Sprite m_sprPreview;
		public string m_sUnlockCondition;
		public float m_fTopSpeed = 10f;
		public Transform m_wheelPosition;
		public float m_wheelRadius;
		public Sprite m_wheelSprite;

		void Start () {
		
		}
		
		void Update () {
		
		}
	}
}

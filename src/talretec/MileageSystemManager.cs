/*
 * Runs the rider selection screen and mileage unlocks. Unlock state lives in one saved string of
 * "index_bool " pairs: LoadShop reads it into each item's m_bIsLocked on every Reset, and SaveShop
 * rewrites it after an unlock. Reset is the common refresh used by Next, Prev, Goto and Start: it
 * reloads the state, updates the lock label and the arrow buttons, then SetupCharPlayer copies the
 * current item's sprites, offsets and wheel radius onto the shown unicycle. didUnlockSomething
 * handles unlocks at the end of a run and records the newest one for ActivateUnlocked.
 */
using UnityEngine;
using System.Collections.Generic;

namespace talretec 
{
	public class MileageSystemManager : Singleton<MileageSystemManager> {
		public OButton btnNext;
		public OButton btnPrev;
		public OButton m_btnPlay;
		public CircleCollider2D m_colliderWheel;

		public GameObject m_goBody;
		public GameObject m_goSeat;
		public GameObject m_goUnicycle;
		public GameObject m_goWheel;

		public OLabel m_labelIsUnlocked;

		/// <summary>
		/// -1 means nothing is pending; didUnlockSomething sets it, ActivateUnlocked consumes it,
		/// and every Reset clears it.
		/// </summary>
		private int m_nLastIndexUnlocked = -1;
		public int m_nCharIndex = 0;
		public CharacterShopItem[] m_shopItem;


		public SpriteRenderer m_spriteCharBody;
		public SpriteRenderer m_spriteCharSeat;
		public SpriteRenderer m_spriteCharWheel;
		public SpriteRenderer m_spritePedal1;
		public SpriteRenderer m_spritePedal2;
		private Vector2 m_vBodyLocalPosition;
		private Vector2 m_vSeatLocalPosition;
		private Vector2 m_vWheelLocalPosition;
		public void ActivateUnlocked()
		{
			if (m_nLastIndexUnlocked != -1)
			{
				Goto(m_nLastIndexUnlocked);
			}
			m_nLastIndexUnlocked = -1;
		}

		public bool CanUnlockAnything()
		{
			for (int i = 0; i < m_shopItem.Length; i ++)
			{
				// Special items never count, since didUnlockSomething never unlocks them.
				if (m_shopItem[i].m_bIsLocked && !m_shopItem[i].m_bIsSpecial)
				{
					return true;
				}
			}
			return false;
		}

		public bool CanUnlockNext(int current, float score)
		{
			// An index past the last item returns false; for example, a current value at the last
			// index gives next == Length.
			int next = Mathf.Clamp(current+1,0,m_shopItem.Length);
			if (next >= m_shopItem.Length)
			{
				return false;
			}
			return (m_shopItem[next].m_fMileageRequired <= score);
		}

		/// <summary>
		/// Walks the items in order. Each locked, non-special item the score covers is unlocked,
		/// saved and made current, and the loop goes on only while CanUnlockNext holds. The first
		/// one it cannot afford disables the button, shows that item's requirement and returns
		/// null. For example, with locked items needing 100, 200 and 500 and a score of 250, items
		/// 1 and 2 unlock and item 2 is returned.
		/// </summary>
		public CharacterShopItem didUnlockSomething(float score, OButton unlockButton, OLabel unlockLabel)
		{

			unlockLabel.gameObject.SetActive(true);
			for (int i = 0; i < m_shopItem.Length; i++)
			{
				if (m_shopItem[i].m_bIsLocked)
				{
					if (m_shopItem[i].m_fMileageRequired <= score && !m_shopItem[i].m_bIsSpecial)
					{
						m_shopItem[i].m_bIsLocked = false;
						
						//tracking
						Dictionary<string, string> data = new Dictionary<string, string>{
							{"unlockedCharacterIndex", System.Convert.ToString(i)}
						};
						OG.analyticsDb.playerAttributes.charactersUnlocked++;
						Singleton<OGAnalytics>.Instance.TagEvent("Character Unlocked", data,true);

						
						SaveShop();
						unlockButton.isDisabled = false;
						unlockButton.GetComponent<SpriteRenderer>().color = Color.white;
						unlockLabel.UpdateLabel("Unlocked!");
						m_nLastIndexUnlocked = i;
						unlockButton.GetComponent<SpriteRenderer>().sprite = m_shopItem[i].m_sprPreview;
						m_nCharIndex = i;
						Singleton<OGDatastore>.Instance.gameDb.ROUND9_GAME_LASTUSED = m_nCharIndex;
						Debug.Log("i: "+i+" canunlock: "+ CanUnlockAnything());
						if (!CanUnlockNext(i,score))
						{
							return m_shopItem[i];
						}
					}
					else{
						if (!m_shopItem[i].m_bIsSpecial)
						{
							unlockButton.isDisabled = true;
							unlockLabel.UpdateLabel(m_shopItem[i].m_fMileageRequired +"m to unlock");
							unlockButton.GetComponent<SpriteRenderer>().sprite = m_shopItem[i].m_sprPreview;
							return null;
						}

					}
				}
			}
			// Reached only when no return fired; the label shown at the start is hidden again.
			unlockLabel.gameObject.SetActive(false);
			return null;
		}

		public CharacterShopItem getCurrent()
		{
			return m_shopItem[m_nCharIndex];
		}
		
		public void Goto(int index)
		{
			m_nCharIndex = index;
			Reset();
		}
		
		private void LoadShop()
		{
			string toLoad =  Singleton<OGDatastore>.Instance.gameDb.ROUND9_GAME_UNLOCKABLES;
			// On the first run, the save is built from the inspector lock flags before parsing.
			if (toLoad == string.Empty)
			{
				for (int i = 0; i < m_shopItem.Length; i++)
				{
					toLoad += string.Empty + i + "_" + m_shopItem[i].m_bIsLocked + " ";
				}
				Singleton<OGDatastore>.Instance.gameDb.ROUND9_GAME_UNLOCKABLES = toLoad;
				Debug.Log("toLoad: "+ toLoad);
			}
			char[] splitterT = {' '};
			string[] loadedString = toLoad.Split(splitterT);

			// The string ends with a space, so Split yields an empty last element that Length-1
			// skips; "0_False 1_True " restores two items. The number before '_' is not read, so
			// position alone decides which item is restored.
			for (int i = 0; i < loadedString.Length-1; i++)
			{
				char[] splitter = {'_'};
				m_shopItem[i].m_bIsLocked = bool.Parse(loadedString[i].Split(splitter)[1]);
				Debug.Log("chunk: "+ loadedString[i] +" is unlocked? " + m_shopItem[i].m_bIsLocked);
			}
		}

		public void Next()
		{
			// Clamped to the last index, so Next at the end stays put; the play button is disabled
			// and dimmed while the shown item is locked.
			m_nCharIndex = Mathf.Clamp(m_nCharIndex+1, 0, m_shopItem.Length-1);
			Reset();
			m_btnPlay.Disable(getCurrent().m_bIsLocked);
			if (getCurrent().m_bIsLocked)
			{
				m_btnPlay.gameObject.GetComponent<SpriteRenderer>().color = new Color(0,0,0,0.3f);

			}
			else
			{
				m_btnPlay.gameObject.GetComponent<SpriteRenderer>().color = new Color(0,0,0,1);
				
			}
		}
		
		public void Prev()
		{
			// Mirror of Next, clamped at 0.
			m_nCharIndex = Mathf.Clamp(m_nCharIndex-1, 0, m_shopItem.Length-1);
			Reset();
			m_btnPlay.Disable(getCurrent().m_bIsLocked);
			if (getCurrent().m_bIsLocked)
			{
				m_btnPlay.gameObject.GetComponent<SpriteRenderer>().color = new Color(0,0,0,0.3f);
				
			}
			else
			{
				m_btnPlay.gameObject.GetComponent<SpriteRenderer>().color = new Color(0,0,0,1);
				
			}
		}

		public void Reset()
		{
			LoadShop();
			m_labelIsUnlocked.gameObject.SetActive(false);
			if (getCurrent().m_bIsLocked)
			{
				m_labelIsUnlocked.UpdateLabel(getCurrent().m_fMileageRequired + "m to unlock");
				m_labelIsUnlocked.gameObject.SetActive(true);
			}
			else
			{
				m_labelIsUnlocked.UpdateLabel("Unlocked");
				m_labelIsUnlocked.gameObject.SetActive(true);
			}
			m_goUnicycle.transform.localPosition = new Vector2(0,0.93f);
			btnNext.gameObject.SetActive(true);
			btnPrev.gameObject.SetActive(true);
			if (m_nCharIndex == 0)
			{
				btnPrev.gameObject.SetActive(false);
			}
			else if (m_nCharIndex == m_shopItem.Length-1)
			{
				btnNext.gameObject.SetActive(false);
			}
			// Must run before ResetTires, which applies the local positions captured here from the
			// item.
			SetupCharPlayer();
			ResetTires();
			m_nLastIndexUnlocked = -1;
		}
		

		public void ResetTires()
		{
			m_goBody.transform.localPosition = m_vBodyLocalPosition;
			m_goSeat.transform.localPosition = m_vSeatLocalPosition;
			m_goWheel.transform.localPosition = m_vWheelLocalPosition;
		}
		private void SaveShop()
		{
			string toSave = string.Empty;
			for (int i = 0; i < m_shopItem.Length; i++)
			{
				toSave += string.Empty + i + "_" + m_shopItem[i].m_bIsLocked + " ";
			}
			Singleton<OGDatastore>.Instance.gameDb.ROUND9_GAME_UNLOCKABLES = toSave;
			Singleton<OGDatastore>.Instance.gameDb.ROUND9_GAME_LASTUSED = m_nCharIndex;
			Debug.Log(toSave);
		}

		public void SetupCharPlayer()
		{
			CharacterShopItem curr = Singleton<MileageSystemManager>.Instance.getCurrent();
			m_vBodyLocalPosition = curr.m_bodyPosition.localPosition;
			m_vSeatLocalPosition = curr.m_seatPosition.localPosition;
			m_vWheelLocalPosition = curr.m_wheelPosition.localPosition;
			
			
			//set collider of wheel based on the wheel attribute
			m_colliderWheel.radius = curr.m_wheelRadius;

			m_spriteCharBody.sprite = curr.m_bodySprite;
			m_spriteCharSeat.sprite = curr.m_seatSprite;
			m_spriteCharWheel.sprite = curr.m_wheelSprite;
			m_spritePedal1.sprite = curr.m_pedalSprite1;
			m_spritePedal2.sprite = curr.m_pedalSprite2;
			
			// Locked riders are drawn as black silhouettes at alpha 0.3; unlocked riders keep
			// their sprite colours.
			if (curr.m_bIsLocked)
			{
				Color color = new Color(0,0,0,0.3f);
				m_spriteCharBody.color = color;
				m_spriteCharSeat.color = color;
				m_spriteCharWheel.color = color;
				m_spritePedal1.color = color;
				m_spritePedal2.color = color;
			}
			else
			{
				Color color = Color.white;
				m_spriteCharBody.color = color;
				m_spriteCharSeat.color = color;
				m_spriteCharWheel.color = color;
				m_spritePedal1.color = color;
				m_spritePedal2.color = color;
			}
			// Replacing the collider lets the new PolygonCollider2D take its outline from the seat
			// sprite just assigned.
			Destroy(m_spriteCharSeat.gameObject.GetComponent<PolygonCollider2D>());
			Destroy(m_spriteCharBody.gameObject.GetComponent<CapsuleCollider2D>());

			m_spriteCharSeat.gameObject.AddComponent<PolygonCollider2D>();
			m_spriteCharBody.gameObject.AddComponent<CapsuleCollider2D>();
		}
		
		void Start () {
			// Restores the rider index last saved by SaveShop or didUnlockSomething before the
			// first Reset.
			m_nCharIndex = Singleton<OGDatastore>.Instance.gameDb.ROUND9_GAME_LASTUSED;
			Reset();

		}
		
		// Update is called once per frame
		void Update () {
			
		}
	}
}

/*
 * Builds the endless track as a chain of chunks and keeps the distance score. Each Spawn call
 * reads the next entry of m_diffLevels, turns it into a range of ChunkDifficulties, and SpawnDiff
 * draws an index into m_goChunks from that range. Each new chunk is placed at an exit of
 * m_chunkLastSpawned. Reset empties the chain, so the first spawn after it places the start chunk
 * at the origin. IncreaseScore feeds SetScore, which refreshes the labels and raises the stored
 * best.
 */
using UnityEngine;

namespace talretec 
{
	public class LevelManager : Singleton<LevelManager> {
		/// <summary>
		/// DIFFICULTY
		/// </summary>
		public enum ChunkDifficulties
		{
			/// <summary>
			/// These values double as indices into m_goChunks, so their order must match the
			/// inspector array; index 0 is used only for the first chunk after Reset.
			/// </summary>
			DIFF_START,
			DIFF_DOWN_1,
			DIFF_DOWN_2,
			DIFF_DOWN_3,
			DIFF_UP_1,
			DIFF_UP_2,
			DIFF_UP_3,
			DIFF_FLAT_1,
			DIFF_FLAT_2,
			DIFF_FLAT_3,

			DIFF_COUNT
		}

		/// <summary>
		/// Entry type of m_diffLevels; each entry picks a chunk family, and the range widens to
		/// level 3 once the stored best reaches 10.
		/// </summary>
		public enum EditorDifficulties{
			DIFF_DOWN_SET_1,
			DIFF_UP_SET_1,
			DIFF_FLAT_SET_1
			
		}


		public void IncreaseScore(ulong amt)
		{
			m_nGameScore+=amt;
			SetScore();
		}

		private void MakeNewSeed()
		{
			// Reseeds from the clock before every pick; Ticks is truncated to int. The spawn count
			// is added so that picks made within one clock tick differ.
			Random.seed = (int)System.DateTime.Now.Ticks + m_nSpawnCount;
		}

		public void Reset()
		{
			m_chunkLastSpawned = null;
			m_nSpawnCount = 0;
			m_nPrevDirection = 0;
			m_nLevel = 0;
			m_nSpawnIndex = 1;
						
			Singleton<OObjectMgr>.Instance.ResetAll();
			ResetScore();
			
			Singleton<BackgroundManager>.Instance.Reset();
		}
		
		
		public Background m_bgLastSpawned;
		public R9_Chunk m_chunkLastSpawned;
		
		public OLabel m_gameoverLabelHighScore;
		
		public OLabel m_gameoverLabelScore;
		
		public GameObject[] m_goChunks;
		public GameObject m_goScore;
		
		public OLabel m_labelHighscore;
		public OLabel m_labelScore;
		public OLabel m_labelSpeed;
		public int m_nLevel = 0;
		public int m_nPrevDirection = 0;

		public float m_nGameScore = 0;
		public int m_nSpawnCount = 0;

		public int m_nSpawnIndex = 1;

		public string m_sFolderName = "R9/";

		public EditorDifficulties[] m_diffLevels;

		void ResetScore()
		{
			float highScore = Singleton<OGDatastore>.Instance.gameDb.ROUND9_GAME_BEST_SCORE;
			m_labelHighscore.UpdateLabel("Best: " + highScore.ToString("F1") +"m");
			m_gameoverLabelHighScore.UpdateLabel("Best: " + highScore.ToString("F1") +"");
			// The assignment inside the call zeroes the score before it is shown, so the label
			// reads "0.0m".
			m_labelScore.UpdateLabel((m_nGameScore = 0)+".0m");
			m_gameoverLabelScore.UpdateLabel(m_nGameScore = 0);
		}

		public void SetScore()
		{
			float highScore = Singleton<OGDatastore>.Instance.gameDb.ROUND9_GAME_BEST_SCORE;
			float score = m_nGameScore;
			// Only raises the stored best: with a best of 12.0, a score of 12.5 is stored and a
			// score of 11 is not.
			if (highScore < score){
				Singleton<OGDatastore>.Instance.gameDb.ROUND9_GAME_BEST_SCORE = score;
				highScore = score;
			}
			m_labelHighscore.UpdateLabel(highScore.ToString("F1"));
			m_gameoverLabelHighScore.UpdateLabel("Best: " + highScore.ToString("F1")+ "m");
			m_labelScore.UpdateLabel(score.ToString("F1")+"m");
			m_gameoverLabelScore.UpdateLabel(score.ToString("F1")+"m");
			// The best is reported in tenths as a whole number, so 12.34 becomes 123.
			NorvaZoUtils.Instance.ReportScoreImmediately((long)(highScore*10));
			PlayerPrefs.SetInt("BestScore",(int)highScore);
		}

		public void Spawn()
		{
			float bestScore = Singleton<OGDatastore>.Instance.gameDb.ROUND9_GAME_BEST_SCORE;
			// Past the end of the scripted list, chunks come from indices 1 to 9. The early return
			// also leaves m_nSpawnCount fixed at the list length.
			if (m_nSpawnCount >= m_diffLevels.Length)
			{
				SpawnDiff(ChunkDifficulties.DIFF_DOWN_1,ChunkDifficulties.DIFF_FLAT_3);
				return;
			}
			switch (m_diffLevels[m_nSpawnCount])
			{
			case EditorDifficulties.DIFF_DOWN_SET_1:
				if (bestScore >= 10)
					SpawnDiff(ChunkDifficulties.DIFF_DOWN_1,ChunkDifficulties.DIFF_DOWN_3);
				else
					SpawnDiff(ChunkDifficulties.DIFF_DOWN_1,ChunkDifficulties.DIFF_DOWN_2);
				break;
			case EditorDifficulties.DIFF_UP_SET_1:
				if (bestScore >= 10)
					SpawnDiff(ChunkDifficulties.DIFF_UP_1,ChunkDifficulties.DIFF_UP_3);
				else
					SpawnDiff(ChunkDifficulties.DIFF_UP_1,ChunkDifficulties.DIFF_UP_2);
				break;
			case EditorDifficulties.DIFF_FLAT_SET_1:
				if (bestScore >= 10)
					SpawnDiff(ChunkDifficulties.DIFF_FLAT_1,ChunkDifficulties.DIFF_FLAT_3);
				else
					SpawnDiff(ChunkDifficulties.DIFF_FLAT_1,ChunkDifficulties.DIFF_FLAT_2);
				break;
			default:
				break;
			}

			// The count goes up after SpawnDiff, so the chunk made for entry n receives n through
			// SetScore.
			m_nSpawnCount++;
		}

		public void SpawnDiff(ChunkDifficulties start, ChunkDifficulties end)
		{
			MakeNewSeed();
			// Integer Random.Range excludes its upper bound, hence the +1; for example,
			// DIFF_UP_1..DIFF_UP_2 yields 4 or 5.
			int randInt = Random.Range((int)start,(int)end+1);
			
			if (m_chunkLastSpawned == null)
			{
				m_chunkLastSpawned = Singleton<OObjectMgr>.Instance.Spawn2D(m_sFolderName + m_goChunks[0].name, new Vector3(0,0,-1)).GetComponent<R9_Chunk>();
			}
			else 
			{
				R9_Chunk chunk = Singleton<OObjectMgr>.Instance.Spawn2D(m_sFolderName + m_goChunks[randInt].name, m_chunkLastSpawned.GetNextPosition()).GetComponent<R9_Chunk>();
				// The spawn position is overridden by the previous chunk's exit, chosen by the new
				// chunk's m_deg, so m_deg must index m_tNext.
				chunk.gameObject.transform.position = m_chunkLastSpawned.m_tNext[(int)chunk.m_deg].position;
				m_chunkLastSpawned = chunk;
				m_chunkLastSpawned.SetScore(m_nSpawnCount);

			}
			
			m_chunkLastSpawned.Reset();
		}
		
		public void SpawnNextBackground()
		{
			if (m_bgLastSpawned == null)
			{
			}
		}
		
		// Use this for initialization
		void Start () {
			// Registers every chunk under the same folder-prefixed name that Spawn2D later uses,
			// before Reset runs.
			Singleton<OObjectMgr>.Instance.AddNewObject("R9/BGLayer1",5,"rootBackground");
			for (int i = 0; i < m_goChunks.Length; i++)
			{
				Singleton<OObjectMgr>.Instance.AddNewObject(m_sFolderName+m_goChunks[i].name,5,"rootSpawn");
			}
			Reset();
		}
		
		// Update is called once per frame
		void Update () {
		}
		
	}
}

/*
 * Holds one level piece's exit points, score marker and light, and picks the exit point that
 * matches its m_deg setting.
 */
using UnityEngine;

namespace talretec
{
    public class R9_Chunk : MonoBehaviour
    {
        public enum ChunkDeg
        {
            DEG_1,
            DEG_2,
            DEG_3,
            DEG_4,
            DEG_5,
            DEG_6,
            DEG_7,
        }

        public ChunkDeg m_deg;

        public OLabel  m_labelLevel;
        public Transform[] m_tNext;
        public Transform m_tScore;

        public GameObject light;

        /// <summary>
        /// Indexes m_tNext by the enum's ordinal, so DEG_1 uses element 0 and DEG_7 element 6. The
        /// Vector3 is cast to Vector2, dropping z.
        /// </summary>
        public Vector2  GetNextPosition()
        {
            return m_tNext[(int)m_deg].position;
        }


        public void Reset()
        {
            m_tScore.gameObject.SetActive(true);
        }

        public void SetScore(int nMeters)
        {
        }

        public void SetLightActive(bool active)
        {
            light.gameObject.SetActive(active);
        }

        // Use this for initialization
        void Start()
        {

        }
		
        // Update is called once per frame
        void Update()
        {

        }
    }
}

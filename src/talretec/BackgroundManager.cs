using UnityEngine;

namespace talretec
{
	/// <summary>
	/// Places background layers from the pool that LevelManager fills, each after the last one
	/// (LevelManager.m_bgLastSpawned).
	/// </summary>
	public class BackgroundManager : Singleton<BackgroundManager>
	{
		public enum EnumBGLayer
		{
			LAYER_1
		}

		/// <summary>
		/// The next layer starts again from the origin; the pieces go back with the pool's ResetAll.
		/// </summary>
		public void Reset()
		{
			Singleton<LevelManager>.Instance.m_bgLastSpawned = null;
		}

		public void Spawn(EnumBGLayer layer)
		{
			Background last = Singleton<LevelManager>.Instance.m_bgLastSpawned;
			Vector3 position = last == null ? Vector3.zero : last.transform.position + new Vector3(last.m_fWidth, 0, 0);
			string path = Singleton<LevelManager>.Instance.m_sFolderName + "BGLayer" + ((int)layer + 1);
			Singleton<LevelManager>.Instance.m_bgLastSpawned = Singleton<OObjectMgr>.Instance.Spawn2D(path, position).GetComponent<Background>();
		}
	}
}

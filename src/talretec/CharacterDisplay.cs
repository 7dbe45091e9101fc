using UnityEngine;

namespace talretec
{
/// <summary>
/// Empty singleton; holds no state or behaviour.
/// </summary>
public class CharacterDisplay : Singleton<CharacterDisplay> {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
}

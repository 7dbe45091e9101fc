using UnityEngine;

namespace talretec
{
    /// <summary>
    /// Game-over popup that ignores every button, so it offers no way out by itself.
    /// </summary>
    public class OPopupGameover : OPopupScene
    {
        public override void OnButtonUp(OButton button)
        {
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

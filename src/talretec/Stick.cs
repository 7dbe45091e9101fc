using UnityEngine;

namespace talretec
{
/// <summary>
/// A singleton with no behaviour of its own; Reset, Start and Update are empty.
/// </summary>
public class Stick : Singleton<Stick>
{

    public void Reset()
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

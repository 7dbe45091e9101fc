// Stand-in for the device's share sheet (a device feature): prints what it is handed.
using UnityEngine;

public static class ShareSheet
{
    public static void Share(string text, string link)
    {
        Debug.Log("[share] " + text + " " + link);
    }
}

// Stand-in for the iTween plugin (not its code): MoveTo with the "position", "time" and
// "easeType" arguments that the game passes, run by the LeanTween stand-in's frame loop.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
    public enum EaseType
    {
        linear,
        easeOutExpo,
    }

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        LeanTween.move(target, (Vector3)args["position"], Convert.ToSingle(args["time"]))
            .setEase((LeanTweenType)Enum.Parse(typeof(LeanTweenType), args["easeType"].ToString()));
    }
}

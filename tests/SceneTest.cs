using System;
using System.IO;
using System.Linq;
using GoogleMobileAds.Common;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The game's singletons are static: one test at a time, each in a fresh world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with a torn-down world, an empty save folder and the console captured.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected static readonly string SavePath = Path.Combine(Path.GetTempPath(), "onewheel-tests-" + Environment.ProcessId);
    protected static readonly string SaveFolder = Path.Combine(SavePath, "Datastores");
    private readonly TextWriter m_console = Console.Out;
    private readonly StringWriter m_output = new StringWriter();

    static SceneTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", SavePath);
    }

    protected SceneTest()
    {
        Engine.Reset();
        if (Directory.Exists(SavePath))
        {
            Directory.Delete(SavePath, true);
        }
        DummyAdClient.FailNextRequest = false;
        Console.SetOut(m_output);
    }

    public void Dispose()
    {
        Console.SetOut(m_console);
        Engine.Reset();
    }

    /// <summary>What the game and the stand-ins printed since the last call.</summary>
    protected string Printed()
    {
        string text = m_output.ToString();
        m_output.GetStringBuilder().Clear();
        return text;
    }

    protected static void Launch()
    {
        SceneBuilder.Build();
        Player.Frames(30);
    }

    protected static void Relaunch()
    {
        Engine.Reset();
        Launch();
    }

    /// <summary>A model saved by an earlier launch.</summary>
    protected static void Save<T>(T model) where T : class
    {
        Directory.CreateDirectory(SaveFolder);
        File.WriteAllText(Path.Combine(SaveFolder, typeof(T).Name + ".xml"), OGUtil.ConvertObjectToXmlString<T>(model));
    }

    /// <summary>Starts a run, drives right for the given frames and crashes; the result screen plays out.</summary>
    protected static void RideAndCrash(int frames)
    {
        Assert.True(Player.Tap("btn_Start"));
        Assert.True(Player.Hold("btnTab_Right", frames));
        Assert.True(Player.Crash());
        Player.Frames(150);
    }

    protected static string Label(string name)
    {
        return Object.FindObjectsOfType<OLabel>().Single(l => l.name == name).m_sText;
    }

    protected static string Popup()
    {
        return Singleton<OGameMgr>.Instance.IsPopupVisible() ? Singleton<OGameMgr>.Instance.m_popups.Single(p => p.gameObject.activeSelf).name : null;
    }
}

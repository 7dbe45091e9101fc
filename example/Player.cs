// The player's side of the example host: a finger on the buttons, frames, the crash, the back key,
// the system pausing the app, and the screen read back as text. The tests drive the scene with it.
using System;
using System.IO;
using System.Linq;
using talretec;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Player
{
    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Step();
        }
    }

    /// <summary>A finger down on the active button with that id, up on the next frame.</summary>
    public static bool Tap(string id)
    {
        return Hold(id, 0);
    }

    /// <summary>The active button with that id, or null.</summary>
    public static OButton Button(string id)
    {
        return Object.FindObjectsOfType<OButton>().FirstOrDefault(b => b.m_buttonId == id);
    }

    /// <summary>The finger stays on the button for the given frames, then lifts.</summary>
    public static bool Hold(string id, int frames)
    {
        OButton button = Button(id);
        if (button == null)
        {
            Console.WriteLine("no active button " + id);
            return false;
        }
        Input.BeginTouch(Camera.main.WorldToScreenPoint(button.transform.position));
        Frames(1 + frames);
        Input.EndTouch();
        Frames(1);
        return true;
    }

    /// <summary>The seat meets a collider tagged "Finish" where it stands.</summary>
    public static bool Crash()
    {
        Collider2D finish = Object.FindObjectsOfType<Collider2D>().FirstOrDefault(c => c.tag == "Finish");
        if (finish == null)
        {
            Console.WriteLine("no Finish collider in the scene");
            return false;
        }
        GameObject seat = Singleton<CharacterController>.Instance.m_goSeat;
        seat.SendMessage("OnCollisionEnter2D", new Collision2D(finish, new[] { new ContactPoint2D(seat.transform.position) }));
        return true;
    }

    public static void Back()
    {
        Input.PressKey(KeyCode.Escape);
        Frames(1);
    }

    /// <summary>The popup shown, the text of each active label and the id of each active button.</summary>
    public static string Show()
    {
        OPopupScene popup = Singleton<OGameMgr>.Instance.m_popups.FirstOrDefault(p => p.gameObject.activeSelf);
        return "popup: " + (popup == null ? "none" : popup.name) + "\n"
            + string.Concat(Object.FindObjectsOfType<OLabel>().Select(l => "label " + l.name + ": " + l.m_sText + "\n"))
            + "buttons:" + string.Concat(Object.FindObjectsOfType<OButton>().Select(b => " " + b.m_buttonId + (b.isDisabled || !b.enabled ? "(disabled)" : "")));
    }

    /// <summary>Reads commands, one a line, echoing each before what the game prints.</summary>
    public static void Run(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line);
            int.TryParse(words[words.Length - 1], out int count);
            switch (words[0])
            {
                case "tap": Tap(words[1]); break;
                case "hold": Hold(words[1], count); break;
                case "frames": Frames(count); break;
                case "crash": Crash(); break;
                case "back": Back(); break;
                case "pause": Engine.SendApplicationPause(true); break;
                case "resume": Engine.SendApplicationPause(false); break;
                case "show": Console.WriteLine(Show()); break;
                case "quit": return;
                default: Console.WriteLine("unknown command " + words[0]); break;
            }
        }
    }
}

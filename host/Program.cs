// The start: does the engine's part. Registers the two scenes, loads Loader, then reads one command a
// line from standard input (wait S, click NAME, press NAME, release NAME, key NAME, show) and runs
// one frame after each. Ends at the end of input or when the game quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Drives the game from standard input: each line that is not a comment runs as one command through
/// Run, and then the engine advances one frame.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Application.LoadLevel("Loader");
        string line;
        // Engine.quit is checked before the next read, so once the game quits no further line is
        // consumed.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            // With a limit of two parts, the first word is the command and the rest, spaces
            // included, is the argument: "click startBtn" gives ["click", "startBtn"], and a blank
            // line gives an empty array.
            string[] parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines that start with # are not echoed or run, and no frame passes
            // for them.
            if (parts.Length == 0 || parts[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            Run(parts[0], parts.Length > 1 ? parts[1].Trim() : string.Empty);
            // A frame follows every command, including show and unknown ones.
            Engine.Frame();
        }
    }

    public static void Run(string command, string arg)
    {
        switch (command)
        {
            case "wait":
                // The invariant culture makes "wait 1.5" mean one and a half seconds on any
                // locale; text that is not a number throws, and nothing in Main catches it.
                Engine.RunSeconds(float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "click":
                Send(arg, "OnClick", null);
                break;
            case "press":
                // Press and release both send OnPress, with true or false as its argument.
                Send(arg, "OnPress", true);
                break;
            case "release":
                Send(arg, "OnPress", false);
                break;
            case "key":
                // Case is ignored, so "key escape" gives KeyCode.Escape; a name that is no KeyCode
                // member makes Enum.Parse throw.
                Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                break;
            case "show":
                Console.Write(Show());
                break;
            default:
                Console.WriteLine("commands: wait S, click NAME, press NAME, release NAME, key NAME, show");
                break;
        }
    }

    static void Send(string name, string message, object arg)
    {
        // Several panels hold objects of the same name (charSelectBtn, rankBtn, shopBtn), so only
        // visible objects are searched and the first in Engine.allObjects order gets the message.
        GameObject go = Visible().FirstOrDefault(o => o.name == name);
        if (go == null) Console.WriteLine("no visible " + name);
        else go.SendMessage(message, arg);
    }

    /// <summary>Active objects on the screen (a popup is hidden by moving it far off).</summary>
    static IEnumerable<GameObject> Visible()
    {
        // Both coordinates must lie within 2000 units of the origin; objects that are inactive
        // themselves or under an inactive parent are left out.
        return Engine.allObjects.Where(go => go.activeInHierarchy && Math.Abs(go.transform.position.x) < 2000f && Math.Abs(go.transform.position.y) < 2000f);
    }

    public static string Show()
    {
        List<string> lines = new List<string> { "--- " + Engine.loadedScene + " ---" };
        List<string> buttons = new List<string>();
        // Food blocks are keyed by index and added after all other lines, in ascending index
        // order; a second block with the same index replaces the first.
        SortedDictionary<int, string> blocks = new SortedDictionary<int, string>();
        foreach (GameObject go in Visible())
        {
            if (go.GetComponent<UISimpleBtn>() != null || go.GetComponent<UIEventListener>() != null) buttons.Add(go.name);
            UILabel label = go.GetComponent<UILabel>();
            if (label != null && label.text.Length > 0) lines.Add(go.name + ": \"" + label.text.Replace("\n", "\\n") + "\"");
            UISprite sprite = go.GetComponent<UISprite>();
            if (sprite != null && sprite.enabled) lines.Add(go.name + ": sprite " + sprite.spriteName);
            UITexture texture = go.GetComponent<UITexture>();
            if (texture != null && texture.mainTexture != null) lines.Add(go.name + ": texture " + texture.mainTexture.name + ", alpha " + texture.alpha.ToString("0.00", CultureInfo.InvariantCulture));
            UIProgressBar bar = go.GetComponent<UIProgressBar>();
            if (bar != null) lines.Add(go.name + ": " + bar.value.ToString("0.00", CultureInfo.InvariantCulture));
            tk2dSpriteAnimator anim = go.GetComponent<tk2dSpriteAnimator>();
            if (anim != null && anim.CurrentClip != null) lines.Add(go.name + ": " + anim.Library.name + " playing " + anim.CurrentClip.name);
            FoodBlock block = go.GetComponent<FoodBlock>();
            if (block != null)
            {
                string dishes = string.Join(" ", new[] { block.leftFood, block.rightFood }.Where(f => f.gameObject.activeSelf).Select(f => f.spriteName));
                blocks[block.index] = "block " + block.index + ": " + block.blockValue + " (" + dishes + ")";
            }
        }
        lines.AddRange(blocks.Values);
        if (SoundManager.instance != null)
        {
            AudioSource bgm = SoundManager.instance.BGM;
            lines.Add("music: " + (bgm.isPlaying ? bgm.clip.name : "none"));
            AudioSource effect = SoundManager.instance.effect;
            // Clearing played after each show makes this line list only the sounds since the
            // previous show, and omits it when there were none.
            if (effect.played.Count > 0) lines.Add("effects: " + string.Join(", ", effect.played));
            effect.played.Clear();
        }
        if (BannerView.current != null) lines.Add("banner: " + (BannerView.current.isShowing ? "shown" : "hidden"));
        lines.Add("buttons: " + string.Join(", ", buttons));
        return string.Join(Environment.NewLine, lines) + Environment.NewLine;
    }
}

using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game's singletons and the engine stand-in's state are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, with no saved preferences, and reads what it shows.
/// </summary>
static class Play
{
    public static StringWriter output;

    public static Game Start(RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
    {
        PlayerPrefs.DeleteAll();
        return Restart(platform);
    }

    public static Game Restart(RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
    {
        output = new StringWriter();
        System.Console.SetOut(output);
        return new Game(platform);
    }

    /// <summary>
    /// Started with the tutorial closed.
    /// </summary>
    public static Game Ready()
    {
        Game game = Start();
        game.Click(0, 0);
        output.GetStringBuilder().Clear();
        return game;
    }

    /// <summary>
    /// Clicks the IMGUI button showing text.
    /// </summary>
    public static void Tap(this Game game, string text)
    {
        GUIControl button = GUI.drawn.Find(c => c.kind == "Button" && c.text == text);
        game.Click(button.rect.x + 1, button.rect.y + 1);
    }

    public static bool Shows(string text)
    {
        return GUI.drawn.Exists(c => c.text == text);
    }

    public static int Heard(string line)
    {
        return output.ToString().Split('\n').Count(l => l.Trim() == line);
    }

    /// <summary>
    /// A song of empty pages but for the notes given.
    /// </summary>
    public static string Song(params (int page, int row, int step)[] notes)
    {
        char[] text = string.Join(",", Enumerable.Repeat(new string('0', 64), 8)).ToCharArray();
        foreach ((int page, int row, int step) in notes)
        {
            text[page * 65 + row * 16 + step] = '1';
        }
        return new string(text);
    }
}

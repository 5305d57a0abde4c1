using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

/// <summary>
/// The Unity player's part: loads the build list's first scene, then runs one typed command a line
/// until quit, the end of input or Application.Quit.
/// </summary>
public static class Host
{
    static int clipsShown;

    public static void Main()
    {
        Boot();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.Write(Run(line));
        }
    }

    /// <summary>Starts the game afresh at the given scene of the build list.</summary>
    public static void Boot(int scene = 0)
    {
        Engine.Reset();
        clipsShown = 0;
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    /// <summary>Runs one command and returns what it prints.</summary>
    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null: return "";
                case "wait": Engine.Run(Number(1)); return "";
                case "hold": Input.Hold(Enum.Parse<KeyCode>(words[1], true)); return "";
                case "release": Input.Release(Enum.Parse<KeyCode>(words[1], true)); return "";
                case "aim":
                    if (Camera.main == null) return "no camera in this scene\n";
                    Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(Number(1), Number(2), 0));
                    return "";
                case "click": Input.Click(); Engine.Frame(); return "";
                case "press":
                    var button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == words[1]);
                    if (button == null) return $"no button {words[1]} on screen\n";
                    button.onClick.Invoke();
                    Engine.Frame();
                    return "";
                case "show": return Show();
                default: return "commands: wait SECONDS, hold KEY, release KEY, aim X Y, click, press NAME, show, quit\n";
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            return $"cannot read '{line}'\n";
        }
    }

    /// <summary>The screen as text: the scene, then what a player sees of each active object, then the clips played.</summary>
    public static string Show()
    {
        var screen = new StringBuilder();
        screen.Append($"[{SceneManager.GetActiveScene().name}] time {Time.time:0.00}{(Time.timeScale == 0 ? " (paused)" : "")}\n");
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            screen.Append($"  {t.name} {t.position}");
            var text = t.GetComponent<Text>();
            if (text != null) screen.Append($" text \"{text.text}\"");
            var image = t.GetComponent<Image>();
            if (image != null) screen.Append($" image {(image.enabled ? "shown" : "hidden")} alpha {image.color.a:0.00}");
            var slider = t.GetComponent<Slider>();
            if (slider != null) screen.Append($" slider {slider.value:0.00}");
            var tilemap = t.GetComponent<Tilemap>();
            if (tilemap != null)
            {
                var counts = tilemap.cellBounds.allPositionsWithin.Select(tilemap.GetTile).Where(tile => tile != null).GroupBy(tile => tile.name);
                screen.Append(" tiles " + string.Join(", ", counts.Select(g => $"{g.Key} {g.Count()}")));
            }
            screen.Append('\n');
        }
        screen.Append("  sounds: " + string.Join(", ", AudioSource.played.Skip(clipsShown)) + "\n");
        clipsShown = AudioSource.played.Count;
        return screen.ToString();
    }
}

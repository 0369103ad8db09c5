/*
 * Drives the game from the console. Game.Start lays out the menu, each input line becomes a
 * command and argument acted on through Host, and the game's text arrives through Host.Output.
 * Flush runs before each command and at the end, so a run of repeats never spans two commands. Bad
 * input prints the exception's message, and the loop goes on.
 */
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// The game's start: Menu first, then one command a line from standard input (see README.md).
// A line that repeats the one before it is counted, not printed again, as the engine's console collapses them.
string last = null;
// This counts how many copies of last were swallowed since it was printed.
int repeats = 0;
Host.Output = text =>
{
    if (text == last)
    {
        repeats++;
        return;
    }
    Flush();
    Console.WriteLine(last = text);
};
Game.Start();
string line;
// The loop ends at end of input or once the game asks to quit.
while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
{
    // The line splits into at most two pieces, so the argument keeps its spaces: "slide Volume
    // 0.5" gives slide and "Volume 0.5". A blank line gives no words and hits case null.
    string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
    string arg = words.Length > 1 ? words[1] : "";
    Flush();
    try
    {
        switch (words.FirstOrDefault())
        {
            case null: break;
            case "wait": Host.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            // press also runs one frame, while hold and release run none.
            case "press": Host.Press(Enum.Parse<KeyCode>(arg, true)); Host.Frame(); break;
            case "hold": Host.Hold(Enum.Parse<KeyCode>(arg, true)); break;
            case "release": Host.Release(Enum.Parse<KeyCode>(arg, true)); break;
            case "click": Active<Button>(arg).onClick.Invoke(); break;
            case "slide":
                int space = arg.LastIndexOf(' ');
                // The argument is split at its last space, so the name may hold spaces. With no
                // space, Substring(0, -1) throws ArgumentOutOfRangeException, which is caught
                // below as an ArgumentException.
                Active<Slider>(arg.Substring(0, space)).value = float.Parse(arg.Substring(space + 1), CultureInfo.InvariantCulture);
                break;
            case "look": Look(); break;
            // Flush has just run, so returning here loses no count.
            case "quit": return;
            default: Console.WriteLine("Commands: wait S, press KEY, hold KEY, release KEY, click NAME, slide NAME V, look, quit"); break;
        }
    }
    catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidOperationException)
    {
        Console.WriteLine(e.Message);
    }
}
Flush();
if (Host.QuitRequested) Console.WriteLine("Application quit.");

void Flush()
{
    if (repeats > 0) Console.WriteLine($"(the line above {repeats} more times)");
    repeats = 0;
    last = null;
}

// Names can repeat, as the Fill objects do, and the first listed object that has a T wins.
static T Active<T>(string name) where T : Component =>
    Host.World().Where(go => go.name == name).Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null)
    ?? throw new InvalidOperationException("No active " + typeof(T).Name + " named " + name + ".");

// What a screen would show: the scene, each active object, texts, sliders, sounds playing and the player's stats.
static void Look()
{
    Console.WriteLine($"Scene {Host.SceneName} ({Host.Scene}), time {Time.time:0.00} s, time scale {Time.timeScale}");
    foreach (GameObject go in Host.World())
    {
        string text = go.GetComponent<TMP_Text>() is TMP_Text t && t.text != "" ? $" \"{t.text}\"" : "";
        string slider = go.GetComponent<Slider>() is Slider s ? $" slider {s.value:0.##} of {s.minValue:0.##}..{s.maxValue:0.##}" : "";
        string state = go.GetComponent<Animator>()?.State is string a ? " state " + a : "";
        string sprite = go.GetComponent<SpriteRenderer>() is SpriteRenderer r && r.sprite != null ? " sprite " + r.sprite.name : "";
        Console.WriteLine($"  {go.name} {go.transform.position}{text}{slider}{state}{sprite}");
    }
    var playing = Host.World().SelectMany(go => go.GetComponents<AudioSource>()).Where(a => a.isPlaying).Select(a => a.clip?.name);
    Console.WriteLine("Playing: " + string.Join(", ", playing));
    if (PlayerStats.instance != null)
    {
        PlayerStats p = PlayerStats.instance;
        Console.WriteLine($"Player: health {p.health}/{p.maxHealth}, energy {p.energy}/{p.maxEnergy}, key {p.hasKey}, vacation days {p.vacationDays}, " +
            $"alive {p.isAlive}, in merchant room {p.inMerchantRoom}, bottles {p.sixpack?.counter}, score {p.score}");
    }
}

// Does the Unity editor's and player's part on the stand-in of stubs/: builds the menu (scene 0) and
// the game (scene 1) as their scene files would, and plays them in the console.
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Example
{
    /// <summary>
    /// Clickable button for the console: Main calls onClick when the typed line names the object,
    /// and Show prints any object carrying one as [name].
    /// </summary>
    class Button : MonoBehaviour
    {
        public Action onClick;
    }

    public static void Main()
    {
        Load();
        var clock = Stopwatch.StartNew();
        // Each Tick turns the real time since the previous Tick into frames of 0.02 s, at least
        // one; restarting after Run leaves the time spent inside Run uncounted.
        void Tick() { Run(clock.Elapsed.TotalSeconds); clock.Restart(); }
        while (PlayerLoop.running)
        {
            Tick();
            Console.WriteLine(Show());
            string line = Console.ReadLine();
            // This Tick plays out the wait for input before the click is handled, so timers keep
            // real time: a 2.5 s wait runs 125 frames first.
            Tick();
            if (line == null) break;
            // The first active object, in creation order, whose name equals the trimmed line and
            // that has a Button is clicked; no match does nothing.
            PlayerLoop.objects.Where(g => g.activeSelf && g.name == line.Trim()).Select(g => g.GetComponent<Button>())
                .FirstOrDefault(b => b != null)?.onClick();
        }
    }

    /// <summary>
    /// Fills the build settings' scene list and loads scene 0, the menu.
    /// </summary>
    public static void Load()
    {
        PlayerLoop.running = true;
        // Clearing first keeps the list at exactly Menu then Game however often Load runs, so
        // index 0 is the menu and 1 the game.
        SceneManager.buildSettings.Clear();
        SceneManager.buildSettings.AddRange(new Action[] { Menu, Game });
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Runs frames of 1/50 s for the given time, at least one.
    /// </summary>
    public static void Run(double seconds)
    {
        // Rounds to whole frames: 4.98 s gives 249, while 0.005 s rounds to 0 and is raised to 1;
        // the loop also stops once a quit clears running.
        for (int i = Math.Max(1, (int)Math.Round(seconds * 50)); i > 0 && PlayerLoop.running; i--)
        {
            PlayerLoop.Frame(0.02f);
        }
    }

    static void Menu()
    {
        new GameObject("AudioManager").AddComponent<AudioManager>().sounds = new[] { "BGM", "WinSound", "LoseSound" }
            .Select(n => new Sound { name = n, clip = new AudioClip { name = n }, volume = 1, pitch = 1, loop = n == "BGM" }).ToArray();
        var menu = new GameObject("Menu");
        var load = menu.AddComponent<LoadScreenOnClick>();
        AddButton("play", () => load.LoadByIndex(1));
        AddButton("mute", menu.AddComponent<MuteScript>().Mute);
        AddButton("quit", menu.AddComponent<QuitOnClick>().Quit);
    }

    static void Game()
    {
        var canvas = new GameObject("Canvas");
        var gameplay = canvas.AddComponent<Gameplay>();
        var load = canvas.AddComponent<LoadScreenOnClick>();
        // Writes Gameplay's private fields by reflection; a misspelt name makes GetField return
        // null and SetValue throw.
        void Set(string field, object value) => typeof(Gameplay).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(gameplay, value);
        Set("scoreText", new GameObject("score").AddComponent<Text>());
        Set("timerText", new GameObject("timer").AddComponent<Text>());
        Set("Bar", new GameObject("bar").AddComponent<Image>());
        foreach (string hand in new[] { "Rock", "Paper", "Scissors" })
        {
            Set("enemy" + hand + "Sprite", new GameObject("enemy:" + hand.ToLower()));
        }
        var win = new GameObject("YOU WIN");
        win.SetActive(false);
        Set("win", win);
        Set("lose", new GameObject("YOU LOSE"));
        Set("RestartButton", AddButton("restart", () => load.LoadByIndex(1)));
        AddButton("rock", gameplay.Rock);
        AddButton("paper", gameplay.Paper);
        AddButton("scissors", gameplay.Scissors);
        AddButton("menu", () => load.LoadByIndex(0));
        AddButton("mute", canvas.AddComponent<MuteScript>().Mute);
    }

    static GameObject AddButton(string name, Action onClick)
    {
        var button = new GameObject(name);
        button.AddComponent<Button>().onClick = onClick;
        return button;
    }

    static string Show()
    {
        // Each active object shows its Text, else a 10-character bar for an Image (fillAmount 0.5
        // gives #####-----), else [name] for a Button, else its bare name if it has no components;
        // others, such as Canvas, are dropped.
        var shown = PlayerLoop.objects.Where(g => g.activeSelf).Select(g =>
            g.GetComponent<Text>()?.text
            ?? (g.GetComponent<Image>() is Image bar ? new string('#', (int)Math.Round(bar.fillAmount * 10)).PadRight(10, '-')
            : g.GetComponent<Button>() != null ? "[" + g.name + "]"
            : g.GetComponent<Component>() == null ? g.name : null));
        return string.Join("  ", shown.Where(s => s != null)) + (AudioListener.pause ? "  (muted)" : "");
    }
}

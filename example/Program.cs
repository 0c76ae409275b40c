// The example host: loads the scenes from a level file and plays them from commands typed on standard input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Set by Application.quitting and checked before each read and before Show, so the command
    /// that quits prints nothing more.
    /// </summary>
    static bool quit;
    /// <summary>The legend's characters, those drawn later on top: the player over all, walls under all.</summary>
    const string layers = "#>MHV0123456789P";

    public static void Main(string[] args)
    {
        // args[0] is the level file's path; Fill must run first, as LoadScene(0) only accepts an
        // index inside the build list it fills.
        Levels.Fill(File.ReadAllText(args[0]));
        Application.quitting += () => quit = true;
        // LoadScene only records the request; the frame below creates the menu's objects at its
        // end, and their Start runs in the next frame.
        SceneManager.LoadScene(0);
        Engine.Frame();
        Show();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            switch (words[0])
            {
                case "w": Step("Vertical", 1); break;
                case "a": Step("Horizontal", -1); break;
                case "s": Step("Vertical", -1); break;
                case "d": Step("Horizontal", 1); break;
                // The button is held for Wait(.04f), two frames, so GetButtonDown is true on the
                // first; the release is then seen as GetButtonUp on the first of five frames.
                case "space":
                    Input.SetButton("Jump", true);
                    Wait(.04f);
                    Input.SetButton("Jump", false);
                    Wait(.1f);
                    break;
                // Invariant parsing reads "0.5" the same in every locale; 0.5 s runs 25 frames.
                case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                case "click": Click(words[1], words.Skip(2).ToArray()); break;
                default:
                    Console.WriteLine("commands: w, a, s, d, space, wait S, click METHOD [ARG]");
                    // Unknown commands skip Show, so only the usage line is printed.
                    continue;
            }
            if (!quit) Show();
        }
    }

    /// <summary>Holds the axis for one frame, then lets 0.6 s pass with nothing held.</summary>
    static void Step(string axis, float value)
    {
        Input.SetAxis(axis, value);
        Engine.Frame();
        Input.SetAxis(axis, 0);
        // 0.6 s is 30 frames at the fixed 0.02 s step.
        Wait(.6f);
    }

    static void Wait(float seconds)
    {
        // Math.Round rounds halves to even: 0.01 s gives Round(0.5) = 0, so no frame runs.
        for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Engine.Frame();
    }

    /// <summary>Calls the public method on the active scene's component that has it, as a UI button's onClick does; then one frame runs.</summary>
    static void Click(string method, object[] args)
    {
        // Kept objects have build index -1, so only the active scene's components are searched;
        // the first with a public method of that name is used.
        MonoBehaviour target = Object.FindObjectsOfType<MonoBehaviour>()
            .FirstOrDefault(b => b.gameObject.scene.buildIndex == SceneManager.GetActiveScene().buildIndex && b.GetType().GetMethod(method) != null);
        if (target == null) Console.WriteLine("nothing here has " + method);
        else target.GetType().GetMethod(method).Invoke(target, args);
        Engine.Frame();
    }

    static void Show()
    {
        Scene scene = SceneManager.GetActiveScene();
        Console.WriteLine($"== {scene.name} ({scene.buildIndex})");
        if (scene.buildIndex == 0)
            Console.WriteLine("credits " + (Object.FindObjectsOfType<ChangeScene>()[0].credits.activeSelf ? "shown" : "hidden"));
        else
        {
            // One '.' per map character, so each row keeps its own length.
            char[][] grid = Levels.maps[scene.buildIndex - 1].Select(row => new string('.', row.Length).ToCharArray()).ToArray();
            // Symbols absent from layers, such as the blank, sort first at -1; later ones
            // overwrite earlier, so a player standing on a portal shows 'P'.
            foreach (var (t, symbol) in Object.FindObjectsOfType<Transform>().Select(t => (t, Symbol(t.gameObject))).OrderBy(p => layers.IndexOf(p.Item2)))
            {
                // Objects sit at z = -row, and rounding puts a moving one on its nearest tile.
                int x = (int)Math.Round(t.position.x), row = -(int)Math.Round(t.position.z);
                if (symbol != ' ' && row >= 0 && row < grid.Length && x >= 0 && x < grid[row].Length) grid[row][x] = symbol;
            }
            foreach (char[] row in grid) Console.WriteLine(new string(row));
            Console.WriteLine("overlay alpha " + Object.FindObjectsOfType<alphaEffect>()[0].blackEffect.color.a.ToString("0.00", CultureInfo.InvariantCulture));
        }
        // Lists what survives scene loads, such as the menu's Music.
        string[] kept = Object.FindObjectsOfType<Transform>().Where(t => t.gameObject.scene.name == "DontDestroyOnLoad").Select(t => t.name).ToArray();
        if (kept.Length > 0) Console.WriteLine("kept: " + string.Join(", ", kept));
    }

    /// <summary>The legend's character for an object, or a blank for what the map does not show.</summary>
    static char Symbol(GameObject o)
    {
        if (o.tag == "Block") return '#';
        if (o.tag == "Movil") return 'M';
        if (o.tag == "Player") return 'P';
        if (o.GetComponent<nextLevel>() != null) return '>';
        if (o.GetComponent<enemy1Move>() is enemy1Move patrol) return patrol.horizontalMove ? 'H' : 'V';
        // initialRotate 3 gives '3'.
        if (o.GetComponent<enemy2Move>() is enemy2Move watch) return (char)('0' + watch.initialRotate);
        return ' ';
    }
}

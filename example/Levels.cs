// The example's scenes: the menu, and one level per map of a level file, wired as the scripts expect.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Levels
{
    /// <summary>The maps of the level file: maps[i] is build index i + 1.</summary>
    public static readonly List<string[]> maps = new List<string[]>();

    static readonly string[] probes = { "North", "South", "East", "West", "NE", "NW", "SE", "SW" };
    static readonly Vector3[] offsets = {
        Vector3.forward, Vector3.back, Vector3.right, Vector3.left,
        Vector3.forward + Vector3.right, Vector3.forward + Vector3.left, Vector3.back + Vector3.right, Vector3.back + Vector3.left };

    /// <summary>Fills the build list: "Menu" at index 0, then "Level1" to "LevelN", one per map; maps are separated by blank lines.</summary>
    public static void Fill(string levelFile)
    {
        maps.Clear();
        var map = new List<string>();
        foreach (string line in (levelFile + "\n").Split('\n').Select(l => l.TrimEnd('\r')))
        {
            if (line.Trim().Length > 0) map.Add(line);
            else if (map.Count > 0)
            {
                maps.Add(map.ToArray());
                map.Clear();
            }
        }
        SceneManager.buildList.Clear();
        SceneManager.buildList.Add(("Menu", Menu));
        for (int i = 0; i < maps.Count; i++)
        {
            string[] rows = maps[i];
            string name = "Level" + (i + 1);
            SceneManager.buildList.Add((name, () => Level(name, rows)));
        }
    }

    static void Menu()
    {
        var credits = new GameObject("Credits");
        credits.SetActive(false);
        var menu = new GameObject("Menu");
        menu.AddComponent<ChangeScene>().credits = credits;
        menu.AddComponent<QuitApp>();
        var music = new GameObject("Music");
        music.AddComponent<dontDestroy>();
        music.AddComponent<AudioSource>();
    }

    /// <summary>x is the column, z minus the row, so the top row is north.</summary>
    static void Level(string name, string[] rows)
    {
        var blackBG = new GameObject("BlackBG");
        var fade = blackBG.AddComponent<alphaEffect>();
        fade.blackEffect = blackBG.AddComponent<Image>();
        fade.levelInfo = blackBG.AddComponent<Text>();
        fade.levelInfo.text = name;
        fade.timeBlack = 5;
        for (int row = 0; row < rows.Length; row++)
            for (int x = 0; x < rows[row].Length; x++)
            {
                char tile = rows[row][x];
                var at = new Vector3(x, 0, -row);
                if (tile == '#') Box("Wall", "Block", at, 1, false);
                else if (tile == 'M') Box("Movil", "Movil", at, 1, false).AddComponent<attachToPlayer>();
                else if (tile == '>') Portal(at, blackBG);
                else if (tile == 'P')
                {
                    var player = Character<playerMovement>("Player", at, "Checker");
                    player.tag = "Player";
                    player.walkSound = Clip("walkSound");
                    player.pushSound = Clip("pushSound");
                    player.teleportSound = Clip("teleportSound");
                }
                else if (tile == 'H' || tile == 'V') Enemy<enemy1Move>(at).horizontalMove = tile == 'H';
                else if (char.IsDigit(tile)) Enemy<enemy2Move>(at).initialRotate = tile - '0';
            }
    }

    static GameObject Box(string name, string tag, Vector3 at, float size, bool trigger)
    {
        var box = new GameObject(name) { tag = tag };
        box.transform.position = at;
        var collider = box.AddComponent<BoxCollider>();
        collider.size = new Vector3(size, size, size);
        collider.isTrigger = trigger;
        return box;
    }

    static void Portal(Vector3 at, GameObject blackBG)
    {
        GameObject portal = Box("Portal", "Untagged", at, .8f, true);
        portal.AddComponent<AudioSource>();
        var next = portal.AddComponent<nextLevel>();
        next.portalSound = Clip("portalSound");
        next.blackBG = blackBG;
    }

    /// <summary>An enemy is built as the player is, with untagged probes; touching its trigger body reloads the level.</summary>
    static T Enemy<T>(Vector3 at) where T : MonoBehaviour, new()
    {
        T enemy = Character<T>("Enemy", at, "Untagged");
        enemy.GetComponent<CharacterController>().isTrigger = true;
        enemy.gameObject.AddComponent<resetLevel>();
        return enemy;
    }

    /// <summary>A body with an Avatar child and eight probes, North to SW, each on its neighbouring tile, handed to northCheck ... SWCheck.</summary>
    static T Character<T>(string name, Vector3 at, string probeTag) where T : MonoBehaviour, new()
    {
        var body = new GameObject(name);
        body.transform.position = at;
        body.AddComponent<CharacterController>().size = new Vector3(.8f, .8f, .8f);
        body.AddComponent<AudioSource>();
        var script = body.AddComponent<T>();
        Wire(script, "charAnimator", body.AddComponent<Animator>());
        var avatar = new GameObject("Avatar");
        avatar.transform.position = at;
        avatar.transform.parent = body.transform;
        Wire(script, "Avatar", avatar);
        for (int i = 0; i < probes.Length; i++)
        {
            GameObject probe = Box(probes[i], probeTag, at + offsets[i], .5f, true);
            probe.transform.parent = body.transform;
            probe.AddComponent<checkAvailability>();
            Wire(script, (probes[i].Length == 2 ? probes[i] : probes[i].ToLower()) + "Check", probe);
        }
        return script;
    }

    /// <summary>Sets the script's public field of that name, as the editor's inspector does.</summary>
    static void Wire(object script, string field, object value) => script.GetType().GetField(field).SetValue(script, value);

    static AudioClip Clip(string name) => new AudioClip { name = name };
}

// The host's part that Unity's scenes would do: lays out the level the game is on and feeds the players' input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Lays out one of three levels in the engine's scene and runs it from text lines; each line sets
/// the player axes, advances some frames and returns a one-line report. Build resets the static
/// fields that Play and the tests read. When a level script changes Application.loadedLevelName
/// during a frame, Play rebuilds that level before the next frame, into the scene that the engine's
/// LoadLevel has already emptied.
/// </summary>
public static class Program
{
    public static PlayerController[] players;
    public static List<Zone> zones;
    public static Animator manager, totem;
    public static GameObject item;
    static string _level;

    static void Main()
    {
        Build("Level01");
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.WriteLine(Play(line));
    }

    public static string Play(string line)
    {
        // A line is an optional frame count followed by name=value axis pairs. For example, "2
        // H0=1 U0=1" runs two frames with player 0's horizontal and use axes at 1. Axes are
        // cleared first, so a value holds only for its own line.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Input.axes.Clear();
        foreach (var axis in words.Where(w => w.Contains('=')).Select(w => w.Split('=')))
            Input.axes[axis[0]] = float.Parse(axis[1]);
        // An empty line, or one without a leading integer, runs one frame; a count of 0 or less
        // runs none but still reports.
        for (int i = int.TryParse(words.FirstOrDefault(), out int frames) ? frames : 1; i > 0; i--)
        {
            Engine.Step();
            // Any remaining frames of the line run in the rebuilt level with the same axes.
            if (Application.loadedLevelName != _level)
                Build(Application.loadedLevelName);
        }
        var bools = new[] { "_goBlue", "_goGreen", "_repair", "_endGame" }.Where(b => manager.GetBool(b) || totem != null && totem.GetBool(b));
        // The report reads like "P0 -0.45,0.00*", with * after a player whose _isPicked is set.
        // "item is null" means the level has no object at all, while "item == null" uses the
        // engine's overloaded equality and is true once the object is destroyed.
        return string.Join(" ", players.Select(p => $"P{p._id} {p.transform.position.x:0.00},{p.transform.position.y:0.00}{(p._objmng._isPicked ? "*" : "")}"))
            + " | zones " + string.Join(" ", zones.Select(z => z.getNumber(0)))
            + " | " + string.Join(" ", bools)
            + (item is null ? "" : " | object " + (item == null ? "gone" : item.activeSelf ? "shown" : "hidden"));
    }

    public static void Build(string level)
    {
        // Setting _level together with the engine's name keeps Play from rebuilding again. Names
        // are compared exactly, so any name other than "Level02" and "level03" gets the first
        // layout.
        Application.loadedLevelName = _level = level;
        zones = new List<Zone>();
        totem = null;
        item = null;
        var holder = new GameObject(level);
        manager = holder.AddComponent<Animator>();
        players = Enumerable.Range(0, 4).Select(Player).ToArray();
        if (level == "Level02")
        {
            var m = holder.AddComponent<level02Manager>();
            m.topZone = Plate(0, 2);
            m.botZone = Plate(0, -2);
            m._coco = item = Item(1.2f, 2);
            item.SetActive(false);
        }
        else if (level == "level03")
        {
            var m = holder.AddComponent<level03Manager>();
            m._z1 = Plate(-2, 0);
            m._z2 = Plate(2, 0);
            m._z3 = Plate(0, -2);
            m._z4 = Plate(0, 2);
            m._pipe = Plate(-2, -2);
            m._totem = Plate(2, -2);
            m._totemA = totem = new GameObject("Totem").AddComponent<Animator>();
            m._coco = item = Item(-2, 2);
        }
        else
        {
            var m = holder.AddComponent<level01Manager>();
            m._pLeft = Double(-2);
            m._pRight = Double(2);
            m._pLeft._twin = m._pRight;
            m._pRight._twin = m._pLeft;
            var music = holder.AddComponent<SoundManager>();
            music._source = holder.AddComponent<AudioSource>();
            music._intro = new AudioClip { name = "intro" };
            music._loop = new AudioClip { name = "loop" };
        }
    }

    public static GameObject Item(float x, float y)
    {
        var g = Box("Object", x, y, 0.2f);
        var o = g.AddComponent<Object>();
        o.setId(1);
        o.setName("coco");
        g.AddComponent<SpriteRenderer>().sprite = new Sprite();
        g.AddComponent<Rigidbody2D>();
        return g;
    }

    static PlayerController Player(int id)
    {
        // Players start in a row at x -0.45, -0.15, 0.15 and 0.45, with axes named H, V and U
        // followed by their id.
        var g = Box("Player", 0.3f * id - 0.45f, 0, 0.2f);
        g.AddComponent<Rigidbody2D>();
        g.AddComponent<Animator>();
        var p = g.AddComponent<PlayerController>();
        p._id = id;
        p._hori = "H" + id;
        p._vert = "V" + id;
        p._use = "U" + id;
        p._objmng = g.AddComponent<ObjectManager>();
        p._spriteobj = new GameObject("Carried").AddComponent<SpriteRenderer>();
        return p;
    }

    static Zone Plate(float x, float y)
    {
        var z = Box("Plate", x, y, 1).AddComponent<Zone>();
        zones.Add(z);
        return z;
    }

    static DoublePlate Double(float x)
    {
        var z = Plate(x, 0);
        var d = z.gameObject.AddComponent<DoublePlate>();
        d._zone = z;
        return d;
    }

    static GameObject Box(string tag, float x, float y, float size)
    {
        var g = new GameObject(tag) { tag = tag };
        g.transform.position = new Vector2(x, y);
        // size is the side of a square centred on the position. Two boxes touch while both centre
        // distances are below half their summed sizes, which is 0.6 for a player on a plate.
        g.AddComponent<Collider2D>().size = size;
        return g;
    }
}

// The start: does the Unity engine's part for the scripts in src/. It builds the scene they expect,
// as the scene and its prefabs would hold them, and runs the player loop in real time with the keys
// as input: space (start, jump), o and f (the SoundOn and SoundOff buttons), a (ShowAds),
// b (ShowBanner), q (quit).
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Console = System.Console;

/// <summary>
/// Build fills every field except one of Groups and Pool. The rest point at objects in the scene,
/// so Line and the tests read live state.
/// </summary>
public class Game
{
    public GameObject Ball;
    public Runner Runner;
    public Text Score;
    /// <summary>
    /// Build sets either this or Pool, chosen by its pooled flag, and the other stays null.
    /// </summary>
    public New_PlatformManager Groups;
    public PlatformManager Pool;
    public GUIManager Gui;
    public CameraFollow Camera;
    public AutoGenerate Spawner;
    public SoundControl Sound;
    public AdManager Ads;

    /// <summary>
    /// Each call adds a whole new set of objects to the player loop's list and removes none. A
    /// caller that builds twice must reset the loop first, or both scenes run together. The pooled
    /// flag picks the level: a pool of identical platforms, or groups of blocks after a start
    /// platform.
    /// </summary>
    public static Game Build(bool pooled)
    {
        Game game = new Game();
        // The ball comes first: the order of Start is the order of the GameOver handlers, and
        // GUIManager reads the High Score after Runner has saved it.
        game.Ball = Place(new GameObject("Ball") { tag = "Ball" }, 0, 1, 0);
        game.Ball.AddComponent<Rigidbody>();
        game.Ball.AddComponent<SphereCollider>();
        game.Ball.AddComponent<Renderer>();
        game.Runner = game.Ball.AddComponent<Runner>();
        game.Runner.Speed = 4;
        game.Runner.Jump = 450;
        game.Runner.BonusGravity = 10;
        game.Runner.gameOverY = -5;
        game.Score = new GameObject("Score").AddComponent<Text>();
        game.Runner.UI_Score_Value = game.Score.transform;

        GameObject level = new GameObject("Level");
        if (pooled)
        {
            // Made as a prefab, so it stays out of the scene. Only the copies the manager makes
            // count as ground in a tag search, which is why Line and the tests see no prefab.
            GameObject platform = Block("Platform", 3);
            platform.AddComponent<AutoChangePos>();
            game.Pool = level.AddComponent<PlatformManager>();
            game.Pool.Platform = platform.transform;
            game.Pool.numberOfObjects = 12;
            game.Pool.recycleOffset = 6;
            game.Pool.minY = -2;
            game.Pool.maxY = 2;
        }
        else
        {
            GameObject block = Block("Block", 1);
            block.AddComponent<New_ChangePos>();
            GameObject start = Block("StartPlatform", 17);
            start.AddComponent<New_Anim_Group>().Width = 8;
            game.Groups = level.AddComponent<New_PlatformManager>();
            game.Groups.Platform = block.transform;
            game.Groups.StartPlatform = start.transform;
            // Three group prefabs of 5, 6 and 4 markers. The float is the group's OffsetHeight,
            // and each later number becomes Set_MoveType of the marker at that z. In the first
            // group, the marker at z 2 gets 1 and the rest get -1.
            game.Groups.Listobject.Add(Group(block, 0, -1, -1, 1, -1, -1));
            game.Groups.Listobject.Add(Group(block, 0.5f, -1, 0, -1, 3, -1, -1));
            game.Groups.Listobject.Add(Group(block, 0, -1, 2, -1, -1));
            game.Groups.numberOfObjects = 4;
            game.Groups.recycleOffset = 8;
        }

        game.Gui = new GameObject("GUI").AddComponent<GUIManager>();
        game.Gui.gameOverText = Label("Game Over");
        game.Gui.scoreText = Label("High Score");
        // Label writes the object's name as the text, so the value label starts with no text.
        game.Gui.scoreValue = Label("");

        // The camera starts 5 up and 8 behind the ball's start at z 0.
        game.Camera = Place(new GameObject("Camera"), 0, 5, -8).AddComponent<CameraFollow>();
        game.Camera.target = game.Ball.transform;

        GameObject scenery = GameObject.Prefab("Scenery");
        scenery.tag = "Scenery";
        scenery.AddComponent<Renderer>();
        game.Spawner = new GameObject("Spawner").AddComponent<AutoGenerate>();
        game.Spawner.ObjectGen = scenery.transform;
        // The first link of the scenery chain sits in the scene at x 6, z 0. The scenery prefab
        // stays out of the scene, so a search for the Scenery tag finds this object and its
        // copies, never the prefab.
        game.Spawner.StartObject = Place(new GameObject("Scenery") { tag = "Scenery" }, 6, 0, 0).transform;

        GameObject sound = new GameObject("Sound");
        sound.AddComponent<AudioSource>();
        game.Sound = sound.AddComponent<SoundControl>();
        game.Sound.SoundOn_btn = new GameObject("SoundOn").AddComponent<Image>().transform;
        game.Sound.SoundOff_btn = new GameObject("SoundOff").AddComponent<Image>().transform;

        game.Ads = new GameObject("Ads").AddComponent<AdManager>();
        game.Ads.Error = new GameObject("Error").AddComponent<Text>();
        return game;
    }

    /// <summary>
    /// Sets the world position, which is also the local one for an object without a parent, and
    /// returns the same object so it can be used inline.
    /// </summary>
    static GameObject Place(GameObject gameObject, float x, float y, float z)
    {
        gameObject.transform.position = new Vector3(x, y, z);
        return gameObject;
    }

    // A "Ground" prefab one unit high and two wide.
    static GameObject Block(string name, float length)
    {
        // Kept out of the scene as a prefab, so only copies take part in physics and tag searches.
        GameObject block = GameObject.Prefab(name);
        block.tag = "Ground";
        // x is the width and y the height. z, the length, runs the way the ball rolls, so the
        // start platform is 17 long.
        block.AddComponent<BoxCollider>().size = new Vector3(2, 1, length);
        block.AddComponent<Renderer>();
        return block;
    }

    // A group prefab: one marker a unit, each with the way its block is nudged.
    static Transform Group(GameObject block, float offsetHeight, params int[] moveTypes)
    {
        GameObject group = GameObject.Prefab("Group");
        New_Anim_Group anim = group.AddComponent<New_Anim_Group>();
        anim.Platform = block.transform;
        // Width is the marker count, one unit of z each: 5 for the first group Build makes.
        anim.Width = moveTypes.Length;
        anim.OffsetHeight = offsetHeight;
        group.AddComponent<New_Block_Move_Anim>();
        for (int i = 0; i < moveTypes.Length; i++)
        {
            // Placed at z i before being parented. The parent setter keeps the world position, and
            // the group prefab sits at the origin, so the marker's local position is also (0, 0,
            // i).
            GameObject marker = Place(new GameObject("Marker"), 0, 0, i);
            marker.transform.parent = group.transform;
            marker.AddComponent<New_ChangePos>().Set_MoveType = moveTypes[i];
        }
        return group.transform;
    }

    static GUIText Label(string text)
    {
        GUIText label = new GameObject(text).AddComponent<GUIText>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// A new array on each read, in the order game over, score label, score value.
    /// </summary>
    public GUIText[] Texts => new[] { Gui.gameOverText, Gui.scoreText, Gui.scoreValue };

    // What a player would see, as text.
    public string Line()
    {
        Vector3 ball = Ball.transform.position;
        // Only enabled labels are added, each after " | ", so hidden ones add nothing. After a
        // fall the line can gain all three, such as " | Game Over | High Score | 12".
        string texts = string.Concat(Texts.Where(t => t.enabled).Select(t => " | " + t.text));
        string sound = Sound.GetComponent<AudioSource>().enabled ? "on" : "off";
        // Only the SoundOn image is checked: when it is off, SoundOff is reported as showing.
        string button = Sound.SoundOn_btn.GetComponent<Image>().enabled ? "SoundOn" : "SoundOff";
        // Counts only objects in the scene with the Ground tag, so prefabs never add to it.
        return $"t {Time.time:0.0} | ball z {ball.z:0.0} y {ball.y:0.0} | score {Score.text}{texts} | sound {sound} ({button} shows) | ad: {Ads.Error.text} | ground {GameObject.FindGameObjectsWithTag("Ground").Length}";
    }

    /// <summary>
    /// Each loop pass is one 0.02 s frame, paced against a stopwatch to run in real time until q or
    /// the end of piped input.
    /// </summary>
    static void Main(string[] args)
    {
        // Any argument equal to "pooled" picks the pooled level; otherwise the block groups are
        // used.
        Game game = Build(args.Contains("pooled"));
        ConcurrentQueue<int> keys = new ConcurrentQueue<int>();
        // With piped input, a background thread queues every character, then the -1 that Read
        // gives at end of input, which quits like q. As a background thread, it does not keep the
        // process alive while it waits in Read.
        if (Console.IsInputRedirected)
            new Thread(() => { int key; do keys.Enqueue(key = Console.In.Read()); while (key >= 0); }) { IsBackground = true }.Start();
        Stopwatch clock = Stopwatch.StartNew();
        bool playing = false;
        for (int step = 1; ; step++)
        {
            // Console.KeyAvailable throws when input is redirected, so the console is polled only
            // when the reading thread above is not running.
            if (!Console.IsInputRedirected && Console.KeyAvailable)
                keys.Enqueue(Console.ReadKey(true).KeyChar);
            // At most one key is handled per frame, so keys typed together take effect on
            // successive frames.
            if (keys.TryDequeue(out int key))
                switch (key)
                {
                    // The press lasts only for the next frame, since each Step clears input at its
                    // end.
                    case ' ': Input.Press("space"); break;
                    case 'o': game.Sound.SoundOn(); break;
                    case 'f': game.Sound.SoundOff(); break;
                    case 'a': game.Ads.ShowAds(); break;
                    case 'b': game.Ads.ShowBanner(); break;
                    case 'q': case -1: return;
                }
            PlayerLoop.Step(0.02f);
            // Prints a line every 25 frames, which is half a second of game time. It also prints
            // on any frame where Runner switched on or off, such as the start or a fall.
            if (step % 25 == 0 || game.Runner.enabled != playing)
                Console.WriteLine(game.Line());
            playing = game.Runner.enabled;
            // Frame n is due at n times 20 ms of wall time. At step 50 with 990 ms gone, it sleeps
            // 10 ms. When behind, it does not sleep, so it catches up instead of drifting.
            int wait = step * 20 - (int)clock.ElapsedMilliseconds;
            if (wait > 0)
                Thread.Sleep(wait);
        }
    }
}

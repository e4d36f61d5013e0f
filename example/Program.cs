// Example host, playing the Unity player's part on the UnityEngine stand-in: it registers the game's four
// scenes, builds each scene's objects in code with the fields the editor would set, plays frames and turns
// typed lines into mouse and button input. `show` prints the sprites and audio that a screen and speakers would.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    const string Help = "Commands: click METHOD | drag X1 Y1 X2 Y2 | press BUTTON | wait SECONDS | show\n";

    public static void Main()
    {
        Load();
        // The quit flag is checked before each read, so once a script calls Application.Quit no
        // further line is read; a successful command writes an empty string.
        for (string line; !Application.hasQuit && (line = Console.ReadLine()) != null;) Console.Write(Run(line));
        if (Application.hasQuit) Console.WriteLine("The game quit.");
    }

    /// <summary>Registers the build settings, opens scene 0 and plays its first frame.</summary>
    public static void Load()
    {
        // The order sets the build indices, so MainMenu is 0 and SceneManager.LoadScene(2) opens
        // GameOver; Engine.Load kills every object and then builds scene 0.
        Engine.Load(("MainMenu", MainMenuScene), ("Game", GameScene), ("GameOver", GameOverScene), ("HowToPlay", HowToPlayScene));
        // Building a scene only creates objects; their Awake, Start and first Update happen in
        // this Step.
        Engine.Step();
    }

    public static string Run(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Parses with the invariant culture, so "0.5" reads the same under any locale; a bad
        // number throws FormatException, which is caught below so that Help is returned.
        float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        try
        {
            switch (w.FirstOrDefault())
            {
                // A line that matches no case, such as a blank line (null first word), an unknown
                // command or a wrong argument count, falls through to Help.
                case "click" when w.Length == 2: Click(w[1]); return "";
                case "drag" when w.Length == 5: Drag(F(1), F(2), F(3), F(4)); return "";
                case "press" when w.Length == 2: Press(w[1]); return "";
                case "wait" when w.Length == 2: Wait(F(1)); return "";
                case "show" when w.Length == 1: return Show();
            }
        }
        catch (FormatException) { }
        return Help;
    }

    /// <summary>A UI button: runs the method on the active objects' scripts, then the frames of a scene load.</summary>
    public static void Click(string method)
    {
        // The list is a snapshot, because the invoked methods may create or kill objects while
        // this loop runs; a script without a public parameterless method of that name is skipped,
        // and every active script that has one is called.
        foreach (var b in Engine.Active<MonoBehaviour>().ToList())
            b.GetType().GetMethod(method, Type.EmptyTypes)?.Invoke(b, null);
        // 0.2 s at a fixed 0.1 s deltaTime is two frames: a LoadScene issued by the click opens
        // the scene at the end of the first frame, and the second frame wakes and starts the new
        // scene's objects.
        Wait(0.2f);
    }

    public static void Drag(float x1, float y1, float x2, float y2)
    {
        // Press here: the first frame with the button held sends OnMouseDown to the newest active
        // object whose collider contains the point.
        Mouse(x1, y1, true);
        // Moves while still held, so the pressed object's Update sees the target position before
        // the release.
        Mouse(x2, y2, true);
        Engine.Step();
        // Release: OnMouseUp goes to the object pressed at the start, wherever the pointer now is,
        // and the last Step lets the scripts settle.
        Mouse(x2, y2, false);
        Engine.Step();
    }

    static void Mouse(float x, float y, bool held)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.mouseHeld = held;
        Engine.Step();
    }

    public static void Press(string button)
    {
        // The button counts as held for exactly one frame, so GetButton is true only during that
        // Step.
        Input.held.Add(button);
        Engine.Step();
        Input.held.Remove(button);
    }

    public static void Wait(float seconds)
    {
        // Frames are seconds / 0.1 rounded: Wait(1.4) plays 14 frames and Wait(0.5) plays 5, while
        // anything under about 0.05 s plays none.
        for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Engine.Step();
    }

    public static string Show()
    {
        // Objects appear in creation order, and only those active in the hierarchy; an object with
        // both a sprite and an AudioSource gives two lines, and the invariant format prints 0.3
        // rather than 0,3.
        var s = new StringBuilder($"Scene: {SceneManager.GetActiveScene().name}\n");
        foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            var p = o.transform.position;
            var sprite = o.GetComponent<SpriteRenderer>()?.sprite;
            if (sprite != null) s.Append(FormattableString.Invariant($"{o.name} ({p.x}, {p.y}): {sprite.name}\n"));
            var audio = o.GetComponent<AudioSource>();
            if (audio != null) s.Append(FormattableString.Invariant($"{o.name}: volume {audio.volume}\n"));
        }
        return s.ToString();
    }

    /// <summary>
    /// The sprite's name is all that Show prints for it.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    static void MainMenuScene()
    {
        new GameObject("Main Menu").AddComponent<MainMenuScript>();
        // HowToPlayScene builds no music, yet the tests find this Music object there at volume
        // 0.3, so it must be kept across the load; its AudioSource starts at volume 1 in the menu.
        var music = new GameObject("Music") { tag = "Music" };
        music.AddComponent<AudioSource>();
        music.AddComponent<MenuAudio>().volume = 0.3f;
    }

    /// <summary>
    /// HowToPlay and GameOver use the same script; the tests click PlayGame in both to reach the
    /// Game scene.
    /// </summary>
    static void HowToPlayScene() => new GameObject("How To Play").AddComponent<GameOver>();

    static void GameOverScene() => new GameObject("Game Over").AddComponent<GameOver>();

    static void GameScene()
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var music = new GameObject("Game Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<MyUnitySingleton>();
        new GameObject("Quit").AddComponent<QuitGame>();

        // A 3 x 2 grid of slots at x 0 to 2 and y 0 to 1; with 0.9 boxes, slots one unit apart
        // never overlap, because Hits needs 2 * 1 < 0.9 + 0.9.
        for (int x = 0; x < 3; x++)
            for (int y = 0; y < 2; y++)
            {
                var slot = new GameObject("Slot") { tag = "Empty" };
                slot.transform.position = new Vector3(x, y, 0);
                slot.AddComponent<BoxCollider2D>().size = new Vector2(0.9f, 0.9f);
                slot.AddComponent<OcuppiedScript>();
            }

        string[] kinds = { "Horizontal", "Vertical", "Left-Up", "Left-Down", "Right-Up", "Right-Down", "Cross" };
        // Each entry is ordered Left, Up, Right, Down like the sides in Tile: Horizontal {1,0,1,0}
        // is open left and right, and Left-Up {1,1,0,0} is open left and up.
        int[][] paths = { new[] { 1, 0, 1, 0 }, new[] { 0, 1, 0, 1 }, new[] { 1, 1, 0, 0 }, new[] { 1, 0, 0, 1 }, new[] { 0, 1, 1, 0 }, new[] { 0, 0, 1, 1 }, new[] { 1, 1, 1, 1 } };
        // The stock row sits at y = -2 with x equal to the index, so x 0 is Horizontal and x 6 is
        // Cross, the only kind given notCross false.
        for (int i = 0; i < kinds.Length; i++) Tile(kinds[i], paths[i], i, -2, null, kinds[i] != "Cross");

        var timer = new GameObject("Timer").AddComponent<EndTimer>();
        timer.playTime = 30;
        var pieces = new GameObject("Pieces").AddComponent<DestroyPreviousPieces>();
        var pug = new GameObject("Pug");
        pug.AddComponent<SpriteRenderer>().sprite = Art("Pug");
        pug.AddComponent<DestroyPugTime>().durationTime = 2;
        pug.SetActive(false);

        var start = new GameObject("Start Spawn").AddComponent<StartSpawn>();
        var end = new GameObject("End Spawn").AddComponent<EndSpawn>();
        start.spawnPoints = new GameObject[2];
        start.clickDragChildren = new ClickDrag[2];
        end.spawnPoints = new GameObject[2];
        for (int y = 0; y < 2; y++)
        {
            var player = new GameObject("Player");
            player.transform.position = new Vector3(-2, y, 0);
            player.AddComponent<SpriteRenderer>().sprite = Art("Player");
            player.SetActive(false);
            // The inactive start point hides its Start tile and the tile's sides until a script
            // activates it; that tile sits at x = -1 and is open only to the right, facing slot x
            // 0.
            var point = new GameObject("Start Point", start.gameObject);
            point.SetActive(false);
            point.AddComponent<PlayerScript>().myPlayer = player;
            var startTile = Tile("Start", new[] { 0, 0, 1, 0 }, -1, y, point, true);
            // Lit from the start, so the light has a source for the row's first tile.
            startTile.GetComponent<PathArray>().isLit = true;
            start.spawnPoints[y] = point;
            start.clickDragChildren[y] = startTile.GetComponent<ClickDrag>();

            var endPoint = new GameObject("End Point", end.gameObject);
            endPoint.SetActive(false);
            // The End tile at x = 3 is open only on the left, facing slot x 2, and carries the
            // EndScript that links the spawns, timer, pieces and pug.
            var endScript = Tile("End", new[] { 1, 0, 0, 0 }, 3, y, endPoint, true).AddComponent<EndScript>();
            endScript.startSpawn = start;
            endScript.endSpawn = end;
            endScript.destroyPiecesScript = pieces;
            endScript.timerScript = timer;
            endScript.myPug = pug;
            // The tests expect 30 to drop to 25 per completed path, while 12 stays 12 because 12 -
            // 5 falls below minThreshold 10.
            endScript.decreaseTimer = 5;
            endScript.minThreshold = 10;
            end.spawnPoints[y] = endPoint;
        }
    }

    /// <summary>A path tile: its sprite, collider, open sides and drag script, with a child on each side.</summary>
    static GameObject Tile(string kind, int[] path, float x, float y, GameObject parent, bool notCross)
    {
        var tile = new GameObject(kind, parent) { tag = "Tile" };
        tile.transform.position = new Vector3(x, y, 0);
        var rend = tile.AddComponent<SpriteRenderer>();
        tile.AddComponent<BoxCollider2D>().size = new Vector2(0.9f, 0.9f);
        var pathArray = tile.AddComponent<PathArray>();
        pathArray.pathArray = path;
        pathArray.emptySprite = Art(kind);
        pathArray.fullSprite = Art(kind + " lit");
        var drag = tile.AddComponent<ClickDrag>();
        // myCopy points at the tile itself; Instantiate redirects such references to the clone, so
        // a copy's myCopy and its sides' myRend belong to the copy.
        drag.myCopy = tile;
        drag.inactiveSprite = Art(kind + " dim");
        drag.notCross = notCross;
        drag.timeToDestroy = 1;

        string[] sides = { "Left", "Up", "Right", "Down" };
        // With 0.2 boxes, a tile's Right side and the Left side of a tile one unit further right
        // both sit at x + 0.5 and overlap, while two sides of the same tile, 0.5 or more apart,
        // never do.
        float[] dx = { -0.5f, 0, 0.5f, 0 }, dy = { 0, 0.5f, 0, -0.5f };
        for (int i = 0; i < 4; i++)
        {
            var side = new GameObject(sides[i], tile) { tag = sides[i] };
            side.transform.position = new Vector3(x + dx[i], y + dy[i], 0);
            side.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
            side.AddComponent<CollisionDetection>().myRend = rend;
        }
        return tile;
    }
}

/*
 * Runs the brick game headless: Main starts the local ad server, builds the scene and the ad
 * objects in code, then plays it by setting Input.mousePosition, releasing keys and asking Host
 * for contacts, printing the state after each step. Run advances frames of FrameTime and adds the
 * paddle and bound contacts found by position tests. RunUntil repeats single frames with short
 * sleeps until a condition holds. BuildGame must come before Main's lookups, and it sets the bound
 * field that Run reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using Rooster;
using Object = UnityEngine.Object;

// The engine's part: it builds the scene in code, as a Unity scene would hold it, runs its frames and
// reports the contacts that Unity's physics would find.
public static class Program
{
    /// <summary>
    /// Seconds per frame: Run(0.1f) makes about five frames and Run(FrameTime) exactly one.
    /// </summary>
    public const float FrameTime = 0.02f;
    private static GameObject bound;

    public static void Main()
    {
        // Starts listening on the port that BuildRooster's URL names; it reads rooster.json from
        // the program's folder and throws if that file is missing.
        new RoosterServer(8787);
        BuildGame();
        BuildRooster("http://127.0.0.1:8787");
        var gps = Make("GPS", 0, 0).AddComponent<GPSManager>();
        gps.IsActive = gps.AuthenticateNow = true;
        gps.LeaderBoards = new List<string> { "easy", "medium", "hard" };

        var ads = SingletonGame<RoosterAdManager>.Instance;
        RunUntil(() => ads.gameList != null && ads.gameInfo != null);
        Console.WriteLine("Ads: " + string.Join(", ", ads.gameList.Select(g => g.id)) + "; the slot shows " + Object.FindObjectOfType<ItemAd>().gameAd.id);
        Console.WriteLine("Update popup shown: " + SingletonGame<RoosterPopupUpdate>.Instance.panel.activeSelf);
        ads.ShowGooglePlus();

        var ball = Object.FindObjectOfType<Ball>().gameObject;
        // With the camera at the origin, screen x 1 maps to world x 1, where Paddle.Update moves
        // the paddle on the next frames.
        Input.mousePosition = new Vector3(1, 0, 0);
        Run(0.1f);
        // Input.GetKeyUp(KeyCode.Mouse0) is true only after this, so one frame follows for code
        // that polls it.
        Host.ReleaseKey(KeyCode.Mouse0);
        Run(FrameTime);
        Console.WriteLine("Launched at " + ball.GetComponent<Rigidbody2D>().velocity);
        // Paddle.OnCollisionEnter2D sends the ball MoveLeft when its x is below the paddle's, as
        // with a ball near -0.5 and the paddle at 1.
        Host.Contact(ball, SingletonGame<Paddle>.Instance.gameObject);
        Console.WriteLine("Off the paddle's left side at " + ball.GetComponent<Rigidbody2D>().velocity);

        var electric = Object.FindObjectOfType<BallElectric>().gameObject;
        // Hits the electric ball again and again; the loop ends only once the object is destroyed
        // and tests false.
        while (electric)
        {
            Host.Contact(ball, electric);
            Console.WriteLine("Electric ball: " + (electric ? electric.GetComponent<tk2dSprite>().spriteName : "exploded"));
        }
        Host.Contact(ball, Object.FindObjectOfType<Key>().gameObject);
        Host.Contact(ball, Object.FindObjectOfType<Bomb>().gameObject);
        Console.WriteLine("Key and bomb gone: " + (Object.FindObjectOfType<Key>() == null && Object.FindObjectOfType<Bomb>() == null));

        // Finds a brick afresh each pass, so one brick is hit until it is gone before the next;
        // the loop ends when none is left.
        for (var brick = Object.FindObjectOfType<Brick>(); brick != null; brick = Object.FindObjectOfType<Brick>())
        {
            Host.Contact(ball, brick.gameObject);
            Console.WriteLine("Brick: " + (brick ? brick.GetComponent<tk2dSprite>().spriteName : "broken"));
            Run(0.5f);
        }
        // LevelManager counted four bricks in Start, so the fourth call to UpdateNumberBrick is
        // the one that raises the max level to current + 1.
        Console.WriteLine("Level cleared, max level " + GameSharePref.GetMaxLevel());

        var paddle = SingletonGame<Paddle>.Instance;
        foreach (var item in Object.FindObjectsOfType<BrickItem>())
        {
            Input.mousePosition = new Vector3(item.transform.position.x, 0, 0);
            RunUntil(() => !item.gameObject.activeSelf);
            Console.WriteLine("Caught " + item.type + ": coins " + paddle.coins + ", lives " + paddle.lives + ", width x" + paddle.transform.localScale.x
                + ", shield " + paddle.shield.activeSelf + ", trails " + ball.GetComponent<Ball>().trails.Count(t => t.activeSelf)
                + ", balls " + Object.FindObjectsOfType<Ball>().Length + ", bullets " + Object.FindObjectsOfType<Bullet>().Length);
        }
        // The score is 100 per broken brick, e.g. 4 bricks give 400.
        gps.PutScoreLeaderEasy(SingletonGame<GameManager>.Instance.brokenBricks * 100);
        gps.ShowLeaderBoardEasy();
    }

    // Runs frames; items that reach the paddle and bullets that reach the bound touch it.
    public static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += FrameTime)
        {
            Host.Frame(FrameTime);
            foreach (var item in Object.FindObjectsOfType<BrickItem>())
            {
                var paddle = SingletonGame<Paddle>.Instance.transform;
                // An item touches once it is at or below the paddle's y and less than 1 unit from
                // its x, e.g. paddle at (0, -4), item at (0.5, -4.1).
                if (item.transform.position.y <= paddle.position.y && Math.Abs(item.transform.position.x - paddle.position.x) < 1)
                    Host.Contact(item.gameObject, paddle.gameObject);
            }
            foreach (var bullet in Object.FindObjectsOfType<Bullet>())
            {
                if (bullet.transform.position.y >= bound.transform.position.y)
                    Host.Contact(bullet.gameObject, bound);
            }
        }
    }

    // Runs frames until done, giving the server time to answer; about five seconds at most.
    public static void RunUntil(Func<bool> done)
    {
        // done is checked before each try, so a true result runs no frame; after 1000 tries it
        // returns anyway, without saying which happened.
        for (int i = 0; i < 1000 && !done(); i++)
        {
            Thread.Sleep(5);
            Run(FrameTime);
        }
    }

    public static GameObject Make(string name, float x, float y, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        go.tag = tag;
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    // A prefab: inactive, with a trigger collider.
    static T Prefab<T>(string name, string tag) where T : Component
    {
        // Inactive, so PoolUtils.Spawn activates each copy when it hands it out; the name is the
        // key Spawn looks up.
        var go = Make(name, 0, 0, tag, false);
        go.AddComponent<Collider2D>().isTrigger = true;
        return go.AddComponent<T>();
    }

    static T Place<T>(string name, float x, float y) where T : Component
    {
        var go = Make(name, x, y, name);
        go.AddComponent<tk2dSprite>();
        go.AddComponent<Collider2D>();
        return go.AddComponent<T>();
    }

    public static GameObject MakeBrick(float x, float y, params string[] hitSprites)
    {
        var brick = Make("Brick", x, y, "Breakable");
        brick.layer = LayerMask.NameToLayer("Brick");
        brick.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        brick.AddComponent<tk2dSprite>();
        brick.AddComponent<BoxCollider2D>();
        brick.AddComponent<Brick>().hitSprites = hitSprites;
        return brick;
    }

    public static void BuildGame()
    {
        Make("Main Camera", 0, 0).AddComponent<Camera>();
        var paddle = Make("Paddle", 0, -4, "Paddle");
        paddle.AddComponent<BoxCollider2D>();
        paddle.AddComponent<Paddle>().pos = Make("BallPos", 0, -3.5f).transform;
        paddle.GetComponent<Paddle>().shield = Make("Shield", 0, -4.5f, "Untagged", false);
        var ball = Make("Ball", -0.5f, -3.5f, "Ball");
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<Collider2D>();
        ball.AddComponent<Ball>().trails = new[] { Make("Trail1", 0, 0, "Untagged", false), Make("Trail2", 0, 0, "Untagged", false) };

        // Only this brick has hit sprites, one per hit state; the three from the loop at x -1, 1
        // and 3 have none, four bricks in all.
        MakeBrick(-3, 2, "brick_red", "brick_red_cracked", "brick_red_broken");
        for (int x = -1; x <= 3; x += 2)
            MakeBrick(x, 2);
        Place<BallElectric>("BallElectric", -3, 4);
        Place<Bomb>("Bomb", 0, 4);
        Place<Key>("Key", 3, 4);
        bound = Make("Bound", 0, 6, "Bound");
        bound.AddComponent<BoxCollider2D>();

        var managers = Make("Managers", 0, 0);
        managers.AddComponent<GameManager>();
        managers.AddComponent<AudioSource>();
        managers.AddComponent<SoundManager>().clips = new[] { new AudioClip { name = "ball_collide" }, new AudioClip { name = "get_item" } };
        // One inactive prefab per BrickItemType value, eight in all, named after the value and
        // each with timeData 2.
        managers.AddComponent<LevelManager>().brickItems = Enum.GetValues<BrickItemType>().Select(type =>
        {
            var item = Prefab<BrickItem>(type.ToString(), "Item");
            item.type = type;
            item.timeData = 2;
            return item.gameObject;
        }).ToArray();
        // Order: Type1 to Type5 explosions, Type1 to Type3 hits, then Bullet; Spawn finds them by
        // name, so Key's Random.Range(1, 6) always names one of the five explosions.
        managers.AddComponent<PoolUtils>().prefabs = Enumerable.Range(1, 5).Select(i => Prefab<ExplosionAI>("[Explosion]Type" + i, "Effect").transform)
            .Concat(Enumerable.Range(1, 3).Select(i => Prefab<ExplosionAI>("[Hit]Type" + i, "Effect").transform))
            .Append(Prefab<Bullet>("Bullet", "Bullet").transform).ToArray();
    }

    public static void BuildRooster(string url)
    {
        var rooster = Make("Rooster", 0, 0);
        rooster.AddComponent<HTTPClientMain>().url = url;
        var ads = rooster.AddComponent<RoosterAdManager>();
        ads.userId = "player1";
        ads.gameId = "bricks";
        ads.gameVersion = 2;
        ads.urlAdBg = "https://example.com/studio";
        ads.autoLoadAd = true;
        Make("AdSlot", 0, 0).AddComponent<ItemAd>();
        Make("Popup", 0, 0).AddComponent<RoosterPopupUpdate>().panel = Make("UpdatePanel", 0, 0, "Untagged", false);
    }
}

// The Unity player's part: builds the scenes as the editor would wire them, reads key lines and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Maps words of an input line to the names Input.pressed holds: button names for jump and
    /// fire, and KeyCode names for q and r, since GetKeyDown compares key.ToString(). Other words
    /// are ignored.
    /// </summary>
    static readonly Dictionary<string, string> Keys = new() { ["jump"] = "Jump", ["fire"] = "Fire1", ["q"] = "Q", ["r"] = "R" };

    public static void Main()
    {
        bool quit = false;
        // Application.Quit sets this flag, and the loop stops only after the current line has run
        // and its state has been printed.
        Application.quitting += () => quit = true;
        Load("Gameplay");
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Play(line);
            Console.WriteLine(State());
        }
    }

    public static void Load(string scene)
    {
        // build must be set before Engine.Load, which calls it; later scene changes that
        // SceneManager requests also go through Engine.Load and reuse it.
        Engine.build = Build;
        Engine.Load(scene);
    }

    // Held words and a frame count, e.g. "right 30"; keys count on the first frame. "click Name" clicks a button.
    public static void Play(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "click")
        {
            // Every button whose object has that name is clicked in one frame, after new
            // behaviours' Awake and Start and before Update; Input keeps whatever the previous
            // line set.
            Engine.Frame(() => Engine.All<Button>().FindAll(b => b.gameObject.name == words[1]).ForEach(b => b.onClick.Invoke()));
            return;
        }
        // The first word that starts with a digit is the frame count, otherwise 1: "right 30"
        // gives 30 and "jump" gives 1. Such a word that is not a whole number makes int.Parse
        // throw.
        int frames = words.Where(w => char.IsDigit(w[0])).Select(int.Parse).DefaultIfEmpty(1).First();
        // Right wins when both directions are given, and a line with neither sets 0, so a
        // direction holds only for its own line.
        Input.horizontal = words.Contains("right") ? 1 : words.Contains("left") ? -1 : 0;
        Input.pressed.UnionWith(words.Where(Keys.ContainsKey).Select(w => Keys[w]));
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
    }

    static string State()
    {
        var state = Engine.scene;
        foreach (var p in Engine.All<Player>())
        {
            var t = p.transform;
            state += $" player {t.position.x:0.00},{t.position.y:0.00} facing {(t.right.x > 0 ? "right" : "left")}"
                + $" grounded {p.isGrounded} health {p.healthBar.slider.value} \"{p.ammoCounter.ammo.text}\"";
        }
        foreach (var e in Engine.All<Enemy>())
        {
            state += $" enemy {e.transform.position.x:0.00} health {e.health}";
        }
        return state + $" bullets {Engine.All<bullet>().Count + Engine.All<EnemyBullet>().Count}";
    }

    static GameObject Make(string name, float x, float y, float width = 0, float height = 0, Transform parent = null)
    {
        var o = new GameObject(name);
        o.transform.parent = parent;
        o.transform.localPosition = new Vector3(x, y, 0);
        if (width > 0)
        {
            o.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        }
        return o;
    }

    // A bullet prefab, kept out of the scene: a trigger with a Rigidbody2D that gravity does not pull.
    static Rigidbody2D Prefab(string name)
    {
        var o = Make(name, 0, 0, 0.2f, 0.2f);
        // Taken back out of Engine.objects so the template gets no frame calls or physics and All
        // never finds it; copies made by Instantiate are added by the GameObject constructor.
        Engine.objects.Remove(o);
        o.GetComponent<BoxCollider2D>().isTrigger = true;
        var rb = o.AddComponent<Rigidbody2D>();
        rb.gravityScale = 0;
        return rb;
    }

    static void Build(string scene)
    {
        if (scene != "Gameplay")
        {
            var restart = Make("Restart", 0, 0).AddComponent<Button>();
            var exit = Make("Exit", 0, -1).AddComponent<Button>();
            exit.gameObject.AddComponent<Exit>().mybutton = exit;
            if (scene == "GameOver")
            {
                restart.gameObject.AddComponent<restartGame>().mybutton = restart;
            }
            else
            {
                // Any scene other than Gameplay and GameOver gives Restart a fuckyou component
                // instead of restartGame.
                restart.gameObject.AddComponent<fuckyou>().mybutton = restart;
            }
            return;
        }
        // The ground spans y -1 to 0, so its top is at 0; the player, centred at 0.5 with height
        // 1, starts resting on it.
        Make("Ground", 0, -0.5f, 100, 1).tag = "ground";
        var body = Make("Player", 0, 0.5f, 1, 1);
        var player = body.AddComponent<Player>();
        player.rb = body.AddComponent<Rigidbody2D>();
        player.mySprite = body.AddComponent<SpriteRenderer>();
        // Feet is a child box over the player's lowest 0.1: with local centre -0.45 its bottom is
        // at -0.5, the body's own bottom. Step never rests a body on its own child's collider.
        Make("Feet", 0, -0.45f, 0.8f, 0.1f, body.transform).AddComponent<Grounded>();
        var weapon = body.AddComponent<Weapon>();
        weapon.player = player;
        weapon.firePoint = Make("FirePoint", 0.6f, 0, 0, 0, body.transform).transform;
        var shot = Prefab("Bullet");
        shot.gameObject.AddComponent<bullet>().rb = shot;
        weapon.bulletPrefab = shot.gameObject;
        player.healthBar = Make("HealthBar", 0, 0).AddComponent<HealthBar>();
        player.healthBar.slider = player.healthBar.gameObject.AddComponent<Slider>();
        player.ammoCounter = Make("AmmoCounter", 0, 0).AddComponent<Ammo>();
        player.ammoCounter.ammo = player.ammoCounter.gameObject.AddComponent<Text>();
        var enemy = Make("Enemy", 6, 0.5f, 1, 1);
        var fire = enemy.AddComponent<EnemyFire>();
        fire.enemy = enemy.AddComponent<Enemy>();
        enemy.AddComponent<EnemyActing>();
        fire.Firepoint = Make("FirePoint", 0.6f, 0, 0, 0, enemy.transform).transform;
        var enemyShot = Prefab("EnemyBullet");
        enemyShot.gameObject.AddComponent<EnemyBullet>().rb = enemyShot;
        fire.bulletPrefab = enemyShot.gameObject;
        // The wall rises from y 0 to 3, left of the player at x -4.
        Make("Wall", -4, 1.5f, 1, 3).AddComponent<Wall>();
        // The win box at x 15 is marked only by its "Win" tag and gets no script here.
        Make("WinBox", 15, 0.5f, 1, 1).tag = "Win";
    }
}

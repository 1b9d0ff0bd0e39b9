// The host's part that the Unity editor and player play: registers the build's scene list, builds each
// scene in code as its scene file lays it out (plain boxes, no art), runs the frames with keys read
// from standard input and prints what the screen shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    const int Platform = 8;

    public static void Main()
    {
        Register();
        Host.Load(0);
        // The first frame runs before any input is read, as the player shows the menu.
        Host.Frame();
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Run(line));
        }
    }

    public static void Register()
    {
        LayerMask.layerNames[Platform] = "Platform";
        Host.AddScene(0, "MainMenu", BuildMenu);
        Host.AddScene(1, "Level1", () => BuildLevel<Level1StartScene>(3));
        Host.AddScene(2, "Level2", () => BuildLevel<Level2StartScene>(3));
        Host.AddScene(3, "Level3", () => BuildLevel<Level3SceneStarter>(5));
        Host.AddScene(4, "LastScene", () => BuildLevel<LastScene>(5));
    }

    /// <summary>
    /// `N KEY...` holds the keys for N frames, `N` alone runs N frames with no key held, and
    /// `click NAME [ARG]` sends a message to every active object. Returns what the screen shows.
    /// </summary>
    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length > 1 && words[0] == "click")
        {
            Host.SendToAll(words[1], words.Length > 2 ? words[2] : null);
        }
        else if (words.Length > 0)
        {
            KeyCode[] keys = words.Skip(1).Select(key => Enum.Parse<KeyCode>(key, true)).ToArray();
            for (int frame = int.Parse(words[0]); frame > 0 && !Host.quit; frame--)
            {
                Host.Frame(keys);
            }
        }
        return Screen();
    }

    static string Screen()
    {
        string screen = Host.scene;
        GameObject player = GameObject.Find("Player");
        if (player != null)
        {
            Vector3 position = player.transform.position;
            screen += $" | player at {position.x:0.00}, {position.y:0.00} with {player.GetComponent<PlayerMovement2>().lifes} lives";
        }
        foreach (Text text in Host.Active().Select(o => o.GetComponent<Text>()).Where(t => t != null))
        {
            screen += " | " + text.text;
        }
        return screen;
    }

    static void BuildMenu()
    {
        GameObject menu = new GameObject("Menu");
        menu.AddComponent<Text>().text = "Play / Exit";
        GameObject controller = new GameObject("MainMenu");
        controller.AddComponent<MainMenu>().mainMenu = menu;
        controller.AddComponent<testarray>();
    }

    /// <summary>
    /// The three levels and the ending share one layout and differ in the intro and its line count.
    /// </summary>
    static void BuildLevel<T>(int lines) where T : StartSceneController, new()
    {
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<RectTransform>();
        new GameObject("Text").AddComponent<Text>();
        GameObject timer = new GameObject("Timer");
        timer.tag = "Timer";
        timer.AddComponent<Text>();
        timer.AddComponent<Timer>();

        GameObject life = Host.Prefab("Life");
        life.AddComponent<RectTransform>();
        GameObject player = Box("Player", 0, 0, 1, 1, "Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Animator>();
        PlayerMovement2 movement = player.AddComponent<PlayerMovement2>();
        movement.enabled = false;
        movement.moveForce = 2f;
        movement.jumpForce = 4f;
        movement.lifePrefab = life;
        movement.canvas = canvas;
        foreach (string sound in new[] { "jumpSound", "deathSound", "winSound", "hurtSound" })
        {
            Host.Set(movement, sound, player.AddComponent<AudioSource>());
        }

        GameObject camera = new GameObject("Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<StaticCameraController>();

        GameObject menu = new GameObject("GameOverMenu");
        menu.AddComponent<Text>().text = "Game Over";
        menu.SetActive(false);
        GameObject gameOver = new GameObject("GameOver");
        GameOver gameOverScript = gameOver.AddComponent<GameOver>();
        Host.Set(gameOverScript, "gameOverMenu", menu);
        gameOverScript.worldAudio = gameOver.AddComponent<AudioSource>();

        T intro = new GameObject("Intro").AddComponent<T>();
        intro.player = movement;
        intro.maxI = lines;

        // Ground with a pit between x 8 and 9.5; its top is at y -0.5, where the player stands.
        Box("Ground", 2.5f, -1, 11, 1).layer = Platform;
        Box("Ground", 26.75f, -1, 34.5f, 1).layer = Platform;
        Box("CheckPoint", 4, 0, 1, 1, "CheckPoint");
        Box("SpeedBoost", 12, -0.25f, 0.5f, 0.5f).AddComponent<SpeedBoost>();
        Box("JumpBoost", 14, -0.25f, 0.5f, 0.5f).AddComponent<JumpBoost>();
        Box("ShieldBoost", 16, -0.25f, 0.5f, 0.5f).AddComponent<ShieldBoost>();
        Box("LifeBoost", 18, -0.25f, 0.5f, 0.5f).AddComponent<LifeBoost>();

        GameObject enemy = Box("Enemy", 26, -0.15f, 1, 0.7f, "Enemy");
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<SpriteRenderer>();
        enemy.AddComponent<MeleeController>();

        GameObject bullet = Host.Prefab("Projectile");
        bullet.AddComponent<Rigidbody2D>().gravityScale = 0;
        bullet.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.4f);
        bullet.AddComponent<Projectile>();
        GameObject thrower = Box("Thrower", 30, 0, 1, 1, "Enemy");
        thrower.AddComponent<Animator>();
        ThrowAttack attack = thrower.AddComponent<ThrowAttack>();
        attack.bulletPrefab = bullet;
        attack.bulletOffset = 1f;

        Box("DeathPoint", 36, -0.25f, 1, 0.5f, "DeathPoint");
        Box("WinPoint", 42, 2.5f, 1, 6, "WinPoint");
    }

    static GameObject Box(string name, float x, float y, float width, float height, string tag = "Untagged")
    {
        GameObject box = new GameObject(name);
        box.tag = tag;
        box.transform.position = new Vector3(x, y, 0);
        box.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return box;
    }
}

using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;

/// <summary>
/// Does the engine's part for the game's scripts: builds the title and game scenes in code, runs
/// frames from an input script and prints the screen as text.
/// </summary>
public static class Game
{
    private const int PlayerLayer = 9;
    private const int TileLayer = 8;

    public static void Main()
    {
        Setup();
        string line;
        while ((line = System.Console.ReadLine()) != null)
        {
            if (Run(line))
            {
                Print();
            }
        }
    }

    public static void Setup()
    {
        Random.InitState(1);
        Input.mousePosition = new Vector3();
        Engine.Scenes[0] = Title;
        Engine.Scenes[1] = Play;
        Engine.Load(0);
    }

    /// <summary>
    /// Runs a line of the input script, "N [Name[=value] ...]": N frames with those buttons and keys
    /// held and those axes set; Mouse=x,y moves the mouse. Blank lines and comments run nothing.
    /// </summary>
    public static bool Run(string line)
    {
        var words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return false;
        }
        Input.Held.Clear();
        Input.Axes.Clear();
        foreach (var word in words.Skip(1))
        {
            var parts = word.Split('=');
            if (parts.Length == 1)
            {
                Input.Held.Add(word);
            }
            else if (parts[0] == "Mouse")
            {
                var xy = parts[1].Split(',').Select(Number).ToArray();
                Input.mousePosition = new Vector3(xy[0], xy[1], 0);
            }
            else
            {
                Input.Axes[parts[0]] = Number(parts[1]);
            }
        }
        for (int i = int.Parse(words[0]); i > 0; i--)
        {
            Engine.Frame();
        }
        return true;
    }

    private static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    private static string Point(Vector3 p) => string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", p.x, p.y);

    private static void Print()
    {
        var header = string.Format(CultureInfo.InvariantCulture, "time {0:0.00} scene {1}", Time.time, Engine.SceneIndex);
        System.Console.WriteLine(Camera.main ? header + " camera " + Point(Camera.main.transform.position) : header);
        foreach (var g in Engine.Objects)
        {
            var sprite = g.GetComponent<SpriteRenderer>();
            var text = g.GetComponent<TextMeshProUGUI>();
            var shown = sprite && sprite.enabled && sprite.sprite ? sprite.sprite.name : text && text.enabled ? text.text : null;
            if (shown != null)
            {
                System.Console.WriteLine("  " + g.name + " " + Point(g.transform.position) + " " + shown);
            }
        }
    }

    private static void Title()
    {
        var title = new GameObject("Title");
        title.AddComponent<InitialScreen>();
        title.AddComponent<TextMeshProUGUI>().text = "Press Return";
    }

    private static void Play()
    {
        var camera = Make("Main Camera", 0, 0);
        camera.AddComponent<Camera>();
        var cameraShake = camera.AddComponent<CameraBehavior>();
        cameraShake.ShakeDuration = new[] { 0.1f, 0.3f };
        cameraShake.ShakeAmount = new[] { 0.05f, 0.2f };

        var scoreText = Make("Score", -4, 4).AddComponent<TextMeshProUGUI>();
        scoreText.text = "0";
        scoreText.gameObject.AddComponent<Score>().ScoreText = scoreText;
        var gameOver = Make("Game Over", 0, 3);
        var gameOverScreen = gameOver.AddComponent<GameOverScreen>();
        gameOverScreen.MyScoreText = gameOver.AddComponent<TextMeshProUGUI>();
        gameOverScreen.GameplayScoreText = scoreText;
        gameOver.SetActive(false);
        Make("GameManager", 0, 0).AddComponent<GameManager>().GameOverScreen = gameOver;

        var tile = Engine.Prefab(Make("Tile", 0, 0, null, "tile-3"));
        tile.tag = "Spaceship";
        tile.layer = TileLayer;
        var floor = tile.AddComponent<BoxCollider2D>();
        floor.size = new Vector2(1, 1);
        floor.isTrigger = true;
        var wall = tile.AddComponent<BoxCollider2D>();
        wall.size = new Vector2(1, 1);
        wall.enabled = false;
        tile.AddComponent<AudioSource>();
        var shipTile = tile.AddComponent<ShipTile>();
        shipTile.Renderer = tile.GetComponent<SpriteRenderer>();
        shipTile.Sprites = new List<Sprite> { new Sprite { name = "tile-1" }, new Sprite { name = "tile-2" }, shipTile.Renderer.sprite };
        shipTile.Sprites_HP = new List<int> { 0, 2, 4 };
        shipTile.MaxHP = 6;
        shipTile.PlayerLayerMask = 1 << PlayerLayer;
        shipTile.CollidersDeactivate = new List<Collider2D> { floor };
        shipTile.CollidersActivate = new List<Collider2D> { wall };

        var ship = Make("Ship", 0, 0);
        var shipShake = ship.AddComponent<ShipGFX>();
        shipShake.ShakeDuration = 0.2f;
        shipShake.ShakeAmount = 0.1f;
        ship.AddComponent<AudioSource>();
        var builder = Make("Floor", 0, 0, ship.transform).AddComponent<SpaceshipBuilder>();
        builder.ShipTilePrefab = tile;
        builder.Rows = 5;
        builder.Columns = 4;

        var bullet = Engine.Prefab(Make("Bullet", 0, 0, null, "bullet"));
        Circle(bullet, 0.1f, true);
        var projectile = bullet.AddComponent<Projectile>();
        projectile.Speed = 10;
        projectile.Damage = 1;
        projectile.TargetTag = "Enemy";
        projectile.TTL = 1;
        var gunMecha = Mecha("Gun Mecha", -2, -1, "gun-mecha");
        var guns = gunMecha.AddComponent<MechaAction>();
        guns.BulletPrefab = bullet;
        guns.LeftGun = Make("Left Gun", -0.3f, 0.5f, gunMecha.transform).transform;
        guns.RightGun = Make("Right Gun", 0.3f, 0.5f, gunMecha.transform).transform;
        guns.TileMask = 1 << TileLayer;

        var explosion = Engine.Prefab(Make("Explosion", 0, 0, null, "explosion"));
        Circle(explosion, 1, true);
        var blast = explosion.AddComponent<MissileExplosion>();
        blast.Damage = 5;
        blast.TTL = 0.2f;
        var missile = Engine.Prefab(Make("Missile", 0, 0, null, "missile"));
        Circle(missile, 0.1f, true);
        var rocket = missile.AddComponent<Missile>();
        rocket.Speed = 6;
        rocket.TargetTag = "Enemy";
        rocket.TTL = 1;
        rocket.CameraShakeLevel = 1;
        rocket.ExplosionParticles = explosion;
        var rocketMecha = Mecha("Rocket Mecha", 2, -1, "rocket-mecha");
        var launcher = rocketMecha.AddComponent<RL_MechaAction>();
        launcher.MisslePrefab = missile;
        launcher.Gun = Make("Gun", 0, 0.5f, rocketMecha.transform).transform;
        launcher.TileMask = 1 << TileLayer;
        launcher.ShootDelay = 1;

        var engineer = Player("Engineer", -1, 0, "engineer", "", false);
        engineer.AddComponent<GenericMovement>().Speed = 3;
        engineer.AddComponent<GenericRotation>();
        engineer.AddComponent<EngineerAction>().TileMask = 1 << TileLayer;

        var shooter = Player("Shooter", 1, 0, "shooter", "2", true);
        shooter.AddComponent<GenericMovement>().Speed = 3;
        shooter.AddComponent<GenericRotation>();
        shooter.AddComponent<ShooterAction>();
        var flames = Make("Flamethrower", 0, 1.5f, shooter.transform);
        flames.AddComponent<ParticleSystem>();
        var flamesShape = flames.AddComponent<CapsuleCollider2D>();
        flamesShape.size = new Vector2(0.6f, 2);
        flamesShape.isTrigger = true;
        flamesShape.enabled = false;
        flames.AddComponent<Flamethrower>().Damage = 0.5f;

        var sparks = Engine.Prefab(Make("Sparks", 0, 0));
        sparks.AddComponent<ParticleSystem>();
        var enemy = Engine.Prefab(Make("Enemy", 0, 0, null, "enemy"));
        enemy.tag = "Enemy";
        Circle(enemy, 0.3f, true);
        var attack = enemy.AddComponent<EnemyAction>();
        attack.DeathParticles = sparks;
        attack.Damage = 3;
        var health = enemy.AddComponent<Health>();
        health.HealthPoints = 1;
        health.Points = 10;
        health.DeathParticles = sparks;
        enemy.AddComponent<TargetedMovement>().Speed = 2;

        var spawner = Make("Spawner", 0, 0, null, "spawner");
        Make("Portal", 0, 0, spawner.transform).AddComponent<Animator>();
        var spawning = spawner.AddComponent<Spawner>();
        spawning.ToSpawnPrefab = enemy;
        spawning.TimeToStop = 3;
        spawning.IntervalMin = 1;
        spawning.IntervalMax = 2;
        spawning.PositionMin = -1;
        spawning.PositionMax = 1;
        spawning.RotationSpeed = 90;
        Engine.Prefab(spawner);
        var spawners = Make("SpawnersManager", 0, 0).AddComponent<SpawnersManager>();
        spawners.SpawnerPrefab = spawner;
        spawners.DelaysToSpawn = new[] { 3f, 2f };
        spawners.LevelIncreaseTimes = new List<float> { 30, 60 };
        spawners.SpawnPositions = new[]
        {
            Make("North", 0, 6, spawners.transform).transform,
            Make("South", 0, -6, spawners.transform).transform,
            Make("East", 6, 0, spawners.transform).transform,
            Make("West", -6, 0, spawners.transform).transform
        };

        var lever = Make("Lever", 4, 3, null, "lever").AddComponent<Lever>();
        Make("Stamper", 4, 2, null, "stamper").AddComponent<Stamper>().MyLever = lever;
    }

    private static GameObject Make(string name, float x, float y, Transform parent = null, string sprite = null)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, 0);
        if (sprite != null)
        {
            g.AddComponent<SpriteRenderer>().sprite = new Sprite { name = sprite };
        }
        return g;
    }

    private static void Circle(GameObject g, float radius, bool trigger)
    {
        var circle = g.AddComponent<CircleCollider2D>();
        circle.radius = radius;
        circle.isTrigger = trigger;
    }

    private static GameObject Player(string name, float x, float y, string sprite, string axisId, bool joystick)
    {
        var player = Make(name, x, y, null, sprite);
        player.layer = PlayerLayer;
        var input = player.AddComponent<PlayerInput>();
        input.AdditionalAxisID = axisId;
        input.IsJoystick = joystick;
        player.AddComponent<Rigidbody2D>();
        Circle(player, 0.3f, false);
        player.AddComponent<AudioSource>();
        player.AddComponent<Animator>();
        return player;
    }

    /// <summary>
    /// A mecha waits parked: its input, movement and rotation are enabled when the engineer boards it.
    /// </summary>
    private static GameObject Mecha(string name, float x, float y, string sprite)
    {
        var mecha = Player(name, x, y, sprite, "", false);
        mecha.tag = "Mecha";
        mecha.GetComponent<PlayerInput>().enabled = false;
        var movement = mecha.AddComponent<MechaMovement>();
        movement.Speed = 2;
        movement.enabled = false;
        var rotation = mecha.AddComponent<MechaRotation>();
        rotation.RotationSpeed = 3;
        rotation.enabled = false;
        mecha.GetComponent<CircleCollider2D>().radius = 0.4f;
        return mecha;
    }
}

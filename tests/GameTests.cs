/*
 * Each test drives the whole game through Game.Setup and Game.Run, whose string gives a number of
 * frames followed by the inputs held or set during them, then checks what the scene holds. The
 * helpers start a game, tap a button, place an enemy, board a mecha and find tiles, so each Fact
 * reads as a short script of frames. Input reports a press only when a frame's snapshot differs
 * from the one before, so the helpers follow each press with a frame where the button is released.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, on the game as example/ builds it; the engine's state is shared, so they run one at a time.
/// </summary>
public class GameTests
{
    /// <summary>
    /// One idle frame on the title, Return to load scene 1 (the first test checks this), then a
    /// frame without Return so a later Return is seen as a new press.
    /// </summary>
    private static void NewGame()
    {
        Game.Setup();
        Game.Run("1");
        Game.Run("1 Return");
        Game.Run("1");
    }

    /// <summary>
    /// Held for one frame and released for the next, so every repetition yields one fresh Down;
    /// without the release frame, repeated presses would look like one long hold.
    /// </summary>
    private static void Press(string name, int times)
    {
        for (int i = 0; i < times; i++)
        {
            Game.Run("1 " + name);
            Game.Run("1");
        }
    }

    private static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    /// <summary>
    /// Takes the enemy prefab from the spawner prefab held by SpawnersManager, so a test can place
    /// one enemy where it wants instead of waiting for a spawner.
    /// </summary>
    private static GameObject Enemy(Vector3 position)
    {
        var prefab = Find<SpawnersManager>().SpawnerPrefab.GetComponent<Spawner>().ToSpawnPrefab;
        return Object.Instantiate(prefab, position, Quaternion.identity);
    }

    /// <summary>
    /// The engineer is put half a unit from the mecha, close enough to board; the last part of the
    /// leave test shows Fire2 from farther away does not board.
    /// </summary>
    private static void Board(Transform mecha)
    {
        Input.mousePosition = mecha.position + new Vector3(0, 10, 0);
        Find<EngineerAction>().transform.position = mecha.position + new Vector3(0.5f, 0, 0);
        Game.Run("1 Fire2");
        Game.Run("1");
    }

    private static GameObject TileAt(Vector3 position)
    {
        // Single throws unless exactly one tile lies within half a unit, so the position must be a
        // tile centre; tiles sit one unit apart.
        return GameObject.FindGameObjectsWithTag("Spaceship").Single(t => Vector3.Distance(t.transform.position, position) < 0.5f);
    }

    private static string Sprite(GameObject g) => g.GetComponent<SpriteRenderer>().sprite.name;

    private static string Score() => Find<Score>().ScoreText.text;

    [Fact]
    public void ReturnOnTheTitleLoadsTheGame()
    {
        Game.Setup();
        Game.Run("5");
        Assert.Equal(0, Engine.SceneIndex);
        Game.Run("1 Return");
        Assert.Equal(1, Engine.SceneIndex);
    }

    [Fact]
    public void ShipIsBuiltRowsByColumnsAndShiftedBack()
    {
        NewGame();
        var tiles = GameObject.FindGameObjectsWithTag("Spaceship").Select(t => t.transform.position).ToList();
        // Five columns by four rows: x takes five values from -2 to 2 and y four values from -2 to
        // 1.
        Assert.Equal(5 * 4, tiles.Count);
        Assert.Equal(-2, tiles.Min(p => p.x));
        Assert.Equal(2, tiles.Max(p => p.x));
        Assert.Equal(-2, tiles.Min(p => p.y));
        Assert.Equal(1, tiles.Max(p => p.y));
    }

    [Fact]
    public void EngineerWalksAtItsSpeedAndStops()
    {
        NewGame();
        var engineer = Find<EngineerAction>().transform;
        var start = engineer.position.x;
        Game.Run("51 Horizontal=1");
        // The expected distance counts 50 frames of the 51 run, compared to three decimals.
        Assert.Equal(start + engineer.GetComponent<GenericMovement>().Speed * 50 * Time.deltaTime, engineer.position.x, 3);
        Game.Run("2");
        var stopped = engineer.position;
        Game.Run("10");
        // Exact comparison of every coordinate, since this Vector3 has no == or Equals of its own
        // and the default struct equality is used.
        Assert.Equal(stopped, engineer.position);
    }

    [Fact]
    public void PlayersAimAndADrivenMechaTurnsGradually()
    {
        NewGame();
        var engineer = Find<EngineerAction>().transform;
        Game.Run("1 Mouse=2,4");
        // The expected facing is a unit vector, as 0.6² + 0.8² = 1.
        Assert.Equal(0.6f, engineer.up.x, 3);
        Assert.Equal(0.8f, engineer.up.y, 3);
        var shooter = Find<ShooterAction>().transform;
        Game.Run("2 RightHorizontal2=-1");
        Assert.Equal(-1, shooter.up.x, 3);

        var mecha = Find<MechaAction>().transform;
        Board(mecha);
        Game.Run("1 Mouse=3,-1");
        // After one frame the mecha has turned only a little toward +x; 40 more frames bring it
        // fully round.
        Assert.InRange(mecha.up.x, 0.01f, 0.1f);
        Game.Run("40");
        Assert.Equal(1, mecha.up.x, 3);
    }

    [Fact]
    public void RepairRaisesADamagedTileUpToMaxHP()
    {
        NewGame();
        var engineer = Find<EngineerAction>().transform;
        var tile = TileAt(engineer.position);
        Press("Space", 3);
        Assert.Equal("tile-2", Sprite(tile));
        Press("Fire1", 2);
        Assert.Equal("tile-3", Sprite(tile));
        // Five more repairs after reaching tile-3, then three Space presses bring it back to
        // tile-2, the same as from full health; that only holds if repair stops at the maximum.
        Press("Fire1", 5);
        Press("Space", 3);
        Assert.Equal("tile-2", Sprite(tile));
    }

    [Fact]
    public void EngineerBoardsAMechaAndDrivesIt()
    {
        NewGame();
        var engineer = Find<EngineerAction>().gameObject;
        var mecha = Find<MechaAction>().transform;
        Board(mecha);
        Assert.False(engineer.activeSelf);
        var start = mecha.position.x;
        Game.Run("11 Horizontal=1");
        Assert.Equal(start + mecha.GetComponent<GenericMovement>().Speed * 10 * Time.deltaTime, mecha.position.x, 3);
    }

    [Fact]
    public void EngineerLeavesEitherMechaParkedAndCannotBoardItFromAfar()
    {
        NewGame();
        var engineer = Find<EngineerAction>();
        foreach (var mecha in new Component[] { Find<MechaAction>(), Find<RL_MechaAction>() })
        {
            Board(mecha.transform);
            // Drive for 20 frames, then leave; the engineer must reappear where the mecha stopped.
            Game.Run("20 Horizontal=1");
            Press("Fire2", 1);
            Assert.True(engineer.gameObject.activeSelf);
            Assert.Equal(mecha.transform.position, engineer.transform.position);
            Assert.False(mecha.GetComponent<PlayerInput>().enabled);
            var parked = mecha.transform.position;
            Game.Run("20 Horizontal=1");
            Assert.Equal(parked, mecha.transform.position);
        }
        // The engineer is already out here, so staying active after Fire2 shows it did not board
        // from this spot.
        engineer.transform.position = new Vector3(0, 1, 0);
        Press("Fire2", 1);
        Assert.True(engineer.gameObject.activeSelf);
    }

    [Fact]
    public void GunMechaFiresTwoBulletsThatKillAndScore()
    {
        NewGame();
        var mecha = Find<MechaAction>().transform;
        Board(mecha);
        var enemy = Enemy(mecha.position + new Vector3(0, 6, 0));
        Game.Run("1 Fire1");
        Assert.Equal(2, Object.FindObjectsOfType<Projectile>().Length);
        Game.Run("50");
        Assert.True(enemy == null);
        Assert.Equal("10", Score());
    }

    [Fact]
    public void RocketMechaFiresOneMissilePerDelayWhoseBlastKills()
    {
        NewGame();
        var mecha = Find<RL_MechaAction>().transform;
        Board(mecha);
        var enemy = Enemy(mecha.position + new Vector3(0, 4, 0));
        var fired = new HashSet<Missile>();
        // A missile may be gone by a later frame, so every missile seen in any of the 100 frames
        // goes into the set; two in total fixes how often the delay lets one fire.
        for (int i = 0; i < 100; i++)
        {
            Game.Run("1 Fire1");
            fired.UnionWith(Object.FindObjectsOfType<Missile>());
        }
        Assert.Equal(2, fired.Count);
        Assert.True(enemy == null);
        Assert.Equal("10", Score());
    }

    [Fact]
    public void FlamesBurnWhileHeldAndStopOnRelease()
    {
        NewGame();
        var shooter = Find<ShooterAction>().transform;
        var flames = shooter.GetComponentInChildren<Flamethrower>().GetComponent<Collider2D>();
        var enemy = Enemy(shooter.position + new Vector3(0, 2.5f, 0));
        Game.Run("5 Fire12");
        Assert.True(enemy == null);
        Assert.Equal("10", Score());
        Game.Run("1");
        // One frame after release, the flame collider is off.
        Assert.False(flames.enabled);
    }

    [Fact]
    public void SpawnersComeAfterTheirDelaySpawnEnemiesAndGo()
    {
        NewGame();
        // No spawner after 90 frames, one by 110, and it is gone by 310.
        Game.Run("90");
        Assert.Empty(Object.FindObjectsOfType<Spawner>());
        Game.Run("20");
        var spawner = Find<Spawner>();
        Assert.True(spawner != null);
        Assert.NotEmpty(Object.FindObjectsOfType<EnemyAction>());
        Game.Run("200");
        Assert.True(spawner == null);
    }

    [Fact]
    public void EnemyFliesToTheNearestTileDamagesItAndDies()
    {
        NewGame();
        var tile = TileAt(new Vector3(0, 1, 0));
        // (0, 1) is the nearest tile, on the top row, straight below the enemy.
        var enemy = Enemy(new Vector3(0, 5, 0));
        Game.Run("150");
        Assert.True(enemy == null);
        Assert.Equal("tile-2", Sprite(tile));
    }

    [Fact]
    public void SpaceDamagesEveryTileUntilItIsGoneWithThePlayerOnIt()
    {
        NewGame();
        var engineer = Find<EngineerAction>();
        var tiles = GameObject.FindGameObjectsWithTag("Spaceship");
        Press("Space", 3);
        // The array was taken before the tiles were removed, so these checks still reach them.
        Assert.All(tiles, t => Assert.Equal("tile-2", Sprite(t)));
        Press("Space", 4);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Spaceship"));
        Assert.All(tiles, t => Assert.False(t.GetComponent<SpriteRenderer>().enabled));
        Assert.True(engineer == null);
    }

    [Fact]
    public void GameOverShowsTheScoreAndReturnRestarts()
    {
        NewGame();
        Enemy(Find<ShooterAction>().transform.position + new Vector3(0, 2.5f, 0));
        Game.Run("5 Fire12");
        // A kill scores 10 before the game ends, then 100 more frames let a spawner appear, so the
        // game-over cleanup has something to remove.
        Game.Run("100");
        Assert.NotEmpty(Object.FindObjectsOfType<Spawner>());
        Press("Space", 7);
        Assert.Equal("10 points!", Find<GameOverScreen>().GetComponent<TextMeshProUGUI>().text);
        Assert.Empty(Object.FindObjectsOfType<Spawner>());
        Assert.True(Find<SpawnersManager>() == null);
        Game.Run("1 Return");
        Assert.Equal("0", Score());
        Assert.True(Find<GameOverScreen>() == null);
        Assert.True(Find<EngineerAction>() != null);
    }

    [Fact]
    public void EscapeTogglesTheLever()
    {
        NewGame();
        var output = new StringWriter();
        var standard = System.Console.Out;
        // Debug.Log writes to Console here, so the log is captured by swapping the console writer
        // for one frame and restoring it before the assertion.
        System.Console.SetOut(output);
        Game.Run("1 Escape");
        System.Console.SetOut(standard);
        Assert.Contains("Lever with name Lever was toggled", output.ToString());
    }
}

/*
 * Drives the game components through the stub engine with xUnit. The constructor empties the
 * shared scene and calls Example.Build, so every test starts from the same fresh player, camera,
 * manager and nine levels. Tests then fire triggers with Enter, or send Start and Update directly,
 * and assert on positions, velocities, tiles and the loaded scene. StartLevels sets every
 * spawner's chances before sending the manager its Start. Point and AssertAt build and check exact
 * positions.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Example;

// One class: the scene is static, so tests run in turn.
public class GameTests
{
    /// <summary>
    /// LoadScene(null) clears the scene list and sets loadedScene back to null before Build fills
    /// the scene again.
    /// </summary>
    public GameTests()
    {
        SceneManager.LoadScene(null);
        Build();
    }

    void Enter(string tag) => player.SendMessage("OnTriggerEnter2D", Trigger(tag));

    /// <summary>
    /// All flips are allowed (flipChance 1); allNormalChance 1 or 0 picks all-normal or flipped
    /// levels. Both are set before Start runs.
    /// </summary>
    void StartLevels(float allNormalChance)
    {
        foreach (var spawner in manager.backgroundSpawners)
        {
            spawner.allNormalChance = allNormalChance;
            spawner.flipChance = 1;
        }
        manager.gameObject.SendMessage("Start");
    }

    static Transform Point(float x, float y)
    {
        var point = new GameObject("Point").transform;
        point.position = new Vector3(x, y, 0);
        return point;
    }

    /// <summary>
    /// The float comparison is exact on all three fields, z included.
    /// </summary>
    void AssertAt(float x, float y) => Assert.Equal(new Vector3(x, y, 0), player.transform.position);

    /// <summary>
    /// From rest, two RightArrow frames must give velocity 2, animation speed 0.5 and facing +1. At
    /// velocity −5, a LeftArrow frame must leave the velocity as it is, give animation speed 2.5
    /// and turn facing to −1.
    /// </summary>
    [Fact]
    public void WalkPushesBelowMaxSpeedAndTurns()
    {
        var body = player.GetComponent<Rigidbody2D>();
        var animator = player.GetComponent<Animator>();
        player.SendMessage("Start");
        Input.held = new[] { KeyCode.RightArrow };
        player.SendMessage("Update");
        player.SendMessage("Update");
        Assert.Equal((2f, 0.5f, 1f), (body.velocity.x, animator.speed, player.transform.localScale.x));
        body.velocity = new Vector3(-5, 0, 0);
        Input.held = new[] { KeyCode.LeftArrow };
        player.SendMessage("Update");
        Assert.Equal((-5f, 2.5f, -1f), (body.velocity.x, animator.speed, player.transform.localScale.x));
    }

    [Fact]
    public void CameraStaysAbovePlayer()
    {
        // The camera should copy the player's x and y, add 1.2 to y, and keep z at −10.
        player.transform.position = new Vector3(3, 4, 0);
        camera.SendMessage("Start");
        camera.SendMessage("Update");
        Assert.Equal(new Vector3(3, 4 + 1.2f, -10), camera.transform.position);
    }

    [Fact]
    public void OnlyWarpTriggerWarps()
    {
        // A trigger tagged Untagged must leave the player at the origin; only a Warp trigger moves
        // it to warpPoint.
        player.GetComponent<PlayerTeleportsaisyonomiti>().warpPoint = Point(7, 8);
        Enter("Untagged");
        AssertAt(0, 0);
        Enter("Warp");
        AssertAt(7, 8);
    }

    [Fact]
    public void SpawnerPlacesTilesNormalOrFlippedAndClearsThem()
    {
        var spawner = manager.backgroundSpawners[0];
        spawner.transform.position = new Vector3(1, 2, 0);
        spawner.allNormalChance = 0;
        spawner.flipChance = 1;
        spawner.SpawnBackgrounds();
        // Skip(1) drops the template tile that Build created first. The seven new tiles start at
        // the spawner's x = 1 and step by 4.
        var tiles = GameObject.FindGameObjectsWithTag("Tile").Skip(1);
        Assert.Equal(new[] { 1f, 5, 9, 13, 17, 21, 25 }, tiles.Select(tile => tile.transform.position.x));
        Assert.All(tiles, tile => Assert.True(tile.transform.localScale.x == -1 && tile.GetComponent<BackgroundTile>().isFlipped));
        Assert.Equal(Enumerable.Repeat(true, 7), spawner.flipResults);
        spawner.allNormalChance = 1;
        spawner.SpawnBackgrounds();
        Assert.Equal(Enumerable.Repeat(false, 7), spawner.flipResults);
        spawner.ClearBackgrounds();
        // After ClearBackgrounds, only the template tile is left.
        Assert.Single(GameObject.FindGameObjectsWithTag("Tile"));
    }

    [Fact]
    public void CorrectAdvanceMovesToNextLevel()
    {
        StartLevels(1);
        Enter("AdvanceTrigger");
        AssertAt(0, -10);
        Assert.False(manager.backgroundSpawners[0].gameObject.activeSelf);
        // Eight tiles means the template plus one level's seven.
        Assert.Equal(8, GameObject.FindGameObjectsWithTag("Tile").Length);
        // advanceWarpPoints is cut to its first eight entries. Eight more advances from level 1
        // must then end at y = −70.
        manager.advanceWarpPoints = manager.advanceWarpPoints[..8];
        for (int level = 1; level < 9; level++)
            Enter("AdvanceTrigger");
        AssertAt(0, -70);
    }

    [Fact]
    public void CorrectRetreatOnFlippedTileUsesRetreatPointElseAdvancePoint()
    {
        StartLevels(0);
        Enter("RetreatTrigger");
        AssertAt(0, -10);
        // With all levels flipped, a retreat from level 1 must use retreatWarpPoints[2], which is
        // replaced here to prove it.
        manager.retreatWarpPoints[2] = Point(3, -20);
        Enter("RetreatTrigger");
        AssertAt(3, -20);
    }

    [Fact]
    public void WrongChoiceSendsBackToLevelZero()
    {
        StartLevels(1);
        manager.backgroundSpawners[1].allNormalChance = 0;
        manager.incorrectAdvanceWarpPoint = Point(1, 0);
        manager.incorrectRetreatWarpPoint = Point(2, 0);
        Enter("AdvanceTrigger");
        // Level 1 was spawned all flipped; overwriting flipResults[0] afterwards makes the next
        // advance wrong. It lands on incorrectAdvanceWarpPoint and leaves eight tiles.
        manager.backgroundSpawners[1].flipResults[0] = false;
        Enter("AdvanceTrigger");
        AssertAt(1, 0);
        Assert.Equal(8, GameObject.FindGameObjectsWithTag("Tile").Length);
        Enter("AdvanceTrigger");
        AssertAt(0, -10);
        Enter("RetreatTrigger");
        Enter("RetreatTrigger");
        AssertAt(2, 0);
        Enter("AdvanceTrigger");
        AssertAt(0, -10);
    }

    [Fact]
    public void ClearTriggerLoadsClearScene()
    {
        Enter("ClearTrigger");
        // The ClearTrigger must load the scene named exactly "GeamWin".
        Assert.Equal("GeamWin", SceneManager.loadedScene);
    }
}

// Does Unity's part: builds the scene, calls Start, runs 30 frames a command.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Example
{
    /// <summary>
    /// The tests read and replace these fields directly through using static.
    /// </summary>
    public static GameObject player, camera;
    public static GameManager manager;
    static Rigidbody2D body;

    /// <summary>
    /// Builds the whole scene on the stub engine and keeps the player, camera and manager in static
    /// fields. The tests call it again after clearing the scene, so it must create every object it
    /// needs itself.
    /// </summary>
    public static void Build()
    {
        player = new GameObject("Toko_Attack1_1");
        body = player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<TOKOtyan>();
        // The Start object sits at the origin. It is the teleport target and, below, both
        // wrong-choice warp points.
        var start = new GameObject("Start").transform;
        player.AddComponent<PlayerTeleportsaisyonomiti>().warpPoint = start;
        camera = new GameObject("Camera");
        camera.transform.position = new Vector3(0, 1.2f, -10);
        camera.AddComponent<kamera>();
        manager = new GameObject("GameManager").AddComponent<GameManager>();
        player.AddComponent<PlayerController>().gameManager = manager;
        manager.playerTransform = player.transform;
        manager.incorrectAdvanceWarpPoint = manager.incorrectRetreatWarpPoint = start;
        var tile = new GameObject("Tile", "Tile");
        tile.AddComponent<BackgroundTile>();
        // Counting down from 8 adds nine WarpPoint objects at y = −80 up to 0, deepest first in
        // scene order. Spawners are made only for levels 0 to 7.
        for (int level = 8; level >= 0; level--)
        {
            var position = new Vector3(0, -10 * level, 0);
            new GameObject("WarpPoint", "WarpPoint").transform.position = position;
            if (level < 8)
            {
                var spawner = new GameObject("Level").AddComponent<BackgroundSpawner>();
                spawner.transform.position = position;
                Array.Fill(spawner.prefabs, tile);
                // Only level 0's spawner starts active.
                spawner.gameObject.SetActive(level == 0);
                manager.backgroundSpawners[level] = spawner;
            }
        }
    }

    public static Collider2D Trigger(string tag) => new GameObject(tag, tag).AddComponent<Collider2D>();

    /// <summary>
    /// Holds the given keys for 30 frames; a call with no keys releases every key. Each frame moves
    /// the player by velocity/60 and damps velocity by 0.9, then updates the camera so it follows
    /// the moved player. A velocity of 2 moves 0.033 in the first frame and 0.03 in the second.
    /// </summary>
    static void Frames(params KeyCode[] keys)
    {
        Input.held = keys;
        for (int i = 0; i < 30; i++)
        {
            player.SendMessage("Update");
            player.transform.position = player.transform.position + body.velocity * (1 / 60f);
            body.velocity = body.velocity * 0.9f;
            camera.SendMessage("Update");
        }
    }

    public static void Main()
    {
        Build();
        foreach (var go in new[] { player, camera, manager.gameObject })
            go.SendMessage("Start");
        string[] commands = { "left", "right", "advance", "retreat", "warp", "clear" };
        string[] tags = { "AdvanceTrigger", "RetreatTrigger", "Warp", "ClearTrigger" };
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Indices 0 and 1 press a direction key; 2 to 5 fire tags[command − 2], so "warp"
            // fires a trigger tagged Warp.
            int command = Array.IndexOf(commands, line.Trim());
            if (command < 0)
            {
                Console.WriteLine("commands: " + string.Join(", ", commands));
                continue;
            }
            if (command < 2)
            {
                Frames(command == 0 ? KeyCode.LeftArrow : KeyCode.RightArrow);
            }
            else
            {
                player.SendMessage("OnTriggerEnter2D", Trigger(tags[command - 2]));
                Frames();
            }
            var at = player.transform;
            Console.WriteLine($"player {at.position} facing {at.localScale.x} speed {body.velocity.x:0.##}"
                + $" animation {player.GetComponent<Animator>().speed:0.##} camera {camera.transform.position}");
            // Levels lie 10 units apart, so y = −20 gives level 2, and level 8 or beyond prints
            // exit.
            int level = (int)Math.Round(-at.position.y / 10);
            Console.WriteLine(level < 8 ? $"level {level} flipped: {string.Join(" ", manager.backgroundSpawners[level].flipResults)}" : "exit");
            if (SceneManager.loadedScene != null)
                Console.WriteLine("scene " + SceneManager.loadedScene);
        }
    }
}

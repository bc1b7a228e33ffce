/*
 * Spawns a row of prefab tiles spaced 4 units apart along x from this object and randomly mirrors
 * some of them horizontally. It records one flip result per tile in flipResults for the game logic
 * to read. ClearBackgrounds destroys every object spawned so far.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackgroundSpawner : MonoBehaviour
{
    public GameObject[] prefabs = new GameObject[7];

    public float allNormalChance = 0.5f;
    public float flipChance = 0.5f;

    public List<bool> flipResults = new List<bool>();

    private List<GameObject> spawnedObjects = new List<GameObject>();

    public void SpawnBackgrounds()
    {
        flipResults.Clear();

        // Rolled once per spawn: when true, no tile is flipped whatever flipChance is, so with
        // both chances at 0.5 a row has no flips at least half the time.
        bool allNormal = Random.value < allNormalChance;

        for (int i = 0; i < prefabs.Length; i++)
        {
            GameObject prefab = prefabs[i];
            // Tile i sits i*4 units right of this object, e.g. index 3 lands at x+12.
            Vector3 basePos = transform.position + new Vector3(i * 4f, 0f, 0f);
            GameObject go = Instantiate(prefab, basePos, Quaternion.identity);
            spawnedObjects.Add(go);

            bool flipped = false;
            if (!allNormal)
            {
                if (Random.value < flipChance)
                {
                    Vector3 scale = go.transform.localScale;
                    // Negating the x scale mirrors the tile horizontally.
                    scale.x *= -1f;
                    go.transform.localScale = scale;
                    flipped = true;
                }
            }

            BackgroundTile tile = go.GetComponent<BackgroundTile>();
            if (tile != null)
            {
                tile.isFlipped = flipped;
            }

            // Entries line up with prefab indexes and are reset at the start of each spawn.
            flipResults.Add(flipped);
        }
    }

    public void ClearBackgrounds()
    {
        foreach (var go in spawnedObjects)
        {
            Destroy(go);
        }
        spawnedObjects.Clear();
    }
}

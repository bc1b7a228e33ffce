/*
 * Runs a sequence of levels, each with its own background spawner. The player's choice is judged
 * against whether the current level's spawned row has any mirrored tile. A correct choice clears
 * that level and warps the player to the next level's point. A wrong choice clears every spawner
 * and restarts at level 0 from a failure point. currentLevel indexes the spawner and warp arrays
 * together, and ActivateCurrentSpawner enables and spawns that level's row after each move.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public BackgroundSpawner[] backgroundSpawners = new BackgroundSpawner[8];

    public Transform playerTransform;

    public Transform[] advanceWarpPoints = new Transform[8];

    public Transform[] retreatWarpPoints = new Transform[8];

    public Transform incorrectAdvanceWarpPoint;

    public Transform incorrectRetreatWarpPoint;

    public string clearSceneName = "GeamWin";

    private int currentLevel = 0;

    private void Start()
    {
        // Warp points are found by tag at startup and sorted from highest y to lowest, so index 0
        // is the topmost one; the result replaces the inspector array.
        GameObject[] warpObjects = GameObject.FindGameObjectsWithTag("WarpPoint");
        advanceWarpPoints = warpObjects
            .OrderByDescending(go => go.transform.position.y)
            .Select(go => go.transform)
            .ToArray();

        ActivateCurrentSpawner();
    }

    public void CheckPlayerChoice(bool playerChoseToAdvance)
    {
        // Ignores choices once every level is passed.
        if (currentLevel >= backgroundSpawners.Length)
            return;

        bool anyFlipped = backgroundSpawners[currentLevel].flipResults.Contains(true);

        // Advancing is correct only when no tile was flipped; any flipped tile makes retreating
        // the correct choice.
        bool advanceShouldWork = !anyFlipped;
        bool isCorrect =
            (advanceShouldWork && playerChoseToAdvance) ||
            (!advanceShouldWork && !playerChoseToAdvance);

        if (isCorrect)
        {
            WarpToNextLevel(playerChoseToAdvance);
        }
        else
        {
            if (playerChoseToAdvance)
            {
                WarpToIncorrectAdvance();
            }
            else
            {
                WarpToIncorrectRetreat();
            }
        }
    }

    private void WarpToNextLevel(bool isAdvanceChoice)
    {
        if (currentLevel < backgroundSpawners.Length)
        {
            backgroundSpawners[currentLevel].ClearBackgrounds();
            // Hides the finished level's spawner.
            backgroundSpawners[currentLevel].gameObject.SetActive(false);
        }

        currentLevel++;
        // No warp or spawn happens once the index passes the last warp point.
        if (currentLevel >= advanceWarpPoints.Length)
            return;

        Transform warpTarget;
        if (isAdvanceChoice)
        {
            warpTarget = advanceWarpPoints[currentLevel];
        }
        else
        {
            // A retreat falls back to the advance point when this level has no retreat point set.
            if (currentLevel < retreatWarpPoints.Length && retreatWarpPoints[currentLevel] != null)
            {
                warpTarget = retreatWarpPoints[currentLevel];
            }
            else
            {
                warpTarget = advanceWarpPoints[currentLevel];
            }
        }

        playerTransform.position = warpTarget.position;
        ActivateCurrentSpawner();
    }

    private void WarpToIncorrectAdvance()
    {
        foreach (var spawner in backgroundSpawners)
        {
            if (spawner != null)
                spawner.ClearBackgrounds();
        }
        // Reset before activating, so level 0's spawner spawns a fresh row.
        currentLevel = 0;

        // If no failure point is set, the player stays in place but the level still resets.
        if (incorrectAdvanceWarpPoint != null)
        {
            playerTransform.position = incorrectAdvanceWarpPoint.position;
        }

        ActivateCurrentSpawner();
    }

    private void WarpToIncorrectRetreat()
    {
        foreach (var spawner in backgroundSpawners)
        {
            if (spawner != null)
                spawner.ClearBackgrounds();
        }
        currentLevel = 0;

        if (incorrectRetreatWarpPoint != null)
        {
            playerTransform.position = incorrectRetreatWarpPoint.position;
        }

        ActivateCurrentSpawner();
    }

    public void GameClear()
    {
        SceneManager.LoadScene(clearSceneName);
    }

    private void ActivateCurrentSpawner()
    {
        if (currentLevel < backgroundSpawners.Length && backgroundSpawners[currentLevel] != null)
        {
            backgroundSpawners[currentLevel].gameObject.SetActive(true);
            backgroundSpawners[currentLevel].SpawnBackgrounds();
        }
    }
}

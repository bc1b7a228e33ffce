/*
 * Forwards the player's 2D trigger contacts to the GameManager by tag: advance and retreat
 * triggers submit a choice, and the clear trigger loads the clear scene.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public GameManager gameManager;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("AdvanceTrigger"))
        {
            gameManager.CheckPlayerChoice(true);
        }
        else if (other.CompareTag("RetreatTrigger"))
        {
            gameManager.CheckPlayerChoice(false);
        }
        else if (other.CompareTag("ClearTrigger"))
        {
            gameManager.GameClear();
        }
    }
}

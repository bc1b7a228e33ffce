/*
 * Marks a spawned background tile as mirrored; its spawner sets the flag.
 */
using UnityEngine;

public class BackgroundTile : MonoBehaviour
{
    public bool isFlipped = false;
}

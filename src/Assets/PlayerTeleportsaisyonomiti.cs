/*
 * Moves this object to warpPoint whenever it enters a trigger tagged Warp.
 */
using UnityEngine;

public class PlayerTeleportsaisyonomiti : MonoBehaviour
{
    public Transform warpPoint;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Warp"))
        {
            this.transform.position = warpPoint.position;
        }
    }
}

/*
 * Drives a 2D character with the arrow keys by pushing its Rigidbody2D. It faces the sprite toward
 * the pressed direction and scales animation playback with horizontal speed.
 */
using UnityEngine;

public class TOKOtyan : MonoBehaviour
{
    float walkForce = 60.0f;
    float maxWalkSpeed = 5.0f;
    Rigidbody2D rigid2D;
    Animator animator;

    void Start()
    {
        Application.targetFrameRate = 60;

        rigid2D = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        int key = 0;
        if (Input.GetKey(KeyCode.RightArrow)) key = 1;
        // Left wins when both arrows are held, since it is checked last.
        if (Input.GetKey(KeyCode.LeftArrow)) key = -1;

        float speedx = Mathf.Abs(rigid2D.velocity.x);

        if (speedx < maxWalkSpeed)
        {
           rigid2D.AddForce(transform.right * key * walkForce);
        }

        if (key != 0)
        {
            transform.localScale = new Vector3(key, 1, 1);
        }

        animator.speed = speedx / 2.0f;
    }
}

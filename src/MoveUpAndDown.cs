/*
 * Moves the object's local position up and down at speed units per second, between
 * maxBottomDistance below and maxtTopDistance above where it started.
 */
using UnityEngine;

public class MoveUpAndDown : MonoBehaviour
{
    public float speed = 0.2f;

    public float maxtTopDistance = 0.1f;
    public float maxBottomDistance = -0.1f;

    private Vector3 srcPosition = Vector3.zero;
    private int dir = 1;

    private void Start()
    {
        // Signs are forced so that speed and the top limit are positive and the bottom limit is
        // negative. With the defaults the object sweeps 0.2 units each way, taking about one
        // second per sweep.
        speed = Mathf.Abs(speed);

        maxtTopDistance = Mathf.Abs(maxtTopDistance);
        maxBottomDistance = -Mathf.Abs(maxBottomDistance);

        srcPosition = transform.localPosition;

    }

    private void Update()
    {
        transform.localPosition += Vector3.up * dir * speed * Time.deltaTime;

        // Direction flips only after a limit is crossed, so the object can overshoot by one
        // frame's step.
        if (dir > 0)
        {
            if (transform.localPosition.y > (srcPosition.y + maxtTopDistance))
            {
                dir = dir * -1;
            }
        }

        if (dir < 0)
        {
            if (transform.localPosition.y < (srcPosition.y + maxBottomDistance))
            {
                dir = dir * -1;
            }
        }
    }
}

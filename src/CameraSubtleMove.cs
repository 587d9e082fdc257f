/*
 * Sweeps the camera back and forth around a target and keeps it at a fixed distance. Each angle
 * reverses once it passes its limit. With sway off, the camera sits straight behind the target.
 */
using UnityEngine;

public class CameraSubtleMove : MonoBehaviour
{

    public Transform target;
    public float distance = 10.0f;
    public float xSpeed = 250.0f;
    public float ySpeed = 120.0f;
    public float yMinLimit = -20f;
    public float yMaxLimit = 20f;
    public float xMinLimit = -45f;
    public float xMaxLimit = 45f;

    private float x = 0.0f;
    private float y = 0.0f;

    private int yDir = 1;
    private int xDir = 1;

    private bool sway = false;

    void Start()
    {
        // Sweeping starts from the current orientation, its angles read from -180 to 180 like the
        // limits.
        Vector3 angles = transform.eulerAngles;
        x = (angles.y + 180) % 360 - 180;
        y = (angles.x + 180) % 360 - 180;

        // Make the rigid body not change rotation
        if (rigidbody)
        {
            rigidbody.freezeRotation = true;
        }
    }

    public void SwayOn(bool value)
    {
        sway = value;
    }

    void LateUpdate()
    {
        // Don't do anything if target is not defined
        if (target)
        {

            x += xSpeed * xDir * Time.deltaTime;
            y += ySpeed * yDir * Time.deltaTime;

            // The direction flips only when the angle has passed a limit while still moving toward
            // it, so it cannot flip back on the next frame. Example: with yMaxLimit 20, y reaches
            // 20.5 while moving up, yDir becomes -1, and y then falls back inside the range.
            if ((y > yMaxLimit && yDir == 1) || (y < yMinLimit && yDir == -1))
            {
                yDir *= -1;
            }

            if ((x > xMaxLimit && xDir == 1) || (x < xMinLimit && xDir == -1))
            {
                xDir *= -1;
            }

            Quaternion rotation = Quaternion.Euler(y, x, 0);

            // The angles keep advancing while sway is off, but the identity rotation places the
            // camera at the target position plus (0, 0, -distance).
            if (!sway)
                rotation = Quaternion.identity;

            Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;

            transform.rotation = rotation;
            transform.position = position;
        }
    }
}

using UnityEngine;

/// <summary>
/// The knob of a slider, with a value from 0 to 1 along a track of length scene units that starts
/// where the knob is placed. Dragging it moves the value by the distance dragged over length.
/// </summary>
public class ScrollbarButton : MonoBehaviour
{

    public delegate void Callback(float value);

    public float length = 100;
    public float value;

    Callback callback;
    Vector3 trackStart;
    float lastX;

    void Awake()
    {
        trackStart = transform.position;
    }

    public void SetCallback(Callback method)
    {
        callback = method;
    }

    /// <summary>
    /// Moves the knob and, where a callback is set, reports the value.
    /// </summary>
    public void SetValue(float newValue)
    {
        value = newValue;
        transform.position = new Vector3(trackStart.x + value * length, trackStart.y, trackStart.z);

        if (callback != null)
        {
            callback(value);
        }
    }

    void OnMouseDown()
    {
        lastX = Input.mousePosition.x;
    }

    void OnMouseDrag()
    {
        if (!InputManager.Instance.allowed)
        {
            return;
        }

        float x = Input.mousePosition.x;
        SetValue(Mathf.Clamp01(value + (x - lastX) / length));
        lastX = x;
    }
}

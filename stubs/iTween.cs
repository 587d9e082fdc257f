// Stand-in for iTween, the tween plug-in: MoveTo only, moving the object a little each frame.
using UnityEngine;

public class iTween : MonoBehaviour
{

    Vector3 from;
    Vector3 to;
    float time;
    float elapsed;

    /// <summary>
    /// Moves target from where it is to position over time seconds, restarting a move under way.
    /// </summary>
    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        tween.from = target.transform.position;
        tween.to = position;
        tween.time = time;
        tween.elapsed = 0;
    }

    void Update()
    {
        if (elapsed < time)
        {
            elapsed = Mathf.Min(elapsed + Time.deltaTime, time);
            transform.position = Vector3.Lerp(from, to, elapsed / time);
        }
    }
}

using UnityEngine;

/// <summary>
/// Singleton assigned in Awake and cleared on quit. While allowed is false, the scene's buttons and
/// sliders ignore the mouse.
/// </summary>
public class InputManager : MonoBehaviour
{

    static InputManager instance;

    public bool allowed = true;

    public static InputManager Instance
    {
        get { return instance; }
    }

    public void Awake()
    {
        instance = this;
    }

    public void OnApplicationQuit()
    {
        instance = null;
    }
}

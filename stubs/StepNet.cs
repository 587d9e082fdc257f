// Stand-ins for the online song service (StepNet) and its sign-in (UserManager): no network.
// Init prints the page that would open; nobody is signed in unless a test says so.
using UnityEngine;

public class StepNet : MonoBehaviour
{

    static StepNet instance;

    public enum Mode
    {
        Latest,
        Manage,
        Login
    }

    public Mode mode;

    public static StepNet Instance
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

    public void Init(Mode value)
    {
        mode = value;
        Debug.Log("song service: " + mode);
    }
}

public class UserManager : MonoBehaviour
{

    static UserManager instance;

    public bool isLoggedIn;

    public static UserManager Instance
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

using UnityEngine;

/// <summary>
/// A button in the scene. on is the object shown while the button is lit. Presses go to the
/// controller set with SetController, and only while scene input is allowed.
/// </summary>
public class ToggleButton : MonoBehaviour
{

    public GameObject on;

    AuxController controller;

    public void SetController(AuxController value)
    {
        controller = value;
    }

    public void SetState(bool value)
    {
        on.active = value;
    }

    void OnMouseDown()
    {
        if (controller && InputManager.Instance.allowed)
        {
            controller.ChangeSelection(this);
        }
    }
}

using UnityEngine;

/// <summary>
/// Base of the screen's controllers. A ToggleButton hands its presses to ChangeSelection once the
/// controller is set on it.
/// </summary>
public class AuxController : MonoBehaviour
{

    public virtual void ChangeSelection(ToggleButton sender)
    {

    }
}

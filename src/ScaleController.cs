/*
 * Registers no buttons and does nothing on selection or refresh.
 */
using UnityEngine;

public class ScaleController : AuxController
{

    void Start()
    {

    }

    public override void ChangeSelection(ToggleButton sender)
    {

    }

    public void RefreshControl()
    {

    }

}

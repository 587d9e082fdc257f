/*
 * Sway and bloom toggles that apply to CameraController and persist in PlayerPrefs as 1 or 0. On
 * Android and iPhone the whole panel is disabled.
 */
using UnityEngine;

public class VisualControl : AuxController
{
    public ToggleButton swayButton;
    public ToggleButton bloomButton;

    private bool swayOn = true;
    private bool bloomOn = true;

    // Use this for initialization
    void Start()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // On phones the panel and its children are turned off before CameraController is
            // touched; CameraController turns sway and bloom off itself there.
            gameObject.SetActiveRecursively(false);
            return;
        }

        if (PlayerPrefs.HasKey("Bloom"))
        {
            // A missing key keeps the default of on.
            bloomOn = PlayerPrefs.GetInt("Bloom") == 1;
        }

        if (PlayerPrefs.HasKey("Sway"))
        {
            swayOn = PlayerPrefs.GetInt("Sway") == 1;
        }

        swayButton.SetState(swayOn);
        bloomButton.SetState(bloomOn);

        CameraController.Instance.SetSway(swayOn);
        CameraController.Instance.SetBloom(bloomOn);

        // The controller is registered only after the saved state is applied.
        swayButton.SetController(this);
        bloomButton.SetController(this);
    }

    public override void ChangeSelection(ToggleButton sender)
    {
        if (sender == swayButton)
        {
            // Each press flips the flag, updates the button and the camera, and saves the new
            // value at once.
            swayOn = !swayOn;
            sender.SetState(swayOn);

            CameraController.Instance.SetSway(swayOn);

            PlayerPrefs.SetInt("Sway", swayOn ? 1 : 0);
        }

        if (sender == bloomButton)
        {
            bloomOn = !bloomOn;
            sender.SetState(bloomOn);

            CameraController.Instance.SetBloom(bloomOn);

            PlayerPrefs.SetInt("Bloom", bloomOn ? 1 : 0);
        }
    }
}

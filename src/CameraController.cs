/*
 * Keeps the main camera's look and motion settings behind a static instance that other scripts use
 * to switch bloom and sway. On iPhone and Android it also switches to orthographic projection,
 * hides the text camera, applies the cull-all mask and turns sway and bloom off.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{

    static CameraController instance;

    public Camera textCam;

    MonoBehaviour bloom;
    CameraSubtleMove subtleMove;

    public LayerMask cullAll;

    public static CameraController Instance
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

    void Start()
    {
        // The bloom component is found by its type name as a string, so it is held as a plain
        // MonoBehaviour that can only be enabled or disabled.
        bloom = (MonoBehaviour)GetComponent("BloomAndFlares");
        subtleMove = GetComponent<CameraSubtleMove>();

        bool isMobile = Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android;

        textCam.gameObject.active = !isMobile;

        camera.orthographic = isMobile;

        if (isMobile)
        {
            camera.cullingMask = cullAll;
            SetSway(false);
            bloom.enabled = false;
        }
    }

    public void SetBloom(bool value)
    {
        bloom.enabled = value;
    }

    public void SetSway(bool value)
    {
        subtleMove.SwayOn(value);
    }
}

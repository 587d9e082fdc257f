/*
 * Holds two inspector-set camera positions behind a static instance and tweens this object to
 * whichever position it is given, over one second.
 */
using UnityEngine;

public class CameraPositions : MonoBehaviour
{

    static CameraPositions instance;

    public Vector3 mainView;
    public Vector3 advancedOptionsView;

    public static CameraPositions Instance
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

    public void GotoView(Vector3 position)
    {
        iTween.MoveTo(gameObject, position, 1);
    }

}

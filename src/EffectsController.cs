using UnityEngine;

/// <summary>
/// Singleton assigned in Awake and cleared on quit. Keeps the reverb values and applies them to the
/// AudioReverbFilter on the same object.
/// </summary>
public class EffectsController : MonoBehaviour
{

    static EffectsController instance;

    /// <summary>
    /// In millibels.
    /// </summary>
    public float reverbLevel;
    /// <summary>
    /// Decay time in seconds.
    /// </summary>
    public float reverbDecay;

    AudioReverbFilter reverb;

    public static EffectsController Instance
    {
        get { return instance; }
    }

    public void Awake()
    {
        instance = this;
        reverb = GetComponent<AudioReverbFilter>();
    }

    public void OnApplicationQuit()
    {
        instance = null;
    }

    public void SetReverbLevel(float value)
    {
        reverbLevel = value;
        reverb.reverbLevel = value;
    }

    public void SetReverbDecay(float value)
    {
        reverbDecay = value;
        reverb.decayTime = value;
    }
}

/*
 * Maps two 0 to 1 scrollbars linearly onto the reverb level and decay ranges set in the inspector,
 * both when reading the values and when writing them.
 */
using UnityEngine;

public class ReverbController : AuxController
{

    public ScrollbarButton levelScroller;
    public ScrollbarButton decayScroller;

    public float minLevel;
    public float maxLevel;
    public float minDecay;
    public float maxDecay;

    void Start()
    {
        RefreshScrollbars();

        levelScroller.SetCallback(ChangeLevel);
        decayScroller.SetCallback(ChangeDecay);
    }

    public void RefreshScrollbars()
    {
        // Example: a level of 0.5 in a range of 0 to 2 puts the scrollbar at 0.25. Each min must
        // differ from its max, or the position becomes NaN or infinite.
        levelScroller.SetValue((EffectsController.Instance.reverbLevel - minLevel) / (maxLevel - minLevel));
        decayScroller.SetValue((EffectsController.Instance.reverbDecay - minDecay) / (maxDecay - minDecay));
    }

    void ChangeDecay(float newvalue)
    {
        EffectsController.Instance.SetReverbDecay(minDecay + (maxDecay - minDecay) * newvalue);
    }

    void ChangeLevel(float newvalue)
    {
        EffectsController.Instance.SetReverbLevel(minLevel + (maxLevel - minLevel) * newvalue);
    }
}

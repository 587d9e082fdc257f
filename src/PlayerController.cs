/*
 * Connects the play and pause buttons and the volume and tempo scrollbars to AudioPlayback and the
 * global audio listener.
 */
using UnityEngine;

public class PlayerController : AuxController
{
    public ScrollbarButton volumeScroller;
    public ScrollbarButton tempoScroller;

    public ToggleButton playButton;
    public ToggleButton pauseButton;

    public TextMesh tempoBPM;

    void Start()
    {
        playButton.SetController(this);
        pauseButton.SetController(this);

        volumeScroller.SetCallback(VolumeChange);
        volumeScroller.SetValue(1);

        tempoScroller.SetValue(.5f);
        tempoScroller.SetCallback(TempoChange);
    }

    void TempoChange(float newvalue)
    {
        // Scroll positions 0 to 1 map to tempo factors 0.5 to 1.5, with the midpoint giving 1.0.
        // The label shows bpm halved to one decimal, so a bpm of 240 shows "120.0".
        AudioPlayback.Instance.SetTempo(0.5f + newvalue);
        tempoBPM.text = (AudioPlayback.Instance.bpm / 2f).ToString("0.0");
    }

    public override void ChangeSelection(ToggleButton sender)
    {
        if (sender == playButton)
        {
            AudioPlayback.Instance.Play();
        }

        if (sender == pauseButton)
        {
            AudioPlayback.Instance.Pause();
        }
    }

    void VolumeChange(float newValue)
    {
        // Sets the global listener volume from the scroll value.
        AudioListener.volume = newValue;
    }
}

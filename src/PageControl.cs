/*
 * Keeps a row of page buttons with one selected at a time and forwards page changes, copy and
 * paste to AudioPlayback. The index overload selects a page by number, and SilentButtonChange only
 * moves the highlight.
 */
using UnityEngine;

public class PageControl : AuxController
{

    public ToggleButton[] buttons;
    public ToggleButton copyButton;
    public ToggleButton pasteButton;

    public static int pageCount = 8;

    void Start()
    {
        foreach (ToggleButton b in buttons)
        {
            b.SetController(this);
            b.SetState(false);
        }

        copyButton.SetController(this);
        pasteButton.SetController(this);

        // The first page button starts selected; AudioPlayback is not told here.
        buttons[0].SetState(true);
    }

    public void ChangeSelection(int id)
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].SetState(i == id);
        }

        // Highlights the button at id and switches AudioPlayback to that page. Any id outside the
        // array leaves every button off.
        AudioPlayback.Instance.ChangePage(id);
    }

    public override void ChangeSelection(ToggleButton sender)
    {
        // Any press on this panel, including copy and paste, cancels autoplay first.
        AudioPlayback.Instance.CancelAutoPlay();

        if (sender == copyButton)
        {
            AudioPlayback.Instance.CopyPage();
        }
        else if (sender == pasteButton)
        {
            AudioPlayback.Instance.PastePage();
        }
        else
        {
            // Only the sender ends up on, and its array index becomes the page number.
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].SetState(buttons[i] == sender);

                if (buttons[i] == sender)
                {
                    AudioPlayback.Instance.ChangePage(i);
                }
            }
        }
    }

    /// <summary>
    /// Moves the highlight without telling AudioPlayback and without cancelling autoplay.
    /// </summary>
    public void SilentButtonChange(ToggleButton sender)
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].SetState(buttons[i] == sender);
        }
    }
}

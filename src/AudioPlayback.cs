using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Singleton assigned in Awake and cleared on quit. The sequencer: PageControl.pageCount pages of
/// one row per sound, played a step at a time through the AudioSource beside it.
/// </summary>
public class AudioPlayback : MonoBehaviour
{

    static AudioPlayback instance;

    public AudioClip[] sounds;
    public PageControl pageControl;
    public ToggleButton autoPlayButton;

    /// <summary>
    /// Steps per minute: 240 at a tempo factor of 1.
    /// </summary>
    public float bpm = 240;

    /// <summary>
    /// At the end of a page, play the next one instead of starting the page again.
    /// </summary>
    public bool autoPlay;

    Page[] pages;
    Page copiedPage;
    int page;
    int step;
    bool playing;
    float stepTime;
    AudioSource source;

    public static AudioPlayback Instance
    {
        get { return instance; }
    }

    public void Awake()
    {
        instance = this;
        source = GetComponent<AudioSource>();

        pages = new Page[PageControl.pageCount];
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i] = new Page(sounds.Length);
        }
    }

    public void OnApplicationQuit()
    {
        instance = null;
    }

    public void SetTempo(float f)
    {
        bpm = 240 * f;
    }

    public void Play()
    {
        playing = true;
    }

    /// <summary>
    /// Stops playing. The step is kept, so Play carries on from it.
    /// </summary>
    public void Pause()
    {
        playing = false;
    }

    void Update()
    {
        if (!playing)
        {
            return;
        }

        stepTime += Time.deltaTime;

        while (stepTime >= 60f / bpm)
        {
            stepTime -= 60f / bpm;

            for (int i = 0; i < sounds.Length; i++)
            {
                if (pages[page].notes[i, step])
                {
                    source.PlayOneShot(sounds[i]);
                }
            }

            step = (step + 1) % Page.steps;

            if (step == 0 && autoPlay)
            {
                page = (page + 1) % pages.Length;
                pageControl.SilentButtonChange(pageControl.buttons[page]);
            }
        }
    }

    /// <summary>
    /// An id outside the pages leaves the current page as it is.
    /// </summary>
    public void ChangePage(int id)
    {
        if (id >= 0 && id < pages.Length)
        {
            page = id;
        }
    }

    public void CancelAutoPlay()
    {
        autoPlay = false;
        autoPlayButton.SetState(false);
    }

    public void CopyPage()
    {
        copiedPage = new Page(sounds.Length);
        Array.Copy(pages[page].notes, copiedPage.notes, copiedPage.notes.Length);
    }

    /// <summary>
    /// With nothing copied yet the page stays as it is.
    /// </summary>
    public void PastePage()
    {
        if (copiedPage != null)
        {
            Array.Copy(copiedPage.notes, pages[page].notes, copiedPage.notes.Length);
        }
    }

    public void ClearSong()
    {
        foreach (Page p in pages)
        {
            Array.Clear(p.notes, 0, p.notes.Length);
        }
    }

    /// <summary>
    /// The song as one line: the pages separated by commas, each a 1 or 0 for every note, row
    /// after row.
    /// </summary>
    public string SaveData()
    {
        StringBuilder data = new StringBuilder();

        for (int p = 0; p < pages.Length; p++)
        {
            if (p > 0)
            {
                data.Append(',');
            }

            foreach (bool note in pages[p].notes)
            {
                data.Append(note ? '1' : '0');
            }
        }

        return data.ToString();
    }

    /// <summary>
    /// Throws on text that isn't a song, and the song stays as it was.
    /// </summary>
    public void LoadData(string data)
    {
        pages = ParseSong(data);
    }

    /// <summary>
    /// Reads text written by SaveData. Throws a FormatException on a wrong count of pages, a wrong
    /// page length or another character.
    /// </summary>
    public Page[] ParseSong(string data)
    {
        string[] pageData = data.Split(',');

        if (pageData.Length != PageControl.pageCount)
        {
            throw new FormatException("Expected " + PageControl.pageCount + " pages");
        }

        Page[] song = new Page[pageData.Length];

        for (int p = 0; p < song.Length; p++)
        {
            if (pageData[p].Length != sounds.Length * Page.steps)
            {
                throw new FormatException("Expected " + sounds.Length * Page.steps + " notes a page");
            }

            song[p] = new Page(sounds.Length);

            for (int i = 0; i < pageData[p].Length; i++)
            {
                if (pageData[p][i] != '0' && pageData[p][i] != '1')
                {
                    throw new FormatException("Not a note: " + pageData[p][i]);
                }

                song[p].notes[i / Page.steps, i % Page.steps] = pageData[p][i] == '1';
            }
        }

        return song;
    }
}

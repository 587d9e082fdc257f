using UnityEngine;

/// <summary>
/// Singleton assigned in Awake and cleared on quit. Holds a picture of the song in each filled save
/// slot: a pixel for each step of each page across, one row per sound down, white where a note is
/// on.
/// </summary>
public class SongThumbnails : MonoBehaviour
{

    static SongThumbnails instance;

    Texture2D[] thumbs = new Texture2D[18];

    public static SongThumbnails Instance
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
        MakeThumbnails();
    }

    /// <summary>
    /// Redraws the thumbnails of the slots "song0" to "song17" that hold a song.
    /// </summary>
    public void MakeThumbnails()
    {
        for (int i = 0; i < thumbs.Length; i++)
        {
            if (!PlayerPrefs.HasKey("song" + i.ToString()))
            {
                continue;
            }

            Page[] song = AudioPlayback.Instance.ParseSong(PlayerPrefs.GetString("song" + i.ToString()));
            Texture2D thumb = new Texture2D(song.Length * Page.steps, song[0].notes.GetLength(0));
            thumb.name = "song" + i.ToString();

            for (int p = 0; p < song.Length; p++)
            {
                for (int row = 0; row < thumb.height; row++)
                {
                    for (int step = 0; step < Page.steps; step++)
                    {
                        thumb.SetPixel(p * Page.steps + step, row, song[p].notes[row, step] ? Color.white : Color.black);
                    }
                }
            }

            thumb.Apply();
            thumbs[i] = thumb;
        }
    }

    public Texture2D GetThumb(int i)
    {
        return thumbs[i];
    }
}

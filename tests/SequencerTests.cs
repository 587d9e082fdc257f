/*
 * These tests load songs built by Play.Song, play them and count the printed sound lines. They
 * check note timing, tempo, pause, autoplay, copy and paste, the new-song dialog and the rejection
 * of malformed data.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SequencerTests
{
    [Fact]
    public void APlayedSongSoundsItsNotesAtTheirStepsAndFasterAtAHigherTempo()
    {
        Game game = Play.Ready();
        // Row 0 sounds as a kick and row 1 as a snare. The snare at step 2 is expected between
        // 0.66 s and 0.86 s after play.
        AudioPlayback.Instance.LoadData(Play.Song((0, 0, 0), (0, 1, 2)));

        game.Press("playButton");
        Assert.Equal(0, Play.Heard("sound kick"));
        game.Wait(0.66f);
        Assert.Equal(1, Play.Heard("sound kick"));
        Assert.Equal(0, Play.Heard("sound snare"));
        game.Wait(0.2f);
        Assert.Equal(1, Play.Heard("sound snare"));

        AudioPlayback.Instance.LoadData(Play.Song(Enumerable.Range(0, 16).Select(step => (0, 2, step)).ToArray()));
        game.Wait(4);
        int fast = Play.Heard("sound hihat");
        game.Drag("tempoScroller", -50);
        game.Wait(4);
        Assert.InRange(fast, 15, 17);
        // The drag is expected to roughly halve the rate: 15 to 17 hihats in the first 4 s, then 7
        // to 9 in the next 4 s.
        Assert.InRange(Play.Heard("sound hihat") - fast, 7, 9);
    }

    [Fact]
    public void PauseStopsTheSounds()
    {
        Game game = Play.Ready();
        AudioPlayback.Instance.LoadData(Play.Song((0, 3, 0)));
        game.Press("playButton");
        game.Press("pauseButton");

        game.Wait(5);

        Assert.Equal(0, Play.Heard("sound clap"));
    }

    [Fact]
    public void AutoPlayMovesToTheNextPageUntilAPagePress()
    {
        Game game = Play.Ready();
        // The note is on the second page, so it can sound only after autoplay moves on from the
        // empty first page.
        AudioPlayback.Instance.LoadData(Play.Song((1, 0, 0)));

        game.Press("autoPlayButton");
        game.Press("playButton");
        Assert.True(AudioPlayback.Instance.autoPlay);
        game.Wait(4.3f);

        Assert.Equal(new[] { "autoPlayButton", "page2", "swayButton", "bloomButton" }, game.Lit());
        Assert.Equal(1, Play.Heard("sound kick"));

        game.Press("copyButton");
        Assert.False(AudioPlayback.Instance.autoPlay);
        Assert.Equal(new[] { "page2", "swayButton", "bloomButton" }, game.Lit());
    }

    [Fact]
    public void CopyAndPasteCarryAPageToAnother()
    {
        Game game = Play.Ready();
        AudioPlayback.Instance.LoadData(Play.Song((0, 1, 5), (2, 0, 0)));

        // Pasting before any copy is expected to change nothing. Copying page1 onto page3 then
        // replaces that page whole, so its (2, 0, 0) note is gone.
        game.Press("pasteButton");
        game.Press("copyButton");
        game.Press("page3");
        game.Press("pasteButton");

        Assert.Equal(Play.Song((0, 1, 5), (2, 1, 5)), AudioPlayback.Instance.SaveData());
    }

    [Fact]
    public void NewSongClearsEveryNoteAndCloseKeepsThem()
    {
        Game game = Play.Ready();
        // The note (7, 3, 15) is the last digit: 7 * 65 + 3 * 16 + 15 = 518, the final index of
        // the 519-character song.
        string song = Play.Song((0, 0, 0), (7, 3, 15));
        AudioPlayback.Instance.LoadData(song);

        game.Press("newButton");
        game.Tap("CLOSE");
        Assert.Equal(song, AudioPlayback.Instance.SaveData());

        game.Press("newButton");
        game.Tap("NEW");
        Assert.Equal(Play.Song(), AudioPlayback.Instance.SaveData());
        Assert.True(InputManager.Instance.allowed);
    }

    [Theory]
    [InlineData("0")]
    [InlineData("1,1,1,1,1,1,1,1")]
    [InlineData("2")]
    public void MalformedSongDataThrowsAndLeavesTheSong(string change)
    {
        Play.Ready();
        string song = Play.Song((3, 2, 1));
        AudioPlayback.Instance.LoadData(song);
        // The three cases are a ninth page, eight one-digit pages, and every 1 turned into 2.
        string bad = change == "0" ? song + ",0" : change == "2" ? song.Replace('1', '2') : change;

        Assert.Throws<FormatException>(() => AudioPlayback.Instance.LoadData(bad));
        Assert.Equal(song, AudioPlayback.Instance.SaveData());
    }
}

/*
 * These tests press and drag the scene's controls from a ready game and check which buttons are
 * lit, which sounds are printed, and the values that tempo, reverb and volume take. Each one
 * starts from Play.Ready, so the tutorial is closed and earlier output is cleared.
 */
using UnityEngine;
using Xunit;

public class ControlTests
{
    [Fact]
    public void APagePressLightsOnlyThatPageAndPlaysIt()
    {
        Game game = Play.Ready();
        // The one note is row 0, step 0 of the third page, so it plays only once page3 is chosen.
        // The test expects it to be printed as a kick.
        AudioPlayback.Instance.LoadData(Play.Song((2, 0, 0)));

        game.Press("page3");
        game.Press("playButton");
        game.Wait(0.3f);

        Assert.Equal(new[] { "page3", "swayButton", "bloomButton" }, game.Lit());
        Assert.Equal(1, Play.Heard("sound kick"));

        // The selection index counts from zero, so 4 lights page5.
        game.Find("PageControl").GetComponent<PageControl>().ChangeSelection(4);
        Assert.Equal(new[] { "page5", "swayButton", "bloomButton" }, game.Lit());
    }

    [Fact]
    public void TempoDragShowsHalfTheBpm()
    {
        Game game = Play.Ready();

        // A drag of 1000 pins the scroller at its end. The label is expected to show half of
        // AudioPlayback.bpm, as with 120.0 against 240 below.
        game.Drag("tempoScroller", 1000);
        Assert.Equal("180.0", game.Find("tempoBPM").GetComponent<TextMesh>().text);

        game.Drag("tempoScroller", -50);
        Assert.Equal("120.0", game.Find("tempoBPM").GetComponent<TextMesh>().text);
        Assert.Equal(240, AudioPlayback.Instance.bpm);
    }

    [Fact]
    public void ReverbSlidersMapLinearlyBetweenTheSceneRanges()
    {
        Game game = Play.Ready();
        AudioReverbFilter filter = game.Find("EffectsController").GetComponent<AudioReverbFilter>();
        ScrollbarButton level = game.Find("levelScroller").GetComponent<ScrollbarButton>();

        game.Drag("levelScroller", -1000);
        game.Drag("decayScroller", 1000);
        Assert.Equal(-10000, filter.reverbLevel);
        Assert.Equal(20, filter.decayTime);

        // Under the linear map the test names, level 0 gives -10000 and 0.5 gives -4000, so 1
        // gives 2000. Then -7000 lies a quarter of the way: (-7000 + 10000) / 12000 = 0.25.
        game.Drag("levelScroller", 25);
        Assert.Equal(-7000, filter.reverbLevel, 1);
        Assert.Equal(-7000, EffectsController.Instance.reverbLevel, 1);

        EffectsController.Instance.SetReverbLevel(-4000);
        game.Find("ReverbController").GetComponent<ReverbController>().RefreshScrollbars();
        Assert.Equal(0.5f, level.value, 3);
    }

    [Fact]
    public void SwayAndBloomFlipAndAreRememberedAfterARestart()
    {
        Game game = Play.Ready();
        game.Press("swayButton");
        game.Press("bloomButton");

        // Restart keeps PlayerPrefs, unlike Start, so the two presses above must outlive it and
        // leave sway and bloom off.
        game = Play.Restart();
        game.Wait(0.1f);

        Assert.Equal(new[] { "page1" }, game.Lit());
        Assert.Equal("(0.0, 0.0, -10.0)", game.Find("Main Camera").transform.position.ToString());
        Assert.False(game.Find("Main Camera").GetComponent<BloomAndFlares>().enabled);
    }

    [Fact]
    public void ScenePressesDoNothingWhileADialogIsOpen()
    {
        Game game = Play.Ready();
        game.Press("newButton");

        // The new-song dialog is open, so these presses are expected to change neither the lit
        // page nor the volume.
        game.Press("page3");
        game.Drag("volumeScroller", -50);

        Assert.Equal(new[] { "page1", "swayButton", "bloomButton" }, game.Lit());
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void HelpShowsTheTutorialUntilTheNextPress()
    {
        Game game = Play.Ready();

        game.Press("helpButton");
        game.Wait(0.1f);
        Assert.True(Play.Shows("tutorial1"));

        // The press that closes the tutorial is not also acted on, so page1 stays lit.
        game.Press("page3");
        Assert.False(Play.Shows("tutorial1"));
        Assert.Equal(new[] { "page1", "swayButton", "bloomButton" }, game.Lit());
    }
}

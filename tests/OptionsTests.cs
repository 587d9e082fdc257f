/*
 * These tests work the IMGUI dialogs opened by the save, load, export, import, link and exit
 * controls, clicking dialog buttons by caption through Play.Tap. They check the song data in
 * AudioPlayback and PlayerPrefs, the printed output, and that scene input comes back once a dialog
 * closes.
 */
using UnityEngine;
using Xunit;

public class OptionsTests
{
    [Fact]
    public void ASavedSlotLoadsBackWithItsThumbnail()
    {
        Game game = Play.Ready();
        string song = Play.Song((0, 0, 0));
        AudioPlayback.Instance.LoadData(song);

        game.Press("saveButton");
        Assert.Equal(1, Play.Heard("ads: interstitial"));
        // Slot 03 is expected to be stored under the key song2, just as slot 01 goes to song0 in
        // the next test.
        game.Tap("03");
        Assert.True(Play.Shows("Your composition has been successfully saved."));
        game.Tap("CLOSE");
        AudioPlayback.Instance.ClearSong();

        game.Press("loadButton");
        game.Tap("01");
        Assert.True(Play.Shows("LOAD COMPOSITION"));
        // A filled slot is a button whose caption the GUI stub builds from its thumbnail: "image "
        // plus the texture name.
        game.Tap("image song2");

        Assert.Equal(song, AudioPlayback.Instance.SaveData());
        Assert.Empty(GUI.drawn);
        Assert.True(InputManager.Instance.allowed);
    }

    [Fact]
    public void AFilledSlotAsksBeforeItIsOverwritten()
    {
        Game game = Play.Ready();
        AudioPlayback.Instance.LoadData(Play.Song((1, 1, 1)));
        game.Press("saveButton");
        game.Tap("01");
        game.Tap("CLOSE");
        AudioPlayback.Instance.LoadData(Play.Song((2, 2, 2)));
        game.Press("saveButton");

        // Slot 01 holds the first song, so choosing it asks before overwriting. NO keeps the
        // stored data and returns to the save list; YES replaces it.
        game.Tap("image song0");
        game.Tap("NO");
        Assert.True(Play.Shows("SAVE COMPOSITION"));
        Assert.Equal(Play.Song((1, 1, 1)), PlayerPrefs.GetString("song0"));

        game.Tap("image song0");
        game.Tap("YES");
        Assert.Equal(Play.Song((2, 2, 2)), PlayerPrefs.GetString("song0"));
        Assert.True(Play.Shows("Your composition has been successfully saved."));
    }

    [Fact]
    public void ExportShowsTheSongAsItWasAtSaveSelected()
    {
        Game game = Play.Ready();
        string song = Play.Song((4, 1, 3));
        AudioPlayback.Instance.LoadData(song);
        game.Press("saveButton");
        AudioPlayback.Instance.ClearSong();

        // The song was cleared after the save press, yet export is expected to show the data as it
        // stood at that press.
        game.Tap("EXPORT");
        // Waiting lets the dialog draw frames, by which time the area named saveData is expected
        // to have all its text selected.
        game.Wait(0.04f);

        GUIControl area = GUI.drawn.Find(c => c.name == "saveData");
        Assert.Equal(song, area.text);
        Assert.True(area.editor.hasSelection);

        game.Tap("CLOSE");
        game.Press("page2");
        Assert.Contains("page2", game.Lit());
    }

    [Fact]
    public void ImportRejectsEmptyAndMalformedTextAndLoadsASong()
    {
        Game game = Play.Ready();
        string song = Play.Song((5, 0, 9));

        game.Press("loadButton");
        game.Tap("IMPORT");
        game.Tap("LOAD");
        Assert.True(Play.Shows("PLEASE SUPPLY SONG DATA"));
        game.Tap("CLOSE");

        game.Press("loadButton");
        game.Tap("IMPORT");
        game.Type("1,0");
        game.Tap("LOAD");
        Assert.True(Play.Shows("INVALID SONG DATA"));
        // A rejected import must leave the song as it was. Here that is the song with no notes,
        // since the game started with no saved preferences.
        Assert.Equal(Play.Song(), AudioPlayback.Instance.SaveData());
        game.Tap("CLOSE");

        game.Press("loadButton");
        game.Tap("IMPORT");
        game.Type(song);
        game.Tap("LOAD");
        Assert.Equal(song, AudioPlayback.Instance.SaveData());
        Assert.Empty(GUI.drawn);
        Assert.Equal(4, Play.Heard("ads: interstitial"));

        game.Press("loadButton");
        game.Tap("IMPORT");
        game.Tap("CLOSE");
        game.Press("page2");
        Assert.Contains("page2", game.Lit());
    }

    [Fact]
    public void TheSongServiceOpensAtLatestLoginOrManage()
    {
        Game game = Play.Ready();

        game.Press("stepNetButton");
        Assert.Equal(StepNet.Mode.Latest, StepNet.Instance.mode);

        game.Press("saveButton");
        game.Tap("EXPORT");
        game.Tap("BMS Net");
        Assert.Equal(StepNet.Mode.Login, StepNet.Instance.mode);

        // Setting the login flag directly makes the same export path open the manage mode instead
        // of login.
        UserManager.Instance.isLoggedIn = true;
        game.Press("saveButton");
        game.Tap("EXPORT");
        game.Tap("BMS Net");
        Assert.Equal(StepNet.Mode.Manage, StepNet.Instance.mode);
        Assert.True(InputManager.Instance.allowed);
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        Game game = Play.Ready();

        game.Press("rateButton");
        game.Press("twitterButton");
        game.Press("webButton");
        game.Press("facebookButton");

        // This is an exact match: the four OpenURL lines in press order, one interstitial line
        // before the last, and nothing else.
        Assert.Equal("OpenURL market://details?id=com.zalberen.beatmaker2015\nOpenURL market://search?q=pub:%22Big%20Apps%22\nOpenURL http://zalberen.eu\nads: interstitial\nOpenURL https://www.facebook.com/ZalbeRenMusic\n", Play.output.ToString());
    }

    [Fact]
    public void CameraViewsMoveTheTargetOverOneSecond()
    {
        Game game = Play.Ready();
        Transform target = game.Find("Camera Target").transform;
        Vector3 view = CameraPositions.Instance.advancedOptionsView;

        game.Press("advancedButton");
        // Just after the press, the target has moved at most a tenth of the way toward view.y. The
        // range holds only if view.y is zero or below.
        Assert.InRange(target.position.y, view.y * 0.1f, 0);
        game.Wait(1);
        Assert.Equal(view, target.position);

        game.Press("swayButton");
        // With sway off, the camera sits at its rest point but at the target's height.
        Assert.Equal(new Vector3(0, view.y, -10), game.Find("Main Camera").transform.position);

        game.Press("backButton");
        game.Wait(1);
        Assert.Equal(CameraPositions.Instance.mainView, target.position);
    }

    [Fact]
    public void TheExitPanelSwapsWithTheMainCamera()
    {
        Game game = Play.Ready();

        // PanelExit opens the exit panel and hides the main camera, BotonNo reverses that, and
        // BotonSI is expected to request quitting.
        game.Send("OptionsControl", "PanelExit");
        Assert.Equal(1, Play.Heard("ads: interstitial"));
        Assert.True(game.Find("PanelExit").active);
        Assert.False(game.Find("Main Camera").active);

        game.Send("OptionsControl", "BotonNo");
        Assert.False(game.Find("PanelExit").active);
        Assert.True(game.Find("Main Camera").active);

        game.Send("OptionsControl", "BotonSI");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void AutoSelectTextAreasSelectOnceWhenFocused()
    {
        // No game is started here; the test drives the GUI stub alone. Resetting
        // GUICommon.lastKeyboardControl means the first focused draw is expected to select all the
        // text.
        GUI.FocusControl("area");
        GUICommon.lastKeyboardControl = -1;

        GUI.BeginFrame();
        Assert.Equal("song", GUILayoutExt.AutoSelectTextArea("area", "song"));
        Assert.True(GUI.drawn[0].editor.hasSelection);

        GUI.typed = "s";
        GUI.BeginFrame();
        // The typed "s" is appended: Min(4 + 1, 5) = 5 keeps all of "songs". The selection is
        // cleared and not made again while focus stays on the area.
        Assert.Equal("songs", GUILayoutExt.AutoSelectTextArea("area", "song", 5));
        Assert.False(GUI.drawn[0].editor.hasSelection);

        // Resetting the last control again makes the GUIExt form select all once more.
        GUICommon.lastKeyboardControl = -1;
        GUI.BeginFrame();
        GUIExt.AutoSelectTextArea("area", new Rect(), "song");
        Assert.True(GUI.drawn[0].editor.hasSelection);
    }
}

/*
 * Drives the options menu. ToggleButton presses arrive in ChangeSelection and set mode, and OnGUI
 * then draws the dialog for that mode on each GUI pass; the dialog's own buttons move to another
 * mode or back to Off. While any dialog is open, sequencer input through InputManager is switched
 * off, and every path back to Off switches it on again. Songs are saved to and loaded from 18
 * PlayerPrefs slots keyed "song" plus the slot index, with thumbnails from SongThumbnails. Pasted
 * song data goes through LoadSong.
 */
using UnityEngine;

public class OptionsControl : AuxController
{
    public GUISkin guiSkin;

    /// <summary>
    /// Each value selects one dialog in OnGUI. Off draws nothing and leaves sequencer input alone.
    /// </summary>
    public enum Mode
    {
        Off,
		SaveInfo,
        Saving,
        Saved,
        LoadInfo,
        Loading,
        Loaded,
        ClearSong,
        Tutorial1,
        Tutorial2,
        Tutorial3,
        Tutorial4,
        OverWrite,
		Share,
		LoadShared,
		Error
    }

	/// <summary>
	/// The current dialog. It is written by ChangeSelection, Update, the dialog buttons in OnGUI
	/// and LoadSong.
	/// </summary>
	public Mode mode;

    public ToggleButton newButton;
    public ToggleButton saveButton;
    public ToggleButton loadButton;
    public ToggleButton autoPlayButton;
    public ToggleButton helpButton;
    public ToggleButton advancedButton;
    public ToggleButton backButton;
    public ToggleButton stepNetButton;
    public ToggleButton moreButton;
	public ToggleButton facebookButton;
	public ToggleButton twitterButton;
	public ToggleButton webButton;
	public ToggleButton rateButton;


    public ToggleButton proButton;

    public GameObject stepNetTxt;
    Page[] pages;

    int saveId;
    /// <summary>
    /// The serialized current song, taken when the save button is pressed and shown in the Share
    /// dialog.
    /// </summary>
    string saveInfo;
    string id;
    /// <summary>
    /// Text typed or pasted in the LoadShared dialog. It is cleared each time the load button is
    /// pressed.
    /// </summary>
    string songData;

    public Texture tutorial1;
    public Texture tutorial2;
    public Texture tutorial3;

    /// <summary>
    /// Gates closing the first tutorial page. It is false when the page was opened from the help
    /// button, so a mouse release must come before a press can close it.
    /// </summary>
    bool mouseAllowed;

    public Texture saveSpot;
    string author = string.Empty;
    string songTitle = string.Empty;
    /// <summary>
    /// Text shown in the Error dialog. It is set by the empty-data check in LoadShared and by a
    /// failed LoadSong.
    /// </summary>
    string errorMessage = string.Empty;

    /// <summary>
    /// Slot index picked in the save grid when that slot is already taken. The YES button of the
    /// OverWrite dialog writes to it.
    /// </summary>
    int overwritingId;

    public GameObject mainCamera;
    public GameObject panelExit;

    public AdMobBanner banner;

    void Awake()
    {

		// Tracking and ad initialisation happen in Awake, before Start shows the banner.
		GoogleAnalytics.StartTracking();
		//Init Ads
		SA_Singleton<UM_AdManager>.instance.Init();
    }



	void Start ()
    {
        // The menu opens on the first tutorial page with sequencer input off. mouseAllowed is
        // true, so the first press closes the page.
        mode = Mode.Tutorial1;
        InputManager.Instance.allowed = false;

        mouseAllowed = true;

        // Registering this controller makes each button's press call ChangeSelection with that
        // button as sender.
        saveButton.SetController(this);
        loadButton.SetController(this);
        autoPlayButton.SetController(this);
        // The autoplay button starts off. Its visual state is later read back as the source of the
        // toggle.
        autoPlayButton.SetState(false);
        newButton.SetController(this);
        helpButton.SetController(this);
        advancedButton.SetController(this);
        backButton.SetController(this);
        stepNetButton.SetController(this);
        moreButton.SetController(this);
		facebookButton.SetController (this);
		twitterButton.SetController (this);
		webButton.SetController (this);
		rateButton.SetController (this);
        proButton.SetController(this);

		banner.ShowBanner ();
    }

    /// <summary>
    /// Only the first tutorial page reacts here. A mouse-button press closes it and turns sequencer
    /// input back on, once mouseAllowed: the press on the help button that opened it does not.
    /// </summary>
    public void Update()
    {
        switch (mode)
        {
            case Mode.Tutorial1:
                if (Input.GetMouseButtonUp(0))
                    mouseAllowed = true;

                if (Input.GetMouseButtonDown(0) && mouseAllowed)
                {
                    mode = Mode.Off;
                    InputManager.Instance.allowed = true;
                }
                break;
        }
    }

    public void BotonSI()
    {
        // Confirms the exit panel that PanelExit opens, and quits the application.
        Application.Quit();
    }

    public void BotonNo()
    {
        // Undoes PanelExit: brings the main camera back and hides the exit panel.
        mainCamera.SetActive(true);
        panelExit.SetActive(false);
    }

    public void PanelExit()
    {
        // An interstitial ad is requested before the exit panel replaces the main camera.
        SA_Singleton<UM_AdManager>.instance.StartInterstitialAd();
        panelExit.SetActive(true);
        mainCamera.SetActive(false);
    }

    /// <summary>
    /// Each branch is a separate if that compares sender with one button. A mode set here is drawn
    /// from the next OnGUI pass on.
    /// </summary>
    public override void ChangeSelection(ToggleButton sender)
    {
        if (sender == saveButton)
        {
            errorMessage = string.Empty;

            // Resets the shared keyboard-control marker before the save dialog opens.
            GUICommon.lastKeyboardControl = -1;

            mode = Mode.SaveInfo;

            // The song is serialized now, so Share shows it as it was when the save button was
            // pressed.
            saveInfo = AudioPlayback.Instance.SaveData();

            SA_Singleton<UM_AdManager>.instance.StartInterstitialAd();
        }

        if (sender == loadButton)
        {
            // Clearing here makes the LoadShared field start empty each time the load dialog is
            // opened.
            songData = string.Empty;

            mode = Mode.LoadInfo;

            SA_Singleton<UM_AdManager>.instance.StartInterstitialAd();
        }

        if (sender == autoPlayButton)
        {
            // The current state is read from whether the button's on object is active. After the
            // flip, that same state is copied to AudioPlayback.autoPlay.
            autoPlayButton.SetState(!autoPlayButton.on.active);
            AudioPlayback.Instance.autoPlay = autoPlayButton.on.active;
        }

        if (sender == newButton)
        {
            mode = Mode.ClearSong;
        }

        if (sender == helpButton)
        {
            mode = Mode.Tutorial1;
            // Blocks closing by the same press that pressed help. Update waits for a release
            // first.
            mouseAllowed = false;
        }

        if (sender == stepNetButton)
        {
            // Opens StepNet at its Latest view.
            StepNet.Instance.Init(StepNet.Mode.Latest);
        }

        if (sender == moreButton)
        {
        }

		if (sender == rateButton)
		{
			// Of the link buttons, only facebookButton requests an ad before opening its page.
			Application.OpenURL ("market://details?id=com.zalberen.beatmaker2015");
		}

		if (sender == twitterButton)
		{
			Application.OpenURL ("market://search?q=pub:%22Big%20Apps%22");
		}

		if (sender == facebookButton)
		{
			SA_Singleton<UM_AdManager>.instance.StartInterstitialAd();
			Application.OpenURL ("https://www.facebook.com/ZalbeRenMusic");
		}

		if (sender == webButton) 
		{ 
			Application.OpenURL ("http://zalberen.eu");
		}

        if (sender == advancedButton)
        {
            // The advanced and back buttons tween the camera between the two views held by
            // CameraPositions.
            CameraPositions.Instance.GotoView(CameraPositions.Instance.advancedOptionsView);
        }

        if (sender == backButton)
        {
            CameraPositions.Instance.GotoView(CameraPositions.Instance.mainView);
        }

    }

    public void OnGUI()
    {


        if (mode == Mode.Off)
            return;

        GUI.skin = guiSkin;

        // Input is turned off again on every GUI pass while a dialog is open. Every close path
        // therefore sets mode to Off and sets allowed back to true.
        InputManager.Instance.allowed = false;

        // Draws a box over the whole screen, overshooting each edge by 2 px, behind the dialog.
        GUI.Box(new Rect(-2, -2, Screen.width + 4, Screen.height + 4), string.Empty);

        Rect groupRect;
        // This is the skin's own label style, not a copy. Each case sets its colour and alignment,
        // and the change carries on into later passes until another case sets them again.
        GUIStyle titleStyle = guiSkin.GetStyle("label");

        switch (mode)
        {
            case Mode.Tutorial1:
                // The tutorial images are 661 by 450 and are roughly centred by subtracting half
                // of each size from the screen centre.
                GUI.DrawTexture(new Rect(Screen.width * 0.5f - 330, Screen.height * 0.5f - 225, 661, 450), tutorial1);
                break;
            case Mode.Tutorial2:
                GUI.DrawTexture(new Rect(Screen.width * 0.5f - 330, Screen.height * 0.5f - 225, 661, 450), tutorial2);
                break;
			case Mode.Tutorial3:
				GUI.DrawTexture(new Rect(Screen.width * 0.5f - 330, Screen.height * 0.5f - 225, 661, 450), tutorial3);
				break;
            case Mode.ClearSong:

                titleStyle.normal.textColor = Color.white;
                titleStyle.alignment = TextAnchor.UpperCenter;

                // A 350 by 120 box centred on screen: x is width/2 - 175 and y is height/2 - 60.
                groupRect = new Rect(Screen.width * 0.5f - 175, Screen.height * 0.5f - 60, 350, 120);

                GUI.Box(groupRect, string.Empty);

                GUI.Label(new Rect(groupRect.x + 20, groupRect.y + 20, groupRect.width - 40, 90), "Are you sure? This will clear the current song.");

                if (GUI.Button(new Rect(groupRect.x + groupRect.width - 130, groupRect.y + 65, 100, 40), "NEW"))
                {
                    // Only NEW clears the song; CLOSE just dismisses the dialog.
                    AudioPlayback.Instance.ClearSong();
					mode = Mode.Off;
                    InputManager.Instance.allowed = true;
                    
                }

                if (GUI.Button(new Rect(groupRect.x + 30, groupRect.y + 65, 100, 40), "CLOSE"))
                {
					mode = Mode.Off;
                    InputManager.Instance.allowed = true;
                    
                }
                break;

			case Mode.Share:
				
				titleStyle.alignment = TextAnchor.UpperLeft;
				titleStyle.normal.textColor = Color.white;

                groupRect = new Rect(Screen.width * 0.5f - 250, Screen.height * 0.5f - 150, 500, 300);

                GUI.Box(groupRect, "PRESS CTRL+C");
                GUI.Label(new Rect(groupRect.x + 20, groupRect.y + 80, 460, 290), "Now BMS Net is available you don't need to use old copy paste string methods although I've left it here in case you still need it for some reason.\n\nClick the BMS Net button below and it will take you to your manage page where you can save songs to the cloud.\n\n(You need to be logged in to Kongregate to save songs to BMS Net)");

                // saveInfo is passed through the text area named saveData and assigned back from
                // it. FocusControl then gives that control focus on each pass.
                saveInfo = GUIExt.AutoSelectTextArea("saveData", new Rect(groupRect.x + 20, groupRect.y + 130, 460, 1), saveInfo);

                GUI.FocusControl("saveData");

				if (GUI.Button(new Rect(groupRect.x + groupRect.width * 0.5f + 20, groupRect.y + 250, 100, 40), "CLOSE"))
                {
					mode = Mode.Off;
                    InputManager.Instance.allowed = true;
                }

				if (GUI.Button(new Rect(groupRect.x + groupRect.width * 0.5f - 120, groupRect.y + 250, 100, 40), "BMS Net"))
                {
					mode = Mode.Off;
                    InputManager.Instance.allowed = true;
                    // Opens StepNet at the Manage view when the user is logged in, otherwise at
                    // Login.
                    StepNet.Instance.Init(UserManager.Instance.isLoggedIn ? StepNet.Mode.Manage : StepNet.Mode.Login);
                }
                break;

			case Mode.LoadShared:

                titleStyle.normal.textColor = Color.white;
                titleStyle.alignment = TextAnchor.UpperLeft;

                groupRect = new Rect(Screen.width * 0.5f - 200, Screen.height * 0.5f - 120, 400, 240);

                GUI.Box(groupRect, "LOAD DATA");

                GUI.Label(new Rect(groupRect.x + 20, groupRect.y + 66, 260, 90), "Please paste song data below:");

                songData = GUI.TextField(new Rect(groupRect.x + 20, groupRect.y + 105, groupRect.width - 40, 70), songData);

                if (GUI.Button(new Rect(groupRect.x + groupRect.width - 130, groupRect.y + 190, 100, 40), "LOAD"))
                {
                    // Empty data goes to the Error dialog without calling LoadSong. Any other text
                    // is attempted and may still fail inside LoadSong.
                    if (songData == string.Empty)
                    {
                        errorMessage = "PLEASE SUPPLY SONG DATA";
                        mode = Mode.Error;
                    }
                    else
                    {
                        errorMessage = string.Empty;
                        LoadSong();
                    }
                }

                if (GUI.Button(new Rect(groupRect.x + 30, groupRect.y + 190, 100, 40), "CLOSE"))
                {
					mode = Mode.Off;
                    InputManager.Instance.allowed = true;
                }

                break;

            case Mode.SaveInfo:

                titleStyle.alignment = TextAnchor.UpperLeft;
                titleStyle.normal.textColor = Color.white;

                groupRect = new Rect(Screen.width * 0.5f - 330, Screen.height * 0.5f - 240, 661, 480);

                GUI.Box(groupRect, "SAVE COMPOSITION");

                GUI.Label(new Rect(groupRect.x + 20, groupRect.y + 70, 460, 290), "Choose a slot to save your composition:");

                // 18 slots laid out as 6 columns by 3 rows, with 87 px cells on a 106 px pitch.
                // Example: slot 8 is column 8 % 6 = 2 and row floor(8/6) = 1, so it sits at 23 +
                // 212 = 235 and 109 + 106 = 215 from the group's corner.
                for (int i = 0; i < 18; i++)
                {
                    GUI.skin = guiSkin;
                    // The slot background is drawn first, under the button.
                    GUI.DrawTexture(new Rect(((i % 6) * 106) + groupRect.x + 23, Mathf.FloorToInt(i / 6f) * 106 + groupRect.y + 109, 87, 87), saveSpot);
                    GUIContent buttonContent = new GUIContent();

                    if (!PlayerPrefs.HasKey("song" + i.ToString()))
                    {
                        // An empty slot shows its 1-based number padded to two digits, so slot 0
                        // shows "01". A filled slot shows its thumbnail.
                        buttonContent.text = (i + 1).ToString().PadLeft(2, '0');
                    }
                    else
                    {
                        buttonContent.image = SongThumbnails.Instance.GetThumb(i);
                    }

					if (GUI.Button(new Rect(((i % 6) * 106) + groupRect.x + 23, Mathf.FloorToInt(i / 6f) * 106 + groupRect.y + 109, 87, 87), buttonContent, guiSkin.GetStyle("saveSlot")))
                    {
                        // A taken slot goes to the OverWrite confirmation. An empty slot is
                        // written at once and the thumbnails are rebuilt so the grid shows it.
                        if (PlayerPrefs.HasKey("song" + i.ToString()))
                        {
                            overwritingId = i;
                            mode = Mode.OverWrite;
                        }
                        else
                        {
                            // The song is serialized again here rather than reusing saveInfo.
                            PlayerPrefs.SetString("song" + i.ToString(), AudioPlayback.Instance.SaveData());
                            SongThumbnails.Instance.MakeThumbnails();
                            mode = Mode.Saved;
                        }

                    }
                }

				if (GUI.Button(new Rect(groupRect.x + groupRect.width * 0.5f + 100, groupRect.y + 425, 100, 40), "EXPORT"))
                {
					// EXPORT moves to the Share dialog, which shows saveInfo.
					mode = Mode.Share;
                }

                if (GUI.Button(new Rect(groupRect.x + groupRect.width * 0.5f - 200, groupRect.y + 425, 100, 40), "CLOSE"))
                {
					mode = Mode.Off;
                    InputManager.Instance.allowed = true;
                }

                break;

            case Mode.OverWrite:
                titleStyle.normal.textColor = Color.white;
                titleStyle.alignment = TextAnchor.UpperCenter;

                groupRect = new Rect(Screen.width * 0.5f - 175, Screen.height * 0.5f - 60, 350, 120);

                GUI.Box(groupRect, string.Empty);

                GUI.Label(new Rect(groupRect.x + 20, groupRect.y + 20, groupRect.width - 40, 90), "Are you sure? This will overwrite the composition in this space.");

                if (GUI.Button(new Rect(groupRect.x + groupRect.width - 130, groupRect.y + 65, 100, 40), "YES"))
                {
					// YES writes to the slot remembered in overwritingId. NO returns to the grid
					// without saving.
					PlayerPrefs.SetString("song" + overwritingId.ToString(), AudioPlayback.Instance.SaveData());
                    SongThumbnails.Instance.MakeThumbnails();
                    mode = Mode.Saved;
                }

                if (GUI.Button(new Rect(groupRect.x + 30, groupRect.y + 65, 100, 40), "NO"))
                {
                    mode = Mode.SaveInfo;
                }

                break;

            case Mode.Saved:
                titleStyle.normal.textColor = Color.white;
                titleStyle.alignment = TextAnchor.UpperCenter;

                groupRect = new Rect(Screen.width * 0.5f - 175, Screen.height * 0.5f - 60, 350, 120);

                GUI.Box(groupRect, string.Empty);

                GUI.Label(new Rect(groupRect.x + 20, groupRect.y + 19, groupRect.width - 40, 50), "Your composition has been successfully saved.");

                
                if (GUI.Button(new Rect(groupRect.x + groupRect.width / 2f - 50, groupRect.y + 60, 100, 40), "CLOSE"))
                {
					mode = Mode.Off;
                    InputManager.Instance.allowed = true;
                    
                }

                break;

            case Mode.LoadInfo:

                titleStyle.alignment = TextAnchor.UpperLeft;
                titleStyle.normal.textColor = Color.white;

                groupRect = new Rect(Screen.width * 0.5f - 330, Screen.height * 0.5f - 240, 661, 480);


                GUI.Box(groupRect, "LOAD COMPOSITION");
                GUI.Label(new Rect(groupRect.x + 20, groupRect.y + 70, 650, 290), "Choose a composition to load");

                for (int i = 0; i < 18; i++)
                {
                    GUI.skin = guiSkin;
                    GUI.DrawTexture(new Rect(((i % 6) * 106) + groupRect.x + 23, Mathf.FloorToInt(i / 6f) * 106 + groupRect.y + 109, 87, 87), saveSpot);
                    GUIContent buttonContent = new GUIContent();

                    if (!PlayerPrefs.HasKey("song" + i.ToString()))
                    {
                        buttonContent.text = (i + 1).ToString().PadLeft(2, '0');
                    }
                    else
                    {
                        buttonContent.image = SongThumbnails.Instance.GetThumb(i);
                    }

					if (GUI.Button(new Rect(((i % 6) * 106) + groupRect.x + 23, Mathf.FloorToInt(i / 6f) * 106 + groupRect.y + 109, 87, 87), buttonContent, guiSkin.GetStyle("saveSlot")))
                    {
                        // Clicking an empty slot in the load grid does nothing.
                        if (PlayerPrefs.HasKey("song" + i.ToString()))
                        {
							AudioPlayback.Instance.LoadData(PlayerPrefs.GetString("song" + i.ToString()));

							mode = Mode.Off;
                            InputManager.Instance.allowed = true;
                        }
                    }
                }

				if (GUI.Button(new Rect(groupRect.x + groupRect.width * 0.5f + 100, groupRect.y + 425, 100, 40), "IMPORT"))
                {
					// IMPORT moves to the paste dialog, which loads through LoadSong.
					mode = Mode.LoadShared;
                }

                if (GUI.Button(new Rect(groupRect.x + groupRect.width * 0.5f - 200, groupRect.y + 425, 100, 40), "CLOSE"))
                {
					mode = Mode.Off;
                    InputManager.Instance.allowed = true;
                }
                break;

            case Mode.Loading:
                // LoadSong sets this mode before loading and replaces it with Off or Error before
                // it returns.
                GUI.Box(new Rect(Screen.width * 0.5f - 50, Screen.height * 0.5f - 20, 100, 40), "LOADING");
                break;

            case Mode.Loaded:
                groupRect = new Rect(Screen.width * 0.5f - 150, Screen.height * 0.5f - 90, 300, 180);
                
                GUI.Box(groupRect, "LOAD SUCCESSFUL");

                titleStyle.normal.textColor = Color.white;
                titleStyle.alignment = TextAnchor.UpperCenter;

                GUI.Label(new Rect(groupRect.x + 20, groupRect.y + 40, 260, 25), "NOW PLAYING :");
                // The title and author are shown upper-cased.
                GUI.Label(new Rect(groupRect.x + 20, groupRect.y + 70, 260, 25), songTitle.ToUpper());
                GUI.Label(new Rect(groupRect.x + 20, groupRect.y + 90, 260, 25), "BY " + author.ToUpper());

                if (GUI.Button(new Rect(groupRect.x + groupRect.width / 2f - 50, groupRect.y + 125, 100, 40), "CLOSE"))
                {
					mode = Mode.Off;
                    InputManager.Instance.allowed = true;
                }

                break;
            case Mode.Error:
                // The error text is red. Later cases that draw labels set the shared style back to
                // white.
                titleStyle.normal.textColor = Color.red;
                titleStyle.alignment = TextAnchor.UpperCenter;

                groupRect = new Rect(Screen.width * 0.5f - 175, Screen.height * 0.5f - 60, 350, 120);

                GUI.Box(groupRect, string.Empty);
    
                GUI.Label(new Rect(groupRect.x + 20, groupRect.y + 19, groupRect.width - 40, 50), errorMessage);

                if (GUI.Button(new Rect(groupRect.x + groupRect.width / 2f - 50, groupRect.y + 60, 100, 40), "CLOSE"))
                {
					mode = Mode.Off;
                    InputManager.Instance.allowed = true;
                }

                break;
        }

    }

    /// <summary>
    /// Sets Loading and hands songData to AudioPlayback.LoadData. Any exception turns into the
    /// Error dialog with input still off. On success it closes the menu, restores input and
    /// requests an interstitial ad.
    /// </summary>
    void LoadSong()
    {
        mode = Mode.Loading;

        try
        {
            AudioPlayback.Instance.LoadData(songData);
        }
        catch
        {
            errorMessage = "INVALID SONG DATA";
            mode = Mode.Error;
            return;
        }

		mode = Mode.Off;
        InputManager.Instance.allowed = true;

        SA_Singleton<UM_AdManager>.instance.StartInterstitialAd();
    }
}

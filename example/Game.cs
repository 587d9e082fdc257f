// The host's part of what Unity does: builds the scene that the engine would load, sends the
// messages in Unity's order, runs the frames and turns a player's commands into mouse presses,
// drags, clicks and typing. It prints what a player would see and hear.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class Game
{
    /// <summary>Seconds a frame.</summary>
    public const float frameTime = 0.02f;

    /// <summary>
    /// Messages go to the objects in this list's order, and Find returns the first object with a
    /// name, so a duplicate name hides the later object from commands and Status.
    /// </summary>
    public List<GameObject> scene = new List<GameObject>();

    public Game(RuntimePlatform platform)
    {
        // Set before BuildScene and Awake, so every script reads the chosen platform from its
        // first message.
        Application.platform = platform;
        BuildScene();

        // Every Awake runs before any Start, so singletons set in Awake exist in Start;
        // SongThumbnails.Start relies on AudioPlayback.Instance this way.
        foreach (GameObject o in scene)
        {
            o.SendMessage("Awake");
        }

        foreach (GameObject o in scene)
        {
            o.SendMessage("Start");
        }

        // Runs one idle frame, so the first Show already lists what OnGUI drew.
        Frame(null, null);
    }

    GameObject Add(string name)
    {
        GameObject o = new GameObject(name);
        scene.Add(o);
        return o;
    }

    ToggleButton Button(string name)
    {
        ToggleButton button = Add(name).AddComponent<ToggleButton>();
        // The on object is never added to scene, so it gets no messages and Status never lists it
        // as hidden; only Lit reads it.
        button.on = new GameObject(name + " on");
        // Starts inactive, so every button begins unlit.
        button.on.active = false;
        return button;
    }

    static Texture2D Blank(string name)
    {
        return new Texture2D(1, 1) { name = name };
    }

    /// <summary>
    /// The scene with its inspector values, in the order that Start follows.
    /// </summary>
    public void BuildScene()
    {
        Add("InputManager").AddComponent<InputManager>();

        GameObject target = Add("Camera Target");
        CameraPositions positions = target.AddComponent<CameraPositions>();
        positions.advancedOptionsView = new Vector3(0, -12, 0);

        GameObject textCamera = Add("Text Camera");
        GameObject mainCamera = Add("Main Camera");
        mainCamera.AddComponent<Camera>();
        // Main Camera's own Camera is added first, so GetComponent<Camera> on it, as in Status,
        // finds that one and not textCam.
        mainCamera.AddComponent<CameraController>().textCam = textCamera.AddComponent<Camera>();
        mainCamera.AddComponent<CameraSubtleMove>().target = target.transform;
        mainCamera.AddComponent<BloomAndFlares>();

        ToggleButton autoPlayButton = Button("autoPlayButton");
        PageControl pageControl = Add("PageControl").AddComponent<PageControl>();
        // One button per page, named page1 upward for indexes 0 upward; AudioPlayback.Update
        // indexes this array by its own page count, so its length must stay PageControl.pageCount.
        pageControl.buttons = new ToggleButton[PageControl.pageCount];
        for (int i = 0; i < pageControl.buttons.Length; i++)
        {
            pageControl.buttons[i] = Button("page" + (i + 1));
        }
        pageControl.copyButton = Button("copyButton");
        pageControl.pasteButton = Button("pasteButton");

        GameObject audio = Add("AudioPlayback");
        audio.AddComponent<AudioSource>();
        AudioPlayback playback = audio.AddComponent<AudioPlayback>();
        // Four clips make four rows a page, so a saved page is 4 * 16 = 64 characters; ParseSong
        // throws on saves of another length, and SongThumbnails.Start parses every saved slot.
        playback.sounds = new AudioClip[] { new AudioClip { name = "kick" }, new AudioClip { name = "snare" }, new AudioClip { name = "hihat" }, new AudioClip { name = "clap" } };
        playback.pageControl = pageControl;
        playback.autoPlayButton = autoPlayButton;

        GameObject effects = Add("EffectsController");
        // The filter and the controller start with the same decay time, and EffectsController
        // writes both whenever a value is set.
        effects.AddComponent<AudioReverbFilter>().decayTime = 1.49f;
        effects.AddComponent<EffectsController>().reverbDecay = 1.49f;

        Add("SongThumbnails").AddComponent<SongThumbnails>();
        Add("StepNet").AddComponent<StepNet>();
        Add("UserManager").AddComponent<UserManager>();

        PlayerController player = Add("PlayerController").AddComponent<PlayerController>();
        player.playButton = Button("playButton");
        player.pauseButton = Button("pauseButton");
        player.volumeScroller = Add("volumeScroller").AddComponent<ScrollbarButton>();
        player.tempoScroller = Add("tempoScroller").AddComponent<ScrollbarButton>();
        player.tempoBPM = Add("tempoBPM").AddComponent<TextMesh>();
        player.tempoBPM.text = "120.0";

        ReverbController reverb = Add("ReverbController").AddComponent<ReverbController>();
        reverb.levelScroller = Add("levelScroller").AddComponent<ScrollbarButton>();
        reverb.decayScroller = Add("decayScroller").AddComponent<ScrollbarButton>();
        reverb.minLevel = -10000;
        reverb.maxLevel = 2000;
        reverb.minDecay = 0.1f;
        reverb.maxDecay = 20;

        Add("ScaleController").AddComponent<ScaleController>();

        VisualControl visual = Add("VisualControl").AddComponent<VisualControl>();
        visual.swayButton = Button("swayButton");
        visual.bloomButton = Button("bloomButton");

        GameObject panelExit = Add("PanelExit");
        // Starts hidden, so it gets no messages and Status lists it under hidden.
        panelExit.active = false;

        GameObject optionsObject = Add("OptionsControl");
        OptionsControl options = optionsObject.AddComponent<OptionsControl>();
        options.guiSkin = new GUISkin { customStyles = new GUIStyle[] { new GUIStyle { name = "label" }, new GUIStyle { name = "saveSlot" } } };
        options.autoPlayButton = autoPlayButton;
        foreach (string name in new string[] { "newButton", "saveButton", "loadButton", "helpButton", "advancedButton", "backButton", "stepNetButton", "moreButton", "facebookButton", "twitterButton", "webButton", "rateButton", "proButton" })
        {
            // Each name must be a public field of OptionsControl that takes a ToggleButton; an
            // unknown name makes GetField return null and SetValue throw.
            typeof(OptionsControl).GetField(name).SetValue(options, Button(name));
        }
        options.stepNetTxt = Add("stepNetTxt");
        options.tutorial1 = Blank("tutorial1");
        options.tutorial2 = Blank("tutorial2");
        options.tutorial3 = Blank("tutorial3");
        options.saveSpot = Blank("saveSpot");
        options.mainCamera = mainCamera;
        options.panelExit = panelExit;
        options.banner = optionsObject.AddComponent<AdMobBanner>();
    }

    public GameObject Find(string name)
    {
        // Gives null on an unknown name: Press and Drag then run their frames with no target,
        // while Send throws.
        return scene.Find(o => o.name == name);
    }

    /// <summary>
    /// One frame: the mouse message to target first, then Update, LateUpdate and OnGUI on the
    /// active objects. The mouse, click and typing of the frame are cleared after it.
    /// </summary>
    void Frame(GameObject target, string mouseMessage)
    {
        Time.deltaTime = frameTime;

        // A mouse message to a missing or hidden object is dropped, but the frame still runs.
        if (target && target.active)
        {
            target.SendMessage(mouseMessage);
        }

        GUI.BeginFrame();

        // All Updates run, then all LateUpdates, then all OnGUI calls; active is checked before
        // each call, so an object hidden during Update gets no LateUpdate or OnGUI in that frame.
        foreach (string message in new string[] { "Update", "LateUpdate", "OnGUI" })
        {
            foreach (GameObject o in scene)
            {
                if (o.active)
                {
                    o.SendMessage(message);
                }
            }
        }

        // Cleared here, so a press, click or typed text is seen in one frame only; the mouse
        // position stays for the next command.
        Input.mouseButtonDown = false;
        Input.mouseButtonUp = false;
        GUI.click = null;
        GUI.typed = null;
    }

    /// <summary>
    /// A mouse-down frame on the object and its mouse messages, then a mouse-up frame.
    /// </summary>
    void MouseFrames(GameObject target, float dragX)
    {
        // With no target, as in Click, the mouse stays where it was.
        if (target)
        {
            Input.mousePosition = target.transform.position;
        }

        Input.mouseButtonDown = true;
        Frame(target, "OnMouseDown");

        // A drag is a single frame: drag volumeScroller 50 moves x by 50, and with length 100
        // ScrollbarButton adds 0.5 to its value, clamped to 0 to 1.
        if (dragX != 0)
        {
            Input.mousePosition.x += dragX;
            Frame(target, "OnMouseDrag");
        }

        Input.mouseButtonUp = true;
        // The up frame has no target, so no OnMouseUp is sent; scripts see the release only
        // through GetMouseButtonUp.
        Frame(null, null);
    }

    public void Press(string name)
    {
        MouseFrames(Find(name), 0);
    }

    public void Drag(string name, float dx)
    {
        MouseFrames(Find(name), dx);
    }

    public void Click(float x, float y)
    {
        GUI.click = new Vector3(x, y, 0);
        // GUI.click is cleared at the end of the mouse-down frame, so only that frame sees the
        // click.
        MouseFrames(null, 0);
    }

    public void Type(string text)
    {
        GUI.typed = text;
        Frame(null, null);
    }

    public void Send(string name, string method)
    {
        // Called outside a frame, before the frame that follows.
        Find(name).SendMessage(method);
        Frame(null, null);
    }

    public void Wait(float seconds)
    {
        // Rounds to the nearest frame count, so a time under half a frame runs none.
        for (int i = 0; i < Math.Round(seconds / frameTime); i++)
        {
            Frame(null, null);
        }
    }

    /// <summary>
    /// Runs one command line; an idle frame after it lets what it opened settle.
    /// </summary>
    public void Command(string line)
    {
        // Splits into at most three parts, so the last part keeps its spaces; a command missing a
        // part throws IndexOutOfRangeException, and a blank line falls to the help text.
        string[] words = line.Trim().Split(' ', 3);
        switch (words[0])
        {
            case "press":
                Press(words[1]);
                break;
            case "drag":
                // The invariant culture makes "0.5" parse with a dot whatever the system's locale.
                Drag(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "click":
                Click(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "type":
                // Drops the leading "type " and keeps the spaces inside the text; a bare "type" is
                // shorter than five characters and throws.
                Type(line.Trim().Substring(5));
                break;
            case "send":
                Send(words[1], words[2]);
                break;
            case "wait":
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "quit":
                // Only flags the quit: the settle frame still runs, and Main stops after showing
                // it.
                Application.Quit();
                break;
            default:
                Console.WriteLine("commands: press NAME, drag NAME DX, click X Y, type TEXT, send NAME METHOD, wait SECONDS, quit");
                // Returns without the settle frame, so an unknown command changes nothing.
                return;
        }

        Frame(null, null);
    }

    /// <summary>
    /// The scene's buttons whose on object shows.
    /// </summary>
    public List<string> Lit()
    {
        return scene.FindAll(o => o.GetComponent<ToggleButton>() && o.GetComponent<ToggleButton>().on.active).ConvertAll(o => o.name);
    }

    /// <summary>
    /// The lit buttons, the tempo text, volume, reverb, the camera and the hidden objects.
    /// </summary>
    public string Status()
    {
        List<string> hidden = scene.FindAll(o => !o.active).ConvertAll(o => o.name);
        AudioReverbFilter reverb = Find("EffectsController").GetComponent<AudioReverbFilter>();
        GameObject mainCamera = Find("Main Camera");

        // Reverb is read from the filter, not from EffectsController's fields; volume and decay
        // get two decimals, the level none, and the camera position one decimal from
        // Vector3.ToString.
        return string.Format(CultureInfo.InvariantCulture, "lit: {0} | tempo {1} | volume {2:0.00} | reverb {3:0} mB {4:0.00} s | camera {5} {6} | hidden: {7}", string.Join(" ", Lit()), Find("tempoBPM").GetComponent<TextMesh>().text, AudioListener.volume, reverb.reverbLevel, reverb.decayTime, mainCamera.transform.position, mainCamera.GetComponent<Camera>().orthographic ? "orthographic" : "perspective", string.Join(" ", hidden));
    }

    public void Show()
    {
        foreach (GUIControl control in GUI.drawn)
        {
            Console.WriteLine("  " + control);
        }
        Console.WriteLine(Status());
    }

    public void Quit()
    {
        // The shown singletons clear their instance here.
        foreach (GameObject o in scene)
        {
            o.SendMessage("OnApplicationQuit");
        }
    }

    /// <summary>
    /// Plays as the platform given first (LinuxPlayer, Android or IPhonePlayer), reading commands
    /// from standard input until quit.
    /// </summary>
    public static void Main(string[] args)
    {
        // Enum.Parse matches case and throws on a name that isn't a RuntimePlatform.
        Game game = new Game(args.Length > 0 ? Enum.Parse<RuntimePlatform>(args[0]) : RuntimePlatform.LinuxPlayer);
        game.Show();

        string line;
        // The quit flag is checked before each read, so input after quit is never read; end of
        // input also ends the loop.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            game.Command(line);
            game.Show();
        }

        game.Quit();
    }
}

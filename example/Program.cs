// The start: it does the engine's part and no more. It hands the engine stand-in the build list
// and a builder that makes each scene in code as the engine would load it (art and clips are blank,
// named placeholders), then steps the frames and takes typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the program from the command line: Main reads the arguments and loads the first scene, then
/// feeds typed commands to Run, and Engine calls back into Build each time a scene loads. The
/// static fields below hold choices made in Main and finger ids that later commands need.
/// </summary>
public static class Program
{
    /// <summary>
    /// Layer index given to the ground, the ceiling and the moving platform; BuildLevel turns it
    /// into the mask 1 &lt;&lt; 8 = 256, so ground checks count only objects on that layer.
    /// </summary>
    const int GroundLayer = 8;
    /// <summary>
    /// Set by --player and checked in Main; BuildLevel reads it to choose which of the three
    /// character scripts the player gets.
    /// </summary>
    static string playerKind = "sprite";
    /// <summary>
    /// Set by --touch; BuildLevel copies it into the sprite and gui player scripts, and the
    /// controller kind never reads it.
    /// </summary>
    static bool useTouch;
    /// <summary>
    /// Maps an object name to the fingerId that Input.BeginTouch returned, so that lift NAME can
    /// end that finger; a second touch on the same name replaces the stored id.
    /// </summary>
    static readonly Dictionary<string, int> fingers = new Dictionary<string, int>();

    /// <summary>
    /// Returns 1 when the player kind is unknown or the first load leaves no scene name, and
    /// returns 0 when quit is typed or input ends.
    /// </summary>
    public static int Main(string[] args)
    {
        string start = null;
        for (int i = 0; i < args.Length; i++)
        {
            // --player takes the next word. If --player is the last argument, the test fails and
            // it falls to the last branch, so it becomes the start scene name; any other word also
            // becomes the start scene, and the last one wins.
            if (args[i] == "--player" && i + 1 < args.Length) playerKind = args[++i];
            else if (args[i] == "--touch") useTouch = true;
            else start = args[i];
        }
        // Checked before any scene is built, because BuildLevel treats every kind other than
        // sprite and gui as controller.
        if (playerKind != "sprite" && playerKind != "gui" && playerKind != "controller")
        {
            Console.WriteLine("unknown player '" + playerKind + "': use sprite, gui or controller");
            return 1;
        }
        // All four assignments come before the first LoadLevel below, so that load already has the
        // build list, the builder and the log.
        Engine.buildList = BuildList();
        Engine.sceneBuilder = Build;
        Engine.log = Console.Out;
        Application.platform = RuntimePlatform.Android;
        // With no start argument, index 0 is used, and BuildList puts StartGame there.
        if (start == null) Application.LoadLevel(0);
        else Application.LoadLevel(start);
        // An empty loaded scene name is taken to mean the load found nothing, and the program
        // exits with code 1.
        if (Application.loadedLevelName == "") return 1;

        Console.WriteLine("commands: frames N, key X, jump, axis V, touch NAME, lift [NAME], send NAME MESSAGE, pref KEY VALUE, prefs, show [NAME], quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries lets several spaces separate words; a blank line gives no words
            // and is skipped.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") break;
            // Every command, known or not, prints exactly one answer, which may span several
            // lines.
            Console.WriteLine(Run(words));
        }
        return 0;
    }

    /// <summary>Runs one typed command and returns its answer; an unknown command or name changes nothing.</summary>
    static string Run(string[] w)
    {
        // These two locals are shared by several cases; count also carries the finger id in lift.
        int count;
        float value;
        switch (w[0])
        {
            case "frames":
                // Rejects missing, extra, non-integer and negative counts; frames 0 is accepted
                // and steps nothing.
                if (w.Length != 2 || !int.TryParse(w[1], out count) || count < 0) return "usage: frames N";
                // Each Step is one frame, so inputs queued by key, jump or touch are seen on the
                // first of these frames.
                for (int i = 0; i < count; i++) Engine.Step();
                return count + " frames stepped; scene " + Application.loadedLevelName;
            case "key":
                KeyCode key;
                // The word is upper-cased before parsing, so b and B both give KeyCode.B.
                if (w.Length != 2 || !Enum.TryParse(w[1].ToUpperInvariant(), out key)) return "unknown key; keys: " + string.Join(", ", Enum.GetNames(typeof(KeyCode)));
                // Input.EndFrame clears keysDown, so the press is reported for one frame only.
                Input.keysDown.Add(key);
                return "key " + key + " down on the next frame";
            case "jump":
                // Also cleared by Input.EndFrame, so GetButtonDown("Jump") is true for one frame.
                Input.buttonsDown.Add("Jump");
                return "Jump button down on the next frame";
            case "axis":
                // The invariant culture makes 0.5 parse the same way under any system locale.
                if (w.Length != 2 || !float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value)) return "usage: axis V";
                // Axes are cleared only by Input.Clear, not by EndFrame, so the value stays held
                // until the next axis command.
                Input.axes["Horizontal"] = value;
                return "Horizontal held at " + value.ToString(CultureInfo.InvariantCulture);
            case "touch":
                if (w.Length != 2) return "usage: touch NAME";
                GameObject target = GameObject.Find(w[1]);
                if (target == null) return "no object named " + w[1];
                JoystickSprite button = target.GetComponent<JoystickSprite>();
                // A touch button has its own camera, such as the level's GUI camera at (1000,
                // 1000), and only that camera maps the button's world position onto the screen
                // correctly; any other object uses the first enabled camera.
                Camera cam = button != null ? button.cam : FirstCamera();
                // Example: for the StartGame camera at (0, 0) with orthographicSize 5, the Play
                // button at (0, 2) has viewport y 2 / 10 + 0.5 = 0.7 and x 0.5, so the finger goes
                // down at 0.5 × Screen.width and 0.7 × Screen.height.
                fingers[w[1]] = Input.BeginTouch(cam.WorldToScreenPoint(target.transform.position));
                return "finger down on " + w[1];
            case "lift":
                // Without a name, every stored finger gets phase Ended and the map is emptied;
                // Input.EndFrame later removes the ended touches.
                if (w.Length == 1)
                {
                    foreach (int finger in fingers.Values) Input.EndTouch(finger);
                    fingers.Clear();
                    return "all fingers lifted";
                }
                // count here receives the finger id stored by touch.
                if (!fingers.TryGetValue(w[1], out count)) return "no finger on " + w[1];
                Input.EndTouch(count);
                fingers.Remove(w[1]);
                return "finger lifted from " + w[1];
            case "send":
                if (w.Length != 3) return "usage: send NAME MESSAGE";
                GameObject receiver = GameObject.Find(w[1]);
                if (receiver == null) return "no object named " + w[1];
                // Only the method name is sent; the command cannot pass an argument.
                receiver.SendMessage(w[2]);
                return w[2] + " sent to " + w[1];
            case "pref":
                if (w.Length != 3) return "usage: pref KEY VALUE";
                // The value's text chooses the type. For example, 3 is stored as an int and 3.5 as
                // a float, while 1e3 has no dot and so is stored as the string 1e3, even though it
                // would parse as a float.
                if (int.TryParse(w[2], out count)) PlayerPrefs.SetInt(w[1], count);
                else if (w[2].Contains(".") && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value)) PlayerPrefs.SetFloat(w[1], value);
                else PlayerPrefs.SetString(w[1], w[2]);
                // Echoes the typed text, not the stored value, so the answer does not show which
                // type was chosen.
                return w[1] + " = " + w[2];
            case "prefs":
                List<string> prefs = new List<string>();
                // The invariant culture prints stored floats with a dot, matching how pref parses
                // them.
                foreach (KeyValuePair<string, object> pref in PlayerPrefs.values) prefs.Add(pref.Key + " = " + Convert.ToString(pref.Value, CultureInfo.InvariantCulture));
                return prefs.Count == 0 ? "no prefs" : string.Join("\n", prefs);
            case "show":
                return w.Length == 1 ? ShowAll() : Show(w[1]);
        }
        return "unknown command '" + w[0] + "'; commands: frames N, key X, jump, axis V, touch NAME, lift [NAME], send NAME MESSAGE, pref KEY VALUE, prefs, show [NAME], quit";
    }

    /// <summary>
    /// Walks Engine.objects in order and returns the first enabled camera; returns null when there
    /// is none.
    /// </summary>
    static Camera FirstCamera()
    {
        foreach (GameObject go in Engine.objects)
        {
            Camera cam = go.GetComponent<Camera>();
            if (cam != null && cam.enabled) return cam;
        }
        return null;
    }

    static string ShowAll()
    {
        List<string> names = new List<string>();
        // Inactive objects, such as the Bubble and the prefabs, are listed but marked.
        foreach (GameObject go in Engine.objects) names.Add(go.name + (go.active ? "" : " (inactive)"));
        string s = "scene " + Application.loadedLevelName + ": " + string.Join(", ", names);
        // Lists every entry in GUI.draws, with the alpha-blend flag left out.
        foreach ((Rect r, Texture image, ScaleMode mode, bool _) in GUI.draws)
        {
            s += "\ndrawn: " + image.name + " at (" + r.x + ", " + r.y + ", " + r.width + ", " + r.height + "), " + mode;
        }
        return s;
    }

    static string Show(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) return "no object named " + name;
        string s = name + " [" + go.tag + "] at " + go.transform.position + ", scale " + go.transform.localScale;
        Quaternion q = go.transform.rotation;
        // For a turn about z alone, the quaternion is (0, 0, sin θ/2, cos θ/2), so 2·atan2(z, w)
        // gives θ. Adding 360 and taking the remainder by 360 maps it into [0, 360); for example,
        // −90 becomes 270.
        s += ", rotation " + ((2 * Mathf.Atan2(q.z, q.w) * Mathf.Rad2Deg + 360) % 360).ToString("0.00", CultureInfo.InvariantCulture);
        if (go.transform.parent != null) s += ", parent " + go.transform.parent.name;
        Rigidbody2D body = go.GetComponent<Rigidbody2D>();
        if (body != null) s += ", velocity " + body.velocity + (body.isKinematic ? " (kinematic)" : "");
        SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
        if (sprite != null) s += ", sprite " + (sprite.enabled ? "on" : "off") + " alpha " + sprite.color.a.ToString("0.00", CultureInfo.InvariantCulture);
        BoxCollider2D box = go.GetComponent<BoxCollider2D>();
        if (box != null) s += ", collider " + (box.enabled ? "on" : "off");
        Camera cam = go.GetComponent<Camera>();
        if (cam != null) s += ", camera " + (cam.enabled ? "on" : "off");
        GUITexture texture = go.GetComponent<GUITexture>();
        if (texture != null) s += ", texture " + (texture.enabled ? "on" : "off");
        Text text = go.GetComponent<Text>();
        // CRLF is turned into LF so that multi-line text prints with plain line breaks.
        if (text != null) s += "\ntext: " + text.text.Replace("\r\n", "\n");
        Animator anim = go.GetComponent<Animator>();
        if (anim != null)
        {
            List<string> parameters = new List<string>();
            // SetTrigger stores the string "triggered", so a trigger prints as name=triggered and
            // a bool prints as True or False.
            foreach (KeyValuePair<string, object> p in anim.parameters) parameters.Add(p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
            s += "\nanimator: " + string.Join(", ", parameters);
        }
        return s;
    }

    /// <summary>StartGame first, then the menus, then every level, as the scripts load and name them.</summary>
    public static string[] BuildList()
    {
        // StartGame has index 0 and LoadLevelNames has index 1; LevelLoader0 to LevelLoader5 take
        // indices 2 to 7, Credits 8, Settings 9 and StartNewGame 10.
        List<string> names = new List<string> { "StartGame", "LoadLevelNames" };
        for (int i = 0; i <= 5; i++) names.Add("LevelLoader" + i);
        names.AddRange(new[] { "Credits", "Settings", "StartNewGame" });
        // World 0 adds 5 stages and worlds 1 to 5 add 10 each, so Level_0-1 has index 11 and the
        // list holds 66 names.
        for (int world = 0; world <= 5; world++)
        {
            for (int stage = 1; stage <= StageCount(world); stage++) names.Add("Level_" + world + "-" + stage);
        }
        return names.ToArray();
    }

    static int StageCount(int world)
    {
        // BuildList and BuildLevelLoader both use this count, so each stage button names a scene
        // that is in the build list.
        return world == 0 ? 5 : 10;
    }

    static void Build(string scene)
    {
        // A LevelLoader world is its last character turned into a digit, so LevelLoader3 gives 3;
        // StartNewGame and every Level_ scene share one layout.
        if (scene == "StartGame") BuildStartGame();
        else if (scene == "LoadLevelNames") BuildLoadLevelNames();
        else if (scene.StartsWith("LevelLoader")) BuildLevelLoader(scene[scene.Length - 1] - '0');
        else if (scene == "Credits") BuildCredits();
        else if (scene.StartsWith("Level_") || scene == "StartNewGame") BuildLevel();
    }

    // ---- shared helpers: an object with a collider and a sprite, a camera, a touch button, a fader

    public static GameObject Make(string name, float x, float y, float width = 0, float height = 0, string tag = "Untagged", bool trigger = false, bool sprite = false)
    {
        // The object is tagged and placed before anything is added, so its components see the
        // final name, tag and position.
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.position = new Vector3(x, y, 0);
        // A collider is added only when width is positive, so Make(name, x, y) gives a bare
        // object, and height is read only in this branch.
        if (width > 0)
        {
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            box.isTrigger = trigger;
        }
        if (sprite) go.AddComponent<SpriteRenderer>();
        return go;
    }

    /// <summary>
    /// Child never adds a sprite.
    /// </summary>
    static GameObject Child(string name, GameObject parent, float x, float y, float width = 0, float height = 0, string tag = "Untagged", bool trigger = false)
    {
        GameObject go = Make(name, 0, 0, width, height, tag, trigger);
        // The parent is set before localPosition, so (x, y) is measured from the parent; for
        // example, groundCheck at (0, −0.5) sits under the character's centre.
        go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    public static Camera MakeCamera(string name, float x, float y)
    {
        return Make(name, x, y).AddComponent<Camera>();
    }

    public static JoystickSprite Button(string name, Camera cam, float x, float y)
    {
        // Every button has a 1.2 × 1.2 trigger collider and a sprite.
        GameObject go = Make(name, x, y, 1.2f, 1.2f, trigger: true, sprite: true);
        JoystickSprite button = go.AddComponent<JoystickSprite>();
        // The button points at its own object.
        button.joystick = go;
        // The camera that views this button, which touch in Run also uses to find the button's
        // screen point.
        button.cam = cam;
        return button;
    }

    public static ScreenFaderInOut Fader(float x, float y)
    {
        // The sprite is required, because ScreenFaderInOut.Start reads the SpriteRenderer and
        // turns it black before fading in.
        return Make("ScreenFader", x, y, sprite: true).AddComponent<ScreenFaderInOut>();
    }

    public static AudioClip Clip(string name)
    {
        // Only the name is set; AudioSource writes that name to the log when the clip plays.
        return new AudioClip { name = name };
    }

    static AudioClip[] Clips(string name, int count)
    {
        AudioClip[] clips = new AudioClip[count];
        // Names start at 1, so Clips("ouch", 2) gives ouch1 and ouch2.
        for (int i = 0; i < count; i++) clips[i] = Clip(name + (i + 1));
        return clips;
    }

    /// <summary>
    /// A square collider on an inactive object with a Rigidbody2D; kinematic is true for Seed and
    /// false for GoopDrop.
    /// </summary>
    static GameObject Prefab(string name, float size, string tag, bool kinematic)
    {
        GameObject go = Make(name, 0, 0, size, size, tag);
        go.active = false;
        go.AddComponent<Rigidbody2D>().isKinematic = kinematic;
        return go;
    }

    // ---- the menus

    static void BuildStartGame()
    {
        // The four menu buttons below stand in one column, 1.5 units apart from y 2 down to −2.5,
        // all seen by this camera.
        Camera cam = MakeCamera("MainCamera", 0, 0);
        Make("GameMusic", 0, 0).AddComponent<AudioSource>();
        ButtonPlay menu = Make("Menu", 0, 0).AddComponent<ButtonPlay>();
        menu.mainMusic = Clip("mainMusic");
        menu.buttonPlay = Button("Play", cam, 0, 2);
        menu.buttonLoad = Button("Load", cam, 0, 0.5f);
        menu.buttonCredits = Button("CreditsButton", cam, 0, -1);
        menu.buttonSettings = Button("Settings", cam, 0, -2.5f);
        menu.screenFader = Fader(0, 0);
        // A black sprite that the BlackFader component works on.
        GameObject black = Make("BlackFader", 0, 0, sprite: true);
        black.GetComponent<SpriteRenderer>().color = Color.black;
        black.AddComponent<BlackFader>();
        Make("Background", 0, 0).AddComponent<ChangeButtonSize>().m_texture = new Texture { name = "background" };
    }

    static void BuildLoadLevelNames()
    {
        Camera cam = MakeCamera("MainCamera", 0, 0);
        LoadLevelNames page = Make("LevelNames", 0, 0).AddComponent<LoadLevelNames>();
        // Each row pairs a name button at x −3 with its Start button at x 3; the rows go down 1.5
        // units each, from y 3.5 to −4.
        page.tutLevels = Button("TutorialLevels", cam, -3, 3.5f);
        page.tutLevelsStart = Button("TutorialLevelsStart", cam, 3, 3.5f);
        page.caveEntrance = Button("CaveEntrance", cam, -3, 2);
        page.caveEntranceStart = Button("CaveEntranceStart", cam, 3, 2);
        page.lavaTrails = Button("LavaTrails", cam, -3, 0.5f);
        page.lavaTrailsStart = Button("LavaTrailsStart", cam, 3, 0.5f);
        page.caveWalls = Button("CaveWalls", cam, -3, -1);
        page.caveWallsStart = Button("CaveWallsStart", cam, 3, -1);
        page.theDarkPath = Button("TheDarkPath", cam, -3, -2.5f);
        page.theDarkPathStart = Button("TheDarkPathStart", cam, 3, -2.5f);
        page.theBottom = Button("TheBottom", cam, -3, -4);
        page.theBottomStart = Button("TheBottomStart", cam, 3, -4);
        page.backButton = Button("Back", cam, -7, -4);
        page.screenFader = Fader(0, 0);
    }

    static void BuildLevelLoader(int world)
    {
        Camera cam = MakeCamera("MainCamera", 0, 0);
        LevelLoader page = Make("LevelLoader", 0, 0).AddComponent<LevelLoader>();
        page.currentLevelLoader = "LevelLoader" + world;
        // Each loader's Next leads to the next world; the last, LevelLoader5, leads back to
        // LoadLevelNames.
        page.nextLevelLoader = world < 5 ? "LevelLoader" + (world + 1) : "LoadLevelNames";
        page.levelNames = new[] { "Level_0", "Level_1", "Level_2", "Level_3", "Level_4", "Level_5" };
        page.backButton = Button("Back", cam, -7, -4);
        page.nextLevels = Button("Next", cam, 7, -4);
        page.levels = new List<JoystickSprite>();
        for (int stage = 1; stage <= StageCount(world); stage++)
        {
            // Five buttons per row, 3 units apart from x −6. The row comes from integer division,
            // (stage − 1) / 5, before it is scaled by 2.5. For example, stage 7 gives x −6 + 1·3 =
            // −3 and y 2 − 1·2.5 = −0.5.
            page.levels.Add(Button("Level_" + world + "-" + stage, cam, -6 + (stage - 1) % 5 * 3, 2 - (stage - 1) / 5 * 2.5f));
        }
        page.screenFader = Fader(0, 0);
    }

    static void BuildCredits()
    {
        Camera cam = MakeCamera("MainCamera", 0, 0);
        // The text starts at y −8 and moveTo gives it (0, 12, 0) as its target.
        GameObject scroll = Make("CreditsText", 0, -8);
        Credits credits = scroll.AddComponent<Credits>();
        credits.creditsText = scroll.AddComponent<Text>();
        credits.moveTo = new Vector3(0, 12, 0);
        credits.backButton = Button("Back", cam, -7, -4);
        credits.screenFader = Fader(0, 0);
    }

    // ---- a level: one layout for every Level_w-s

    static void BuildLevel()
    {
        LayerMask ground = 1 << GroundLayer;
        // Centre 55 and width 130 make the ground run from x −10 to 120, with its top at y 0; the
        // ceiling's underside is at y 8.
        Make("Ground", 55, -0.5f, 130, 1, sprite: true).layer = GroundLayer;
        Make("Ceiling", 55, 8.5f, 130, 1, sprite: true).layer = GroundLayer;
        // The Exit at x −9 carries the LoadLevel tag and sits left of the start, inside the
        // ground's span.
        Make("Exit", -9, 4, 1, 8, "LoadLevel", sprite: true);

        // A box 1 unit high centred at y 0.5 makes the character's feet rest on the ground's top
        // at y 0.
        GameObject character = Make("Character", 0, 0.5f, 0.8f, 1, "Player", sprite: true);
        character.AddComponent<Rigidbody2D>();
        Animator anim = character.AddComponent<Animator>();
        character.AddComponent<AudioSource>();
        character.AddComponent<Audio_FootSteps>().footSteps = Clips("footStep", 3);
        // The same clips go to Audio_Swim and, for the sprite kind, to the player script.
        AudioClip[] swimSounds = Clips("swim", 2);
        character.AddComponent<Audio_Swim>().swimSounds = swimSounds;
        Transform groundCheck = Child("groundCheck", character, 0, -0.5f).transform;
        // The BubbleMaker sits 0.6 above the character's centre and is given the character's
        // animator.
        BubbleMaker bubbles = Child("BubbleMaker", character, 0, 0.6f).AddComponent<BubbleMaker>();
        bubbles.characterAnimator = anim;
        // An inactive template that BubbleMaker holds through its Bubble component; the vent in
        // BuildEnemies uses it too.
        GameObject bubble = Make("Bubble", 0, 0, 0.3f, 0.3f, "Bubble", trigger: true, sprite: true);
        bubble.active = false;
        bubbles.bubble = bubble.AddComponent<Bubble>();

        // The GUI camera and its five buttons sit near (1000, 1000), far outside the level's x −10
        // to 120 span.
        Camera gui = MakeCamera("GuiCamera", 1000, 1000);
        JoystickSprite jump = Button("Jump", gui, 1006, 996.5f);
        JoystickSprite left = Button("Left", gui, 993.5f, 996.5f);
        JoystickSprite right = Button("Right", gui, 996, 996.5f);
        JoystickSprite menu = Button("Menu", gui, 993.5f, 1003.5f);
        JoystickSprite reload = Button("Reload", gui, 1006.5f, 1003.5f);
        ScreenFaderInOut fader = Fader(0, 4);
        // The main camera starts at (0, 4) like the fader; the bounds below let it follow x from
        // −2 to 112 and hold y at 4.
        Camera main = MakeCamera("MainCamera", 0, 4);
        CameraRotation follow = main.gameObject.AddComponent<CameraRotation>();
        follow.target = character.transform;
        follow.minPositionX = -2;
        follow.maxPositionX = 112;
        follow.minPositionY = 4;
        follow.maxPositionY = 4;
        // The death camera, the skull, the death text and the reload button start hidden or off;
        // CharacterHealth receives them for the sprite kind.
        Camera deathCamera = MakeCamera("DeathCamera", 2000, 2000);
        deathCamera.enabled = false;
        GameObject skull = Make("DeathSkull", 2000, 2001, sprite: true);
        skull.GetComponent<SpriteRenderer>().enabled = false;
        Text deathText = Make("DeathText", 2000, 1999).AddComponent<Text>();
        reload.GetComponent<SpriteRenderer>().enabled = false;

        // Runs after the main camera exists, because BuildEnemies looks up MainCamera by name; the
        // returned fire ball goes into health.slimeys.
        Enemy_FireBall fireBall = BuildEnemies(character.transform, ground, bubbles.bubble);

        if (playerKind == "sprite")
        {
            CharacterScriptSprite player = character.AddComponent<CharacterScriptSprite>();
            player.useTouch = useTouch;
            player.groundCheck = groundCheck;
            player.whatIsGround = ground;
            player.screenFader = fader;
            player.jumpButton = jump;
            player.leftButton = left;
            player.rightButton = right;
            player.menuButton = menu;
            player.reloadButton = reload;
            player.jumpSound = Clip("jump");
            player.doubleJumpSound = Clip("doubleJump");
            player.swimSounds = swimSounds;
            CharacterHealth health = character.AddComponent<CharacterHealth>();
            health.ouchClips = Clips("ouch", 2);
            health.dieSound = Clip("die");
            health.screenFaderScript = fader;
            health.slimeys = new List<Enemy_FireBall> { fireBall };
            health.CameraDeath = deathCamera;
            health.DeathSkull = skull.GetComponent<SpriteRenderer>();
            health.DeathScullText = deathText;
            health.Reload = reload.GetComponent<SpriteRenderer>();
            health.theMainCamera = main.transform;
        }
        else if (playerKind == "gui")
        {
            CharacterScript player = character.AddComponent<CharacterScript>();
            player.useTouch = useTouch;
            player.groundCheck = groundCheck;
            player.whatIsGround = ground;
            player.screenFader = fader;
            // The gui kind adds a GUITexture to each HUD button; the other kinds give them none.
            foreach (JoystickSprite hud in new[] { jump, left, right, menu, reload }) hud.gameObject.AddComponent<GUITexture>();
            player.jumpObject = jump.gameObject;
            player.leftObject = left.gameObject;
            player.rightObject = right.gameObject;
            player.menuObject = menu.gameObject;
            player.reloadObject = reload.gameObject;
            player.jumpButton = jump;
            player.leftButton = left;
            player.rightButton = right;
            player.menuButton = menu;
            player.reloadButton = reload;
            player.jumpSound = Clip("jump");
            player.doubleJumpSound = Clip("doubleJump");
        }
        else
        {
            CharacterController player = character.AddComponent<CharacterController>();
            player.groundCheck = groundCheck;
            player.whatIsGround = ground;
            player.jumpSound = Clip("jump");
            player.doubleJumpSound = Clip("doubleJump");
            // The controller kind gets its input through these two components on a Controls
            // object, which use the GUI camera; the fader and the HUD buttons are not passed to
            // it.
            GameObject controls = Make("Controls", 1000, 1000);
            InputController input = controls.AddComponent<InputController>();
            input.characterController = player;
            input.GuiCamera = gui;
            JumpController jumpInput = controls.AddComponent<JumpController>();
            jumpInput.characterController = player;
            jumpInput.GuiCamera = gui;
        }
    }

    /// <summary>
    /// Spreads the enemies and hazards along the ground to the right of the player, so that walking
    /// right meets each in turn; to the left, a gravity shifter lies before the exit. Returns the
    /// fire ball that gravity flips.
    /// </summary>
    static Enemy_FireBall BuildEnemies(Transform player, LayerMask ground, Bubble bubble)
    {
        // Placed at x −4, between the start and the exit at −9, so it lies on the way to the exit
        // when walking left.
        Make("GravityShifter", -4, 0.5f, 1, 1, "GravityShifter", sprite: true);
        GameObject spine = Make("Spine", 6, 3, 6, 6, "Enemy", trigger: true, sprite: true);
        spine.AddComponent<Animator>();
        Enemy_Spine chaser = spine.AddComponent<Enemy_Spine>();
        chaser.player = player;
        // The spine is a 6 × 6 trigger; its small SpineSpikes child carries the EnemyTrigger tag.
        chaser.time = 3;
        Child("SpineSpikes", spine, 0, 0, 0.8f, 0.8f, "EnemyTrigger", trigger: true);

        // The two ChangeDir markers at 10.5 and 15.5 bracket the slug at 13.
        Make("ChangeDirLeft", 10.5f, 0.5f, 0.2f, 2, "ChangeDir", trigger: true);
        Make("ChangeDirRight", 15.5f, 0.5f, 0.2f, 2, "ChangeDir", trigger: true);
        GameObject slug = Make("Slug", 13, 0.4f, 1, 0.8f, "EnemyTrigger", trigger: true, sprite: true);
        slug.AddComponent<Animator>();
        slug.AddComponent<Enemy_Slug>();
        Child("SlugTurn", slug, 0, 0, 1, 0.4f, trigger: true).AddComponent<Enemy_Slug_ChangeDir>();

        GameObject block = Make("BlockBreak", 18, 0.5f, 1, 1, "BlockBreak", sprite: true);
        block.AddComponent<BlockBreak>();

        // One kinematic seed prefab is shared by both plants through its Rigidbody2D.
        GameObject seed = Prefab("Seed", 0.3f, "Enemy", true);
        seed.AddComponent<Seed>();
        foreach (bool shootRight in new[] { false, true })
        {
            // PlantLeft stands at x 21 and PlantRight at x 25.
            GameObject plant = Make(shootRight ? "PlantRight" : "PlantLeft", shootRight ? 25 : 21, 0.5f, 0.2f, 1, "Enemy", sprite: true);
            Enemy_Plant shooter = plant.AddComponent<Enemy_Plant>();
            shooter.player = player;
            shooter.anim = plant.AddComponent<Animator>();
            shooter.shootRight = shootRight;
            shooter.seed = seed.GetComponent<Rigidbody2D>();
        }

        // Not kinematic, unlike the seed.
        GameObject drop = Prefab("GoopDrop", 0.3f, "Enemy", false);
        drop.AddComponent<GoopDrop>();
        // The Goop hangs at y 7.5, just under the ceiling's underside at 8.
        Make("Goop", 29, 7.5f, sprite: true).AddComponent<Enemy_Goop>().GoopDrop = drop.GetComponent<Rigidbody2D>();

        // Its ground check sits at its centre, so that it still finds the ground after its squash
        // turns it upside down.
        GameObject ball = Make("FireBall", 33, 0.15f, 0.8f, 0.3f, "Enemy", sprite: true);
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<Animator>();
        Enemy_FireBall fireBall = ball.AddComponent<Enemy_FireBall>();
        fireBall.groundCheck = Child("FireBallGroundCheck", ball, 0, 0).transform;
        fireBall.whatIsGround = ground;

        foreach (Enemy_FlyRandom.MoveType type in new[] { Enemy_FlyRandom.MoveType.MoveTo, Enemy_FlyRandom.MoveType.Shake })
        {
            bool moves = type == Enemy_FlyRandom.MoveType.MoveTo;
            GameObject flyer = Make(moves ? "Flyer" : "ShakyFlyer", moves ? 40 : 44, 2.5f, 0.8f, 0.8f, "Enemy", sprite: true);
            Enemy_FlyRandom fly = flyer.AddComponent<Enemy_FlyRandom>();
            fly.UsingMoveType = type;
            // The chained assignments set both axes to the same range, −1.5 to 1.5.
            fly.minX = fly.minY = -1.5f;
            fly.maxX = fly.maxY = 1.5f;
            fly.moveTime = 1;
            fly.shakeAmount = 0.3f;
        }
        // Find("Flyer") works only because the loop above has already made it, and
        // Find("MainCamera") only because BuildLevel made that camera before calling here.
        GameObject label = Child("FlyerLabel", GameObject.Find("Flyer"), 0, 0);
        label.AddComponent<GUITexture>();
        label.AddComponent<GuiTexturePos>().cam = GameObject.Find("MainCamera").GetComponent<Camera>();

        Make("Laser", 48, 1.5f, 0.3f, 3, "EnemyTrigger", trigger: true, sprite: true).AddComponent<Laser>();
        Make("Chainsaw", 52, 0.5f, 1, 1, "EnemyTrigger", trigger: true, sprite: true).AddComponent<Chainsaw>();
        BatScript bat = Make("Bat", 56, 1.5f, 0.8f, 0.5f, "Enemy", sprite: true).AddComponent<BatScript>();
        // The bat's angle is the z axis, Vector3.forward.
        bat.theAngle = Vector3.forward;
        bat.speed = 90;
        Ice ice = Make("Ice", 64, 0.5f, 8, 1, trigger: true, sprite: true).AddComponent<Ice>();
        ice.ice = new PhysicsMaterial2D { name = "ice" };
        ice.wall = new PhysicsMaterial2D { name = "wall" };
        // Put on the ground layer, so that whatIsGround masks include it.
        Make("MovingPlatform", 72, 1.75f, 3, 0.5f, "MovingPlatform", sprite: true).layer = GroundLayer;
        // Nothing sets the player's Swim, so a vent with no animator sends the same bubbles up to
        // DestroyBubble, the water's surface.
        BubbleMaker vent = Make("BubbleVent", 76, 0.15f).AddComponent<BubbleMaker>();
        vent.bubble = bubble;
        vent.bubbleSpeed = 1;
        // DestroyBubble sits at y 4, 3.85 units above the vent at x 76.
        Make("DestroyBubble", 76, 4, 2, 1, trigger: true).AddComponent<DestroyBubble>();
        return fireBall;
    }
}

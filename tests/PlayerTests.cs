/*
 * Checks the player scripts in Level_0-1 through velocities, scales, PlayerPrefs and the log:
 * movement, jumping, touch and keyboard controls, ice, death, level exits and gravity flips. Body
 * builds the ground and character that every variant shares. Level adds the sprite player and its
 * buttons, then hands the body to an optional builder such as Health, which reads
 * player.screenFader and so must run after player is set. The static fields hold whatever the last
 * build made, so each test reads them only after its own load. Thing places tagged objects at
 * (40,5), away from the player, until Hit moves one onto it for a frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests
{
    static Camera gui;
    static Transform check;
    static CharacterScriptSprite player;
    static CharacterHealth health;

    /// <summary>
    /// This is the velocity of the current sprite player's body, read after each step.
    /// </summary>
    static Vector2 V { get { return player.rigidbody2D.velocity; } }

    /// <summary>
    /// Counts how often text occurs in the log by splitting on it, since n matches give n + 1
    /// pieces.
    /// </summary>
    static int Count(string text) { return Scene.Log.ToString().Split(text).Length - 1; }

    /// <summary>Ground on layer 8, a character standing on it with its ground check, and a GUI camera.</summary>
    static GameObject Body()
    {
        // The ground's top is at y 0, so the 1-high character centred at 0.5 stands on it, and the
        // GUI camera at (1000,1000) keeps the buttons clear of the level.
        Program.Make("Ground", 0, -0.5f, 100, 1).layer = 8;
        GameObject p = Program.Make("Character", 0, 0.5f, 0.8f, 1, "Player");
        p.AddComponent<Rigidbody2D>();
        p.AddComponent<Animator>();
        p.AddComponent<AudioSource>();
        check = Program.Make("groundCheck", 0, 0).transform;
        check.parent = p.transform;
        gui = Program.MakeCamera("GUI", 1000, 1000);
        return p;
    }

    /// <summary>Level_0-1 built by build, past its first second.</summary>
    static void Open(Action build)
    {
        Scene.Load("Level_0-1", build);
        Scene.Frames(55);
    }

    /// <summary>The sprite player with its touch buttons and fader; more adds to the scene.</summary>
    static void Level(bool touch, Action<GameObject> more = null)
    {
        Open(() =>
        {
            GameObject p = Body();
            player = p.AddComponent<CharacterScriptSprite>();
            (player.useTouch, player.groundCheck, player.whatIsGround) = (touch, check, 1 << 8);
            (player.jumpSound, player.doubleJumpSound) = (Program.Clip("jump"), Program.Clip("double"));
            player.screenFader = Program.Fader(0, 0);
            string[] n = { "Jump", "Left", "Right", "Menu", "Reload" };
            // Button m goes at x 1000 + 2 × its index in n, so Jump is at 1000 and Reload at 1008.
            JoystickSprite[] b = Array.ConvertAll(n, m => Program.Button(m, gui, 1000 + 2 * Array.IndexOf(n, m), 1000));
            (player.jumpButton, player.leftButton, player.rightButton, player.menuButton, player.reloadButton) = (b[0], b[1], b[2], b[3], b[4]);
            if (more != null) more(p);
        });
    }

    static SpriteRenderer Hidden(string name)
    {
        SpriteRenderer r = Program.Make(name, 0, 0).AddComponent<SpriteRenderer>();
        r.enabled = false;
        return r;
    }

    static void Health(GameObject p)
    {
        health = p.AddComponent<CharacterHealth>();
        (health.dieSound, health.screenFaderScript) = (Program.Clip("die"), player.screenFader);
        health.CameraDeath = Program.MakeCamera("DeathCam", 0, 0);
        health.CameraDeath.enabled = false;
        (health.DeathSkull, health.Reload) = (Hidden("Skull"), Hidden("ReloadSign"));
        health.DeathScullText = Program.Make("DeathText", 0, 0).AddComponent<Text>();
        health.slimeys = new List<Enemy_FireBall>();
        // The death and exit tests count up from these starting values: 4 deaths and 100 seconds.
        PlayerPrefs.SetInt("DeathCount", 4);
        PlayerPrefs.SetFloat("CurrentGameTime", 100f);
    }

    static GameObject Thing(string tag, bool trigger = false) { return Program.Make(tag, 40, 5, 1, 1, tag, trigger); }

    /// <summary>Puts the thing on the player for one frame.</summary>
    static void Hit(GameObject thing)
    {
        thing.transform.position = player.transform.position;
        Scene.Frames(1);
    }

    static float Jump()
    {
        // Jump is pressed for a single frame, and the returned vertical velocity shows whether
        // that frame jumped.
        Input.buttonsDown.Add("Jump");
        Scene.Frames(1);
        return V.y;
    }

    [Fact]
    public void KeyboardPlayerWalksTurnsJumpsTwiceLeavesAndSavesProgress()
    {
        Level(false, Health);
        // With nothing higher saved, opening the level stores HighestLevel 11 and SavedLevel
        // Level_0-1; the second build shows that higher saved values are kept.
        Assert.Equal((11, "Level_0-1"), (PlayerPrefs.GetInt("HighestLevel"), PlayerPrefs.GetString("SavedLevel")));
        Input.axes["Horizontal"] = 1;
        Scene.Frames(2);
        // A full axis gives a velocity of 10, and going left also mirrors the x scale.
        Assert.Equal(10f, V.x, 3);
        Input.axes["Horizontal"] = -1;
        Scene.Frames(2);
        Assert.Equal((-10f, -1f), (V.x, player.transform.localScale.x));
        Input.axes.Clear();
        // A ground jump and an air double jump both give 14, a third jump in the air gives less
        // than 10, and after landing the ground jump works again, which makes two jump sounds and
        // one double.
        Assert.Equal(14f, Jump(), 2);
        Scene.Frames(10);
        Assert.Equal(14f, Jump(), 2);
        Scene.Frames(10);
        Assert.True(Jump() < 10);
        Scene.Frames(100);
        Assert.Equal(14f, Jump(), 2);
        Assert.Equal((2, 1), (Count("sound played: jump"), Count("sound played: double")));
        Input.keysDown.Add(KeyCode.P);
        Scene.Frames(150);
        Assert.Equal(1, Scene.Loads("StartGame"));
        // Leaving with P adds the elapsed play time to the 100 seconds that Health stored.
        Assert.Equal(103.68f, PlayerPrefs.GetFloat("CurrentGameTime"), 2);

        Level(false, p => { PlayerPrefs.SetInt("HighestLevel", 20); PlayerPrefs.SetString("SavedLevel", "Level_1-9"); });
        Assert.Equal((20, "Level_1-9"), (PlayerPrefs.GetInt("HighestLevel"), PlayerPrefs.GetString("SavedLevel")));
        Input.keysDown.Add(KeyCode.R);
        Scene.Frames(150);
        // R reloads the level, so the level's own first load plus the reload makes 2.
        Assert.Equal(2, Scene.Loads("Level_0-1"));
    }

    [Fact]
    public void TouchPlayerMovesJumpsGoesToMenuAndReloadsOnceDead()
    {
        Level(true, Health);
        int f = Scene.Touch(player.leftButton, gui);
        Scene.Frames(2);
        float left = V.x;
        Input.EndTouch(f);
        f = Scene.Touch(player.rightButton, gui);
        Scene.Frames(2);
        float right = V.x;
        Input.EndTouch(f);
        Scene.Frames(2);
        // The left and right buttons give -10 and 10, and with no finger down the body stops at 0.
        Assert.Equal((-10f, 10f, 0f), (left, right, V.x));
        f = Scene.Touch(player.jumpButton, gui);
        Scene.Frames(2);
        Assert.True(V.y > 10);
        Assert.Equal(1, Count("sound played: jump"));
        Input.EndTouch(f);
        Scene.Touch(player.menuButton, gui);
        Scene.Frames(150);
        Assert.Equal(1, Scene.Loads("StartGame"));
        // The menu button saves the time as well; the value is below the keyboard test's because
        // fewer frames have passed.
        Assert.Equal(103.14f, PlayerPrefs.GetFloat("CurrentGameTime"), 2);

        Level(true);
        // With Dead set directly on the animator, the move and jump buttons do nothing, but reload
        // still works.
        player.anim.SetBool("Dead", true);
        Scene.Touch(player.rightButton, gui);
        Scene.Touch(player.jumpButton, gui);
        Scene.Frames(2);
        Assert.Equal((0f, 0f), (V.x, V.y));
        Scene.Touch(player.reloadButton, gui);
        Scene.Frames(150);
        Assert.Equal(2, Scene.Loads("Level_0-1"));
    }

    [Fact]
    public void IceKeepsTheSlideGoingWhateverTheInputUntilLeft()
    {
        // The ice trigger spans x 4 to 8, and the player walks right at half input until OnIce
        // turns true.
        Level(false, p => Program.Make("Ice", 6, 0.5f, 4, 1, trigger: true).AddComponent<Ice>());
        Input.axes["Horizontal"] = 0.5f;
        for (int i = 0; i < 100 && !player.OnIce; i++) Scene.Frames(1);
        Assert.True(player.anim.GetBool("OnIce"));
        Input.axes["Horizontal"] = -1;
        Scene.Frames(10);
        float v = V.x;
        Scene.Frames(10);
        // Although the input now points left, the velocity keeps rising between 5.1 and 6, so the
        // slide ignores input.
        Assert.True(5.1f < v && v < V.x && V.x < 6, v + " then " + V.x);
        for (int i = 0; i < 200 && player.OnIce; i++) Scene.Frames(1);
        Assert.False(player.anim.GetBool("OnIce"));
        Scene.Frames(1);
        // One frame after leaving the ice, full left input gives -10 again.
        Assert.Equal(-10f, V.x, 3);
    }

    [Fact]
    public void GuiTexturePlayerWalksJumpsLeavesAndHidesItsHudOnDeath()
    {
        CharacterScript hero = null;
        GUITexture[] hud = new GUITexture[5];
        Action build = () =>
        {
            // CurrentLevel is stored as 12 before the hero starts, and the reload at the end is
            // expected to open Level_0-2.
            PlayerPrefs.SetInt("CurrentLevel", 12);
            hero = Body().AddComponent<CharacterScript>();
            (hero.groundCheck, hero.whatIsGround, hero.screenFader) = (check, 1 << 8, Program.Fader(0, 0));
            GameObject[] h = new GameObject[5];
            for (int i = 0; i < 5; i++) hud[i] = (h[i] = Program.Make("Hud" + i, 0, 0)).AddComponent<GUITexture>();
            (hero.leftObject, hero.rightObject, hero.jumpObject, hero.menuObject, hero.reloadObject) = (h[0], h[1], h[2], h[3], h[4]);
        };
        Open(build);
        Input.axes["Horizontal"] = 1;
        Scene.Frames(2);
        Input.buttonsDown.Add("Jump");
        Scene.Frames(1);
        // Horizontal 1 and Jump give the same 10 and 14 as the sprite player.
        Assert.Equal((10f, 14f), (hero.rigidbody2D.velocity.x, hero.rigidbody2D.velocity.y));
        Input.keysDown.Add(KeyCode.P);
        Scene.Frames(150);
        Assert.Equal(1, Scene.Loads("StartGame"));

        Open(build);
        hero.GetComponent<Animator>().SetBool("Dead", true);
        Input.axes["Horizontal"] = 1;
        Scene.Frames(2);
        Assert.Equal(0f, hero.rigidbody2D.velocity.x);
        // The hud order is left, right, jump, menu, reload, so on death only menu and reload stay
        // shown.
        Assert.Equal("00011", string.Concat(Array.ConvertAll(hud, h => h.enabled ? "1" : "0")));
        Input.keysDown.Add(KeyCode.R);
        Scene.Frames(150);
        Assert.Equal(1, Scene.Loads("Level_0-2"));
    }

    [Fact]
    public void TouchControllerMovesAndJumpsWithBothSounds()
    {
        CharacterController ctl = null;
        GameObject[] pad = new GameObject[3];
        Scene.Load("Level_0-1", () =>
        {
            ctl = Body().AddComponent<CharacterController>();
            (ctl.groundCheck, ctl.whatIsGround) = (check, 1 << 8);
            (ctl.jumpSound, ctl.doubleJumpSound) = (Program.Clip("jump"), Program.Clip("double"));
            string[] names = { "Right", "Left", "Jump" };
            // The Right, Left and Jump pads are triggers at x 1000, 1002 and 1004 under the GUI
            // camera.
            for (int i = 0; i < 3; i++) pad[i] = Program.Make(names[i], 1000 + 2 * i, 1000, 1, 1, trigger: true);
            GameObject controls = Program.Make("Controls", 0, 0);
            InputController input = controls.AddComponent<InputController>();
            (input.characterController, input.GuiCamera) = (ctl, gui);
            JumpController jump = controls.AddComponent<JumpController>();
            (jump.characterController, jump.GuiCamera) = (ctl, gui);
        });
        Scene.Frames(10);
        Rigidbody2D body = ctl.rigidbody2D;
        foreach (float way in new[] { 1f, -1f })
        {
            int f = Scene.Touch(pad[way > 0 ? 0 : 1].transform, gui);
            Scene.Frames(2);
            // The right pad gives move 1, velocity 10 and x scale 1, the left pad gives -1, -10
            // and -1, and releasing sets move back to 0.
            Assert.Equal((way, way * 10, way), (ctl.move, body.velocity.x, ctl.transform.localScale.x));
            Input.EndTouch(f);
            Scene.Frames(1);
            Assert.Equal(0f, ctl.move);
        }
        // In the editor, touches reach only InputController and clicks only JumpController.
        Application.platform = RuntimePlatform.WindowsEditor;
        int tap = Scene.Touch(pad[2].transform, gui);
        Scene.Frames(2);
        Assert.True(body.velocity.y > 10);
        Input.EndTouch(tap);
        Scene.Frames(10);
        Input.mousePosition = gui.WorldToScreenPoint(pad[2].transform.position);
        Input.mouseDown = true;
        Scene.Frames(2);
        Assert.True(body.velocity.y > 10);
        // The touch jump from the ground and the later click in mid-air count as one jump and one
        // double jump.
        Assert.Equal((1, 1), (Count("sound played: jump"), Count("sound played: double")));
    }

    [Fact]
    public void EnemyOrEnemyTriggerKillsOnceCountingAndSavingTime()
    {
        foreach (bool trigger in new[] { false, true })
        {
            GameObject first = null, second = null, exit = null;
            Level(false, p =>
            {
                Health(p);
                (first, second, exit) = (Thing(trigger ? "EnemyTrigger" : "Enemy", trigger), Thing(trigger ? "Enemy" : "EnemyTrigger", !trigger), Thing("LoadLevel"));
            });
            // Gravity is pushed up to 30 beforehand, so the -30 expected after death is set by the
            // death itself.
            Physics2D.gravity = new Vector2(0, 30);
            Hit(first);
            Assert.True(player.anim.GetBool("Dead"));
            // The death count goes from 4 to 5, and the text's wording depends on which tag did
            // the killing.
            Assert.Equal((5, trigger ? "Death Count: 5" : "Death count: 5"), (PlayerPrefs.GetInt("DeathCount"), health.DeathScullText.text));
            Assert.True(health.CameraDeath.enabled && health.DeathSkull.enabled && health.Reload.enabled);
            Assert.Equal(-30f, Physics2D.gravity.y);
            // The time saved at death is the 100 seconds plus the play time so far.
            Assert.Equal(101.1f, PlayerPrefs.GetFloat("CurrentGameTime"), 2);
            // After death, the second enemy and the exit change nothing: there are still 5 deaths,
            // one die sound and no next level.
            Hit(second);
            Hit(exit);
            Scene.Frames(150);
            Assert.Equal((5, 1, 0), (PlayerPrefs.GetInt("DeathCount"), Count("sound played: die"), Scene.Loads("Level_0-2")));
            Assert.Equal(101.1f, PlayerPrefs.GetFloat("CurrentGameTime"), 2);
        }
    }

    [Fact]
    public void LevelExitSavesTheTimeOnceAndLoadsTheNextLevel()
    {
        GameObject exit = null;
        Level(false, p => { Health(p); exit = Thing("LoadLevel"); });
        // The first touch on the exit saves the time; after the exit is moved away and back, a
        // second touch saves nothing more, and the next level loads only once.
        Hit(exit);
        Assert.Equal(101.1f, PlayerPrefs.GetFloat("CurrentGameTime"), 2);
        exit.transform.position = new Vector3(40, 5, 0);
        Scene.Frames(2);
        Hit(exit);
        Assert.Equal(101.1f, PlayerPrefs.GetFloat("CurrentGameTime"), 2);
        Scene.Frames(150);
        Assert.Equal(1, Scene.Loads("Level_0-2"));
    }

    static Enemy_FireBall FireBall()
    {
        // The ball is placed at x 50, clear of the player and the Things, and kinematic so it
        // stays where it is.
        GameObject f = Program.Make("FireBall", 50, 5);
        Program.Make("Face", 50, 5).transform.parent = f.transform;
        f.AddComponent<Rigidbody2D>().isKinematic = true;
        f.AddComponent<Animator>();
        Enemy_FireBall ball = f.AddComponent<Enemy_FireBall>();
        ball.groundCheck = f.transform;
        return ball;
    }

    [Fact]
    public void GravityShifterFlipsGravityThePlayerAndEachListedFireBallOnce()
    {
        GameObject shifter = null;
        Enemy_FireBall unlisted = null;
        Level(false, p =>
        {
            Health(p);
            health.slimeys.AddRange(new[] { FireBall(), FireBall() });
            unlisted = FireBall();
            shifter = Thing("GravityShifter");
        });
        // The shifter turns gravity to +30 and the player's y scale to -1; the listed balls flip
        // to -1 and stay that way over the next two frames, while the unlisted one keeps 1.
        Hit(shifter);
        Assert.Equal((30f, -1f), (Physics2D.gravity.y, player.transform.localScale.y));
        for (int i = 0; i < 2; i++, Scene.Frames(1))
        {
            Assert.Equal((-1f, -1f, 1f), (health.slimeys[0].transform.localScale.y, health.slimeys[1].transform.localScale.y, unlisted.transform.localScale.y));
        }
    }
}

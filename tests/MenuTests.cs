/*
 * Checks the menu scenes by building each scene's script with buttons laid out for a GUI camera,
 * then pressing keys or touching buttons and counting scene loads in the log. Open sets the shared
 * camera before the builder runs, because Btn places buttons against it. Press adds the wait past
 * the first second before pressing, then runs the fade that follows. Each Scene.Load starts a new
 * log, so a count of 1 after Press means exactly one load of that scene, which for the page itself
 * is just its own opening.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Open sets this on every load, and Btn and the touches read it.
    /// </summary>
    static Camera cam;

    /// <summary>
    /// Buttons sit seven to a row, two units apart: index i goes to x -6 + (i % 7) × 2, y (i / 7) ×
    /// 2 - 2, so button 8 is at (-4, 0) and button 12 at (4, 0).
    /// </summary>
    static JoystickSprite Btn(string name, int i) { return Program.Button(name, cam, -6 + i % 7 * 2, i / 7 * 2 - 2); }

    static void Open(string scene, Action build)
    {
        Scene.Load(scene, () => { cam = Program.MakeCamera("GUI", 0, 0); build(); });
    }

    /// <summary>Opens the scene, waits out its first second, presses, and lets the fade run out.</summary>
    static void Press(string scene, Action build, Action press)
    {
        Open(scene, build);
        Scene.Frames(55);
        press();
        Scene.Frames(150);
    }

    [Fact]
    public void MainMenuPlaysMusicThenOpensEachPageAfterOneSecond()
    {
        AudioSource music = null;
        JoystickSprite[] b = null;
        float stored = 0;
        Action build = () =>
        {
            // The stored volume is written before the menu starts, so the menu sees it on its
            // first frame.
            PlayerPrefs.SetFloat("MusicVolume", stored);
            music = Program.Make("GameMusic", 0, 0).AddComponent<AudioSource>();
            ButtonPlay menu = Program.Make("Menu", 0, 0).AddComponent<ButtonPlay>();
            menu.mainMusic = Program.Clip("main");
            menu.screenFader = Program.Fader(0, 0);
            b = new[] { menu.buttonPlay = Btn("Play", 0), menu.buttonLoad = Btn("Load", 1), menu.buttonCredits = Btn("Credits", 2), menu.buttonSettings = Btn("Settings", 3) };
        };
        foreach (float volume in new[] { 0f, 0.5f })
        {
            stored = volume;
            Open("StartGame", build);
            Scene.Frames(1);
            // A stored volume of 0 is replaced by 1 and written back, while 0.5 is kept as it is.
            float expected = volume == 0 ? 1 : volume;
            Assert.Equal(("main", true, expected, expected), (music.clip.name, music.loop, music.volume, PlayerPrefs.GetFloat("MusicVolume")));
            Assert.Contains("sound played: main at volume " + expected, Scene.Log.ToString());
        }

        Open("StartGame", build);
        // The test holds Play and presses P on each of the first 45 frames, then lets go; none of
        // it may load the page, since input before the first second has passed is ignored.
        int finger = Scene.Touch(b[0], cam);
        for (int i = 0; i < 45; i++)
        {
            Input.keysDown.Add(KeyCode.P);
            Scene.Frames(1);
        }
        Input.EndTouch(finger);
        Scene.Frames(200);
        Assert.Equal(0, Scene.Loads("StartNewGame"));

        string[] pages = { "StartNewGame", "LoadLevelNames", "Credits", "Settings" };
        KeyCode[] keys = { KeyCode.P, KeyCode.L, KeyCode.C, KeyCode.S };
        // Each page is opened both by its key and by touching its button, each time from a fresh
        // load.
        for (int i = 0; i < 4; i++)
        {
            int n = i;
            Press("StartGame", build, () => Input.keysDown.Add(keys[n]));
            Assert.Equal(1, Scene.Loads(pages[n]));
            Press("StartGame", build, () => Scene.Touch(b[n], cam));
            Assert.Equal(1, Scene.Loads(pages[n]));
        }
    }

    [Fact]
    public void WorldSelectOpensEachWorldByNameOrStartAndGoesBack()
    {
        JoystickSprite[] b = new JoystickSprite[13];
        Action build = () =>
        {
            LoadLevelNames page = Program.Make("Page", 0, 0).AddComponent<LoadLevelNames>();
            page.screenFader = Program.Fader(0, 0);
            // Buttons 0 to 11 pair up as each world's name and start buttons, (0,1), (2,3) and so
            // on, and button 12 is back.
            for (int i = 0; i < 13; i++) b[i] = Btn("B" + i, i);
            (page.tutLevels, page.tutLevelsStart, page.caveEntrance, page.caveEntranceStart, page.lavaTrails, page.lavaTrailsStart) = (b[0], b[1], b[2], b[3], b[4], b[5]);
            (page.caveWalls, page.caveWallsStart, page.theDarkPath, page.theDarkPathStart, page.theBottom, page.theBottomStart) = (b[6], b[7], b[8], b[9], b[10], b[11]);
            page.backButton = b[12];
        };
        for (int i = 0; i < 13; i++)
        {
            int n = i;
            Press("LoadLevelNames", build, () => Scene.Touch(b[n], cam));
            // Both buttons of a world open the same loader, so n = 5 gives LevelLoader2, and
            // button 12 returns to StartGame.
            Assert.Equal(1, Scene.Loads(n < 12 ? "LevelLoader" + n / 2 : "StartGame"));
        }
    }

    /// <summary>Per stage: L relit, d dimmed with its collider off, - as the scene built it.</summary>
    static string Lights(JoystickSprite[] stages)
    {
        string s = "";
        foreach (JoystickSprite st in stages)
        {
            float a = st.GetComponent<SpriteRenderer>().color.a;
            // Alpha 255 marks a relit stage, 1 an alpha as the scene built it, and 0.2 with the
            // collider off a dimmed stage; any other combination shows as ?.
            s += st.GetComponent<BoxCollider2D>().enabled ? (a == 255f ? "L" : a == 1f ? "-" : "?") : a == 0.2f ? "d" : "?";
        }
        return s;
    }

    [Fact]
    public void StagePageLightsSavedStagesAndOpensOnlyLitOnes()
    {
        JoystickSprite[] stages = new JoystickSprite[10];
        LevelLoader page = null;
        string save = "Level_2-7";
        bool admin = false;
        Action build = () =>
        {
            // The saved level is written before LevelLoader starts.
            PlayerPrefs.SetString("SavedLevel", save);
            page = Program.Make("Page", 0, 0).AddComponent<LevelLoader>();
            page.ADMIN = admin;
            page.levelNames = new[] { "Level_0", "Level_1", "Level_2", "Level_3", "Level_4", "Level_5" };
            (page.currentLevelLoader, page.nextLevelLoader) = ("LevelLoader2", "LevelLoader3");
            page.screenFader = Program.Fader(0, 0);
            (page.backButton, page.nextLevels) = (Btn("Back", 10), Btn("Next", 11));
            for (int i = 0; i < 10; i++) stages[i] = Btn("Level_2-" + (i + 1), i);
            page.levels = new List<JoystickSprite>(stages);
        };
        int dim = 0;
        // The ninth stage is dimmed because the save reaches only Level_2-7, so touching it loads
        // nothing beyond the page's own first load.
        Press("LevelLoader2", build, () => dim = Scene.Touch(stages[8], cam));
        Assert.Equal("LLLLLLLddd", Lights(stages));
        Assert.Equal(1, Scene.Loads("LevelLoader2"));
        Input.EndTouch(dim);
        // This touch comes long after the first second, and touching stage 3 loads Level_2-3.
        Scene.Touch(stages[2], cam);
        Scene.Frames(150);
        Assert.Equal(1, Scene.Loads("Level_2-3"));

        Press("LevelLoader2", build, () => Scene.Touch(page.backButton, cam));
        Assert.Equal(1, Scene.Loads("LoadLevelNames"));
        Press("LevelLoader2", build, () => Scene.Touch(page.nextLevels, cam));
        Assert.Equal(1, Scene.Loads("LevelLoader3"));

        // With ADMIN set, the stages past the save are left as built rather than dimmed.
        admin = true;
        Open("LevelLoader2", build);
        Scene.Frames(1);
        Assert.Equal("LLLLLLL---", Lights(stages));

        (save, admin) = ("", false);
        // With an empty save every stage is dimmed and nothing logs an exception.
        Open("LevelLoader2", build);
        Scene.Frames(1);
        Assert.Equal("dddddddddd", Lights(stages));
        Assert.DoesNotContain("exception", Scene.Log.ToString());
    }

    [Fact]
    public void CreditsShowDeathsAndTimeScrollThenGoBack()
    {
        Credits credits = null;
        Action build = () =>
        {
            PlayerPrefs.SetInt("DeathCount", 12);
            PlayerPrefs.SetFloat("CurrentGameTime", 3725.5f);
            credits = Program.Make("Credits", 0, 0).AddComponent<Credits>();
            (credits.moveTo, credits.speed) = (new Vector3(0, 10, 0), 2);
            credits.creditsText = Program.Make("Text", 0, 0).AddComponent<Text>();
            credits.screenFader = Program.Fader(0, 0);
            credits.backButton = Btn("Back", 6);
        };
        Open("Credits", build);
        Scene.Frames(50);
        // 3725.5 seconds is 3600 + 120 + 5.5, shown as 01h:02m:05s:500ms.
        Assert.Contains("Current death count: 12\r\nCurrent game time: 01h:02m:05s:500ms\r\n", credits.creditsText.text);
        // The text scrolls toward y 10 at speed 2: it is partway there after 50 frames and exactly
        // at 10 by frame 105.
        Assert.InRange(credits.transform.position.y, 3f, 7f);
        Scene.Frames(55);
        Assert.Equal(10f, credits.transform.position.y);
        // The B key goes back just as the back button does.
        Input.keysDown.Add(KeyCode.B);
        Scene.Frames(150);
        Assert.Equal(1, Scene.Loads("StartGame"));

        Press("Credits", build, () => Scene.Touch(credits.backButton, cam));
        Assert.Equal(1, Scene.Loads("StartGame"));
    }

    [Fact]
    public void FaderLoadsTheFirstSceneAskedOnceAfterFadingOut()
    {
        foreach (bool byName in new[] { true, false })
        {
            ScreenFaderInOut fader = null;
            Scene.Load("StartGame", () => fader = Program.Fader(0, 0));
            // 120 frames clear the fade-in; after that a scene name and an index are both
            // requested on every frame for 200 frames.
            Scene.Frames(120);
            for (int i = 0; i < 200; i++)
            {
                if (byName) { fader.EndScene("Credits"); fader.EndScene(9); }
                else { fader.EndScene(8); fader.EndScene("Settings"); }
                Scene.Frames(1);
                // After 21 frames of requests nothing has loaded yet, because the fade-out runs
                // first.
                if (i == 20) Assert.Equal(0, Scene.Loads("Credits"));
            }
            // Only the first request is honoured, and only once: index 8 is expected to open
            // Credits, and Settings never loads.
            Assert.Equal((1, 0), (Scene.Loads("Credits"), Scene.Loads("Settings")));
        }
    }
}

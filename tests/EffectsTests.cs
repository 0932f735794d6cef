using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class EffectsTests
{
    [Fact]
    public void CameraFollowsClampedAndGuiTextureSitsAtParentsViewportPoint()
    {
        GameObject target = null, label = null;
        CameraRotation follow = null;
        Scene.Load("Level_1-1", () =>
        {
            target = Program.Make("Character", 3, 2);
            follow = Program.Make("Main Camera", 0, 0).AddComponent<CameraRotation>();
            follow.target = target.transform;
            follow.minPositionX = 0;
            follow.maxPositionX = 10;
            follow.maxPositionY = 5;
            label = Program.Make("Label", 0, 0);
            label.transform.parent = target.transform;
            GuiTexturePos pos = label.AddComponent<GuiTexturePos>();
            pos.cam = Program.MakeCamera("GUI", 0, 0);
            pos.ScreenOffset = new Vector3(0.1f, 0, 0);
        });
        // Each pair gives where the target is put and where the camera must be one frame later,
        // with z held at -10: (3,2) lies inside the limits, (20,-4) is clamped to x 10 and y 0,
        // and (-5,9) to x 0 and y 5.
        foreach ((Vector3 at, Vector3 cam) in new[] { (new Vector3(3, 2, 0), new Vector3(3, 2, -10)), (new Vector3(20, -4, 0), new Vector3(10, 0, -10)), (new Vector3(-5, 9, 0), new Vector3(0, 5, -10)) })
        {
            target.transform.position = at;
            Scene.Frames(1);
            Assert.Equal(cam, follow.transform.position);
        }
        // The camera sees 5 units up and down and 25/3 left and right.
        target.transform.position = new Vector3(25f / 6, 0.5f, 0);
        Scene.Frames(1);
        // The view is 50/3 wide, from -25/3 to 25/3, so 25/6 lies three quarters of the way
        // across: x is 0.75, plus the 0.1 ScreenOffset, giving 0.85.
        Assert.Equal(0.85f, label.transform.position.x, 4);
        Assert.Equal(0.75f, label.transform.position.y, 4);
    }

    [Fact]
    public void FootStepsAndSwimSoundsPlayFromTheirListsAtFxVolume()
    {
        // A stored 0 reads as unset: full volume.
        foreach ((float stored, string volume) in new[] { (0.5f, "0.5"), (0f, "1") })
        {
            GameObject player = null;
            Scene.Load("Level_1-1", () =>
            {
                PlayerPrefs.SetFloat("AudioFX", stored);
                player = Program.Make("Character", 0, 0);
                player.AddComponent<AudioSource>();
                player.AddComponent<Audio_FootSteps>().footSteps = new[] { Program.Clip("step1"), Program.Clip("step2") };
                player.AddComponent<Audio_Swim>().swimSounds = new[] { Program.Clip("swim1"), Program.Clip("swim2") };
            });
            Scene.Frames(1);
            // Twenty rounds of both messages must give 40 plays in all, and each two-clip list
            // must have produced both of its clips.
            for (int i = 0; i < 20; i++)
            {
                player.SendMessage("PlayFootSteps");
                player.SendMessage("PlaySwimSounds");
            }
            string log = Scene.Log.ToString();
            foreach (string clip in new[] { "step1", "step2", "swim1", "swim2" })
                Assert.Contains("sound played: " + clip + " at volume " + volume + "\n", log);
            Assert.Equal(40, Regex.Matches(log, "sound played").Count);
        }
    }

    [Fact]
    public void BlackFaderGoesClearThenBlackAndWaitsAgain()
    {
        SpriteRenderer sprite = null;
        Scene.Load("Level_1-1", () =>
        {
            sprite = Program.Make("BlackFader", 0, 0).AddComponent<SpriteRenderer>();
            sprite.color = Color.black;
            sprite.gameObject.AddComponent<BlackFader>().maxTimer = 0.2f;
        });
        // After 5, 110, 210 and 220 frames in all, the sprite is still black, then fully clear,
        // then black again, and still black while it waits; the last 10 frames below show that the
        // next fade has begun.
        foreach ((int frames, float alpha) in new[] { (5, 1f), (105, 0f), (100, 1f), (10, 1f) })
        {
            Scene.Frames(frames);
            Assert.Equal(new Color(0, 0, 0, alpha), sprite.color);
        }
        Scene.Frames(10);
        Assert.True(sprite.color.a < 1);
    }

    [Fact]
    public void ChainsawAndBatTurn()
    {
        Transform saw = null, bat = null;
        Scene.Load("Level_1-1", () =>
        {
            saw = Program.Make("Chainsaw", 0, 0).AddComponent<Chainsaw>().transform;
            BatScript b = Program.Make("Bat", 4, 2).AddComponent<BatScript>();
            b.theAngle = Vector3.forward;
            b.speed = 250;
            bat = b.transform;
        });
        Scene.Frames(18);
        // After 18 frames the saw's local x axis points down and the bat's points up, so the two
        // have turned a quarter turn in opposite directions about z; the bat only turns and stays
        // at (4,2).
        Vector3 sawRight = saw.rotation * new Vector3(1, 0, 0), batRight = bat.rotation * new Vector3(1, 0, 0);
        Assert.Equal(0f, sawRight.x, 3);
        Assert.Equal(-1f, sawRight.y, 3);
        Assert.Equal(0f, batRight.x, 3);
        Assert.Equal(1f, batRight.y, 3);
        Assert.Equal(new Vector3(4, 2, 0), bat.position);
    }

    [Fact]
    public void ChangeButtonSizeDrawsTextureOverScreenScaledToFit()
    {
        Texture texture = new Texture();
        Scene.Load("Level_1-1", () => Program.Make("Button", 0, 0).AddComponent<ChangeButtonSize>().m_texture = texture);
        Scene.Frames(1);
        var draw = Assert.Single(GUI.draws);
        // Exactly one draw is recorded: the 800 by 480 rectangle at the origin, the given texture,
        // ScaleToFit, and alpha blending on.
        Assert.Equal((new Rect(0, 0, 800, 480), texture, ScaleMode.ScaleToFit, true), draw);
    }

    [Fact]
    public void JoystickCountsQuickTapsAndOnlyItsFingerOrNoTouchReleasesIt()
    {
        JoystickSprite button = null;
        Camera cam = null;
        Scene.Load("Level_1-1", () => button = Program.Button("Jump", cam = Program.MakeCamera("GUI", 0, 0), 0, 0));
        // A touch that begins and ends at once counts as one tap, and two frames later the button
        // is up.
        Input.EndTouch(Scene.Touch(button, cam));
        Scene.Frames(2);
        Assert.False(button.IsFingerDown());
        // A second touch soon after the first raises tapCount to 2.
        Scene.Touch(button, cam);
        Scene.Frames(1);
        Assert.Equal(2, button.tapCount);
        // A different touch that begins and ends elsewhere leaves the button held by its own
        // finger and does not change the count.
        Input.EndTouch(Input.BeginTouch(Vector2.zero));
        Scene.Frames(10);
        Assert.True(button.IsFingerDown());
        Assert.Equal(2, button.tapCount);
        // After 5 more frames with no new tap, the count drops back to 0.
        Scene.Frames(5);
        Assert.Equal(0, button.tapCount);
        // With no touches left at all, the button releases.
        Input.touches.Clear();
        Scene.Frames(1);
        Assert.False(button.IsFingerDown());
    }
}

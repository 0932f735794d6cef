/*
 * Drives enemy and hazard behaviours through scripted frames: each test loads Level_1-1 with a
 * builder that places a few objects, steps the engine with Scene.Frames, and checks positions,
 * scales, renderer state or which clones exist. The static helpers build a keyboard player,
 * inactive templates that enemies clone, and a fire ball on a layer-8 floor, while Named finds
 * clones by the "(Clone)" suffix that instantiation gives them. Frame counts are picked to fall on
 * either side of each timed event, so a change to a timer or speed in a builder moves the checks
 * with it.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    // A keyboard player with CharacterHealth, standing at (x, y).
    static GameObject Player(float x, float y)
    {
        GameObject p = Program.Make("Character", x, y, 0.8f, 1, "Player");
        p.AddComponent<Rigidbody2D>();
        p.AddComponent<Animator>();
        p.AddComponent<AudioSource>();
        // The ground check is the body's own transform, so the player needs no child object for
        // it.
        p.AddComponent<CharacterScriptSprite>().groundCheck = p.transform;
        p.AddComponent<CharacterHealth>();
        return p;
    }

    // An inactive prefab with a kinematic or falling body and a small collider.
    static T Prefab<T>(string name, string tag = "Untagged", bool kinematic = true) where T : Component, new()
    {
        // The template sits at y -50, out of the way, and going inactive keeps it from updating or
        // colliding, so only its clones act.
        GameObject go = Program.Make(name, 0, -50, 0.2f, 0.2f, tag);
        // Kinematic bodies ignore gravity, so the clones move only as their scripts move them;
        // GoopDrop passes false so that its drops fall.
        go.AddComponent<Rigidbody2D>().isKinematic = kinematic;
        T part = go.AddComponent<T>();
        go.active = false;
        return part;
    }

    /// <summary>
    /// The template keeps its plain name, so a search for a "(Clone)" name never counts it.
    /// </summary>
    static List<GameObject> Named(string name) => Engine.objects.FindAll(o => o.name == name);

    [Fact]
    public void SteppedOnBlockBreaksAndMovingPlatformCarriesPlayer()
    {
        GameObject player = null, block = null, other = null, platform = null;
        // There are two breakable blocks, and only the first is under the player's feet; the
        // second, five units away, shows that a block breaks only when something stands on it.
        Scene.Load("Level_1-1", () =>
        {
            block = Program.Make("Block", 0, 0, 1, 1, "BlockBreak");
            block.AddComponent<SpriteRenderer>();
            block.AddComponent<BlockBreak>().maxTimer = 0.5f;
            other = Program.Make("Block2", 5, 0, 1, 1, "BlockBreak");
            other.AddComponent<SpriteRenderer>();
            other.AddComponent<BlockBreak>();
            player = Player(0, 1);
        });
        Scene.Frames(20);
        // After 20 frames the stood-on block, with maxTimer 0.5, has faded to alpha 0.5, and ten
        // frames later it is destroyed.
        Assert.Equal(0.5f, block.GetComponent<SpriteRenderer>().color.a);
        Scene.Frames(10);
        // This uses == null, not Assert.Null, because the variable still holds the object and only
        // the engine's overloaded equality reports it as destroyed.
        Assert.True(block == null);
        Assert.Equal(1f, other.GetComponent<SpriteRenderer>().color.a);

        Scene.Load("Level_1-1", () =>
        {
            // Moving this 4-wide platform 0.05 a frame for 20 frames shifts it 1 unit, and the
            // player, carried along, ends at x 1.
            platform = Program.Make("Platform", 0, 0, 4, 1, "MovingPlatform");
            player = Player(0, 1);
        });
        Scene.Frames(1);
        for (int i = 0; i < 20; i++)
        {
            platform.transform.position += new Vector3(0.05f, 0, 0);
            Scene.Frames(1);
        }
        Assert.Equal(1f, player.transform.position.x, 3);
        // After walking right for 15 frames the player has left the platform and has no parent, so
        // a further 1-unit platform move leaves its x unchanged.
        Input.axes["Horizontal"] = 1;
        Scene.Frames(15);
        Input.axes["Horizontal"] = 0;
        Scene.Frames(1);
        Assert.Null(player.transform.parent);
        float x = player.transform.position.x;
        platform.transform.position += new Vector3(1, 0, 0);
        Scene.Frames(1);
        Assert.Equal(x, player.transform.position.x);
    }

    [Fact]
    public void SlugCrawlsTurnsAtMarkerAndRunsAtPlayer()
    {
        Enemy_Slug mirrored = null, plain = null;
        // Each slug gets a child trigger holding Enemy_Slug_ChangeDir and a ChangeDir marker two
        // units to its left; flip decides whether turning mirrors the slug's x scale.
        Enemy_Slug Slug(float y, bool flip)
        {
            Enemy_Slug slug = Program.Make("Slug", 0, y, 1, 1, trigger: true).AddComponent<Enemy_Slug>();
            slug.gameObject.AddComponent<Animator>();
            GameObject turner = Program.Make("Turner", 0, y, 1, 1, trigger: true);
            turner.transform.parent = slug.transform;
            turner.AddComponent<Enemy_Slug_ChangeDir>().flip = flip;
            Program.Make("Marker", -2, y, 1, 1, "ChangeDir", true);
            return slug;
        }
        Scene.Load("Level_1-1", () =>
        {
            mirrored = Slug(0, true);
            plain = Slug(10, false);
            // The player shares only the first slug's row; the second slug is ten units higher.
            Program.Make("Player", 3, 0, 1, 1, "Player");
        });
        Scene.Frames(10);
        // Crawling left at 0.06 a frame, the slug goes from 0 to -0.6 in 10 frames.
        Assert.Equal(-0.6f, mirrored.transform.position.x, 3);
        Scene.Frames(30);
        // Both slugs turn at the marker near x -1.02 after 17 frames and crawl back, so at frame
        // 40 they are at -1.02 + 23 × 0.06 = 0.36.
        Assert.Equal(0.36f, mirrored.transform.position.x, 3);
        Assert.Equal(0.36f, plain.transform.position.x, 3);
        // Only the slug with flip set shows the turn in its x scale.
        Assert.Equal(-1f, mirrored.transform.localScale.x);
        Assert.Equal(1f, plain.transform.localScale.x);
        // By frame 75 the slug on the player's row moves 1 unit in 5 frames, while the other keeps
        // its crawl of 0.3.
        Scene.Frames(35);
        float x = mirrored.transform.position.x, y = plain.transform.position.x;
        Scene.Frames(5);
        Assert.Equal(x + 1f, mirrored.transform.position.x, 3);
        Assert.Equal(y + 0.3f, plain.transform.position.x, 3);
    }

    [Fact]
    public void PlantShootsSeedTowardLevelPlayerOnItsSide()
    {
        Scene.Load("Level_1-1", () =>
        {
            Program.Make("Character", 0, 0.5f, 1, 1, "Player");
            // All four plants share one seed template and clone it each time they shoot.
            Rigidbody2D seed = Prefab<Seed>("Seed").rigidbody2D;
            // Two plants facing the player, one facing away and one on another level.
            foreach ((float x, float y, bool right) in new[] { (-4f, 0f, true), (4f, 0f, false), (-4f, 0f, false), (-4f, 2f, true) })
            {
                // GameObject.Find looks the player up by name, so the Character made above must
                // exist before this loop runs.
                Enemy_Plant plant = Program.Make("Plant", x, y).AddComponent<Enemy_Plant>();
                plant.anim = plant.gameObject.AddComponent<Animator>();
                plant.player = GameObject.Find("Character").transform;
                plant.seed = seed;
                plant.shootRight = right;
            }
        });
        // There is no seed at frame 45 and there are two by frame 55: only the plants at (-4,0)
        // facing right and (4,0) facing left fire, while the one facing away and the one two units
        // higher do not.
        Scene.Frames(45);
        Assert.Empty(Named("Seed(Clone)"));
        Scene.Frames(10);
        List<GameObject> seeds = Named("Seed(Clone)");
        Assert.Equal(2, seeds.Count);
        float a = seeds[0].transform.position.x, b = seeds[1].transform.position.x;
        Assert.True(a > -3.8f && b < 2.8f);
        Scene.Frames(5);
        // Seeds travel 0.1 a frame toward the player, the first one listed rightward and the
        // second leftward, and both are gone 30 frames later.
        Assert.Equal(a + 0.5f, seeds[0].transform.position.x, 3);
        Assert.Equal(b - 0.5f, seeds[1].transform.position.x, 3);
        Scene.Frames(30);
        Assert.True(seeds[0] == null && seeds[1] == null);
    }

    [Fact]
    public void GoopDropsAfterFourTenthsThenEveryEightTenthsAndDropsThatHitAreGone()
    {
        Scene.Load("Level_1-1", () =>
        {
            Program.Make("Ground", 0, -0.5f, 10, 1);
            // The drop template is not kinematic, so its clones fall onto the ground, whose top is
            // at y 0.
            Program.Make("Goop", 0, 1).AddComponent<Enemy_Goop>().GoopDrop = Prefab<GoopDrop>("Drop", kinematic: false).rigidbody2D;
        });
        // The first drop appears between frames 19 and 21, the four tenths of a second the test is
        // named for, at about y 1.2.
        Scene.Frames(19);
        Assert.Empty(Named("Drop(Clone)"));
        Scene.Frames(2);
        GameObject first = Assert.Single(Named("Drop(Clone)"));
        Assert.Equal(1.2f, first.transform.position.y, 1);
        // By frame 57 the first drop has hit the ground and been destroyed, with no second drop
        // yet; the next one appears by frame 61, eight tenths after the first.
        Scene.Frames(36);
        Assert.True(first == null);
        Assert.Empty(Named("Drop(Clone)"));
        Scene.Frames(4);
        Assert.Single(Named("Drop(Clone)"));
    }

    // A fire ball resting on a floor (or, with gravity flipped, under a ceiling) of layer 8, its
    // ground check at its centre so that it works whichever way the ball is squashed.
    static Enemy_FireBall FireBall(float side)
    {
        // With side 1 the floor spans y -1.15 to -0.15 and the 0.3-high ball spans -0.15 to 0.15,
        // so the ball starts touching it; side -1 mirrors this into a ceiling whose bottom is at
        // 0.15.
        Program.Make("Floor", 0, -0.65f * side, 10, 1).layer = 8;
        GameObject ball = Program.Make("FireBall", 0, 0, 1, 0.3f);
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<Animator>();
        Program.Make("Trail", 0, 0).transform.parent = ball.transform;
        Enemy_FireBall script = ball.AddComponent<Enemy_FireBall>();
        script.groundCheck = ball.transform;
        // 1 << 8 is the mask that selects layer 8 alone, matching the floor.
        script.whatIsGround = 1 << 8;
        script.jumpTimer = 0.5f;
        return script;
    }

    [Fact]
    public void FireBallJumpsAgainstGravitySquashesAndFlipsOnce()
    {
        Enemy_FireBall ball = null;
        Scene.Load("Level_1-1", () => ball = FireBall(1));
        // After 20 frames the ball still rests at y 0; by frame 30 it has jumped above 0.5 with y
        // scale 0.6, and by frame 100 that scale reads -0.6 without flipMe.
        Scene.Frames(20);
        Assert.Equal(0f, ball.transform.position.y, 3);
        Scene.Frames(10);
        Assert.True(ball.transform.position.y > 0.5f);
        Assert.Equal(0.6f, ball.transform.localScale.y);
        Scene.Frames(70);
        Assert.Equal(-0.6f, ball.transform.localScale.y);

        // Here gravity points up and flipMe is set: within two frames the y scale is -1, and the
        // jump carries the ball below -0.5, away from the ceiling and against gravity.
        Scene.Load("Level_1-1", () =>
        {
            ball = FireBall(-1);
            ball.flipMe = true;
            Physics2D.gravity = new Vector2(0, 9.81f);
        });
        Scene.Frames(2);
        Assert.Equal(-1f, ball.transform.localScale.y);
        Scene.Frames(28);
        Assert.True(ball.transform.position.y < -0.5f);
    }

    [Fact]
    public void SpineWaitsForPlayerThenKeepsMovingToItAndFacesIt()
    {
        Enemy_Spine spine = null;
        GameObject player = null;
        Scene.Load("Level_1-1", () =>
        {
            // The player starts at y 5, outside the spine's 4 by 4 trigger around the origin, so
            // for 100 frames the spine stays put and only turns its x axis to point straight up at
            // the player.
            player = Program.Make("Character", 0, 5, 1, 1, "Player");
            spine = Program.Make("Spine", 0, 0, 4, 4, trigger: true).AddComponent<Enemy_Spine>();
            spine.gameObject.AddComponent<Animator>();
            spine.player = player.transform;
            spine.time = 0.5f;
        });
        Scene.Frames(100);
        Assert.Equal(Vector3.zero, spine.transform.position);
        Assert.Equal(1f, (spine.transform.rotation * new Vector3(1, 0, 0)).y, 2);
        // Moving the player to y 2 brings it into the trigger, and 30 frames later the spine has
        // reached that height.
        player.transform.position = new Vector3(0, 2, 0);
        Scene.Frames(30);
        Assert.Equal(2f, spine.transform.position.y, 3);
        // At (3,2) the player is outside the trigger as it now stands, yet the spine still reaches
        // it, so once woken it keeps following.
        player.transform.position = new Vector3(3, 2, 0);
        Scene.Frames(60);
        Assert.Equal(new Vector3(3, 2, 0), spine.transform.position);
    }

    [Fact]
    public void FlyerWandersWithinBoundsOfSpawnAndShakeReturnsToIt()
    {
        Enemy_FlyRandom flyer = null, shaker = null;
        Scene.Load("Level_1-1", () =>
        {
            flyer = Program.Make("Fly", 10, 20).AddComponent<Enemy_FlyRandom>();
            shaker = Program.Make("Shaker", -10, 0).AddComponent<Enemy_FlyRandom>();
            shaker.UsingMoveType = Enemy_FlyRandom.MoveType.Shake;
            foreach (Enemy_FlyRandom f in new[] { flyer, shaker })
            {
                // Bounds are offsets from the spawn: the flyer from (10,20) stays within x 9 to 12
                // and y 19 to 20.5, and the shaker stays within shakeAmount 0.5 of (-10,0).
                f.minX = f.minY = -1;
                f.maxX = 2;
                f.maxY = f.shakeAmount = 0.5f;
                f.moveTime = 0.1f;
            }
        });
        HashSet<Vector3> places = new HashSet<Vector3>();
        int home = 0;
        for (int i = 0; i < 100; i++)
        {
            Scene.Frames(1);
            Vector3 p = flyer.transform.position, s = shaker.transform.position;
            places.Add(p);
            Assert.InRange(p.x, 9, 12);
            Assert.InRange(p.y, 19, 20.5f);
            Assert.InRange(s.x, -10.5f, -9.5f);
            Assert.InRange(s.y, -0.5f, 0.5f);
            if (s.Equals(new Vector3(-10, 0, 0))) home++;
        }
        // More than 50 distinct positions in 100 frames shows steady wandering; the shaker sitting
        // exactly on its spawn in 10 to 30 frames shows that Shake keeps returning home.
        Assert.True(places.Count > 50);
        Assert.InRange(home, 10, 30);
    }

    [Fact]
    public void LaserSwitchesRendererAndColliderTogether()
    {
        GameObject laser = null;
        Scene.Load("Level_1-1", () =>
        {
            laser = Program.Make("Laser", 0, 0, 1, 5);
            laser.AddComponent<SpriteRenderer>();
            laser.AddComponent<Laser>().laserTimer = 0.5f;
        });
        // With a 0.5 laserTimer, the checks at frames 20, 30, 45 and 60 read on, off, off and on,
        // and renderer and collider match every time.
        foreach ((int frames, bool on) in new[] { (20, true), (10, false), (15, false), (15, true) })
        {
            Scene.Frames(frames);
            Assert.Equal(on, laser.GetComponent<SpriteRenderer>().enabled);
            Assert.Equal(on, laser.GetComponent<BoxCollider2D>().enabled);
        }
    }

    [Fact]
    public void BubblesSpawnWhileSwimmingRiseAndBurstAtSurface()
    {
        Animator swimmer = null;
        GameObject fish = null;
        Scene.Load("Level_1-1", () =>
        {
            // Both makers share one inactive template tagged Bubble.
            Bubble prefab = Prefab<Bubble>("Bubble", "Bubble");
            swimmer = Program.Make("Character", 0, 0).AddComponent<Animator>();
            foreach (float x in new[] { 0f, 5f })
            {
                BubbleMaker maker = Program.Make("Maker", x, 0).AddComponent<BubbleMaker>();
                maker.bubble = prefab;
                maker.maxBubbleTimer = 0.5f;
                maker.bubbleSpeed = 2;
                // Only the maker at x 0 watches the swimmer's animator; the maker at x 5 has none.
                if (x == 0) maker.characterAnimator = swimmer;
            }
            // The trigger surface spans y 2.5 to 3.5, and the Player-tagged fish inside it must
            // survive, showing that DestroyBubble removes only bubbles.
            Program.Make("Surface", 0, 3, 20, 1, trigger: true).AddComponent<DestroyBubble>();
            fish = Program.Make("Fish", 8, 2.5f, 1, 1, "Player");
        });
        // The active filter matters because the template also sits at x 0.
        List<GameObject> Bubbles(float x) => Engine.objects.FindAll(o => o.tag == "Bubble" && o.active && o.transform.position.x == x);
        // After 30 frames the maker without an animator has spawned one bubble, and the swimmer's
        // maker has spawned none because Swim is off.
        Scene.Frames(30);
        Assert.Empty(Bubbles(0));
        GameObject first = Assert.Single(Bubbles(5));
        swimmer.SetBool("Swim", true);
        Scene.Frames(30);
        GameObject bubble = Assert.Single(Bubbles(0));
        float y = bubble.transform.position.y;
        Scene.Frames(1);
        // With bubbleSpeed 2 the bubble rises 0.04 in one frame.
        Assert.Equal(y + 0.04f, bubble.transform.position.y, 4);
        // Within these frames the first bubble has risen into the surface and been destroyed,
        // while the fish is still there.
        Scene.Frames(40);
        Assert.True(first == null);
        Assert.True(fish != null);
    }
}

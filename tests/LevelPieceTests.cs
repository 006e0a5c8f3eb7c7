/*
 * Checks the level pieces by loading a level through Play, then driving the scene. A test moves
 * the hero with Place or Walk, or moves a piece directly, and advances simulated time. It then
 * asserts on positions, animator flags, collider enabled flags, clone counts and whether the run
 * is over. Several tests call GameMatchStateControl.RebornMC mid-way and check that pieces return
 * to their start state. Most checks compare floats to one to three decimals, because the stub
 * physics moves in whole time steps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The traps, enemies, platforms and environment pieces of the level prefabs, met by the hero.</summary>
public class LevelPieceTests : GameTest
{
    /// <summary>
    /// Level numbers passed to Play, which saves them as selected and unlocked before GAME loads.
    /// </summary>
    const int Skills = 5, Enemies = 6, Traps = 7, Environment = 8;

    /// <summary>
    /// Pooled copies can share a name while inactive, so this takes the first one active in the
    /// hierarchy, or null if none is.
    /// </summary>
    static GameObject Active(string name) => Host.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

    [Fact]
    public void DeadlyTrapsEndTheRunWhenTheHeroMeetsThem()
    {
        // Each spot gets a fresh Play, because the first deadly trap ends the run.
        foreach (float x in new[] { 6f, 10f })
        {
            Play(Traps);
            Place(x);
            Assert.True(Over, "trap at " + x);
        }
        // At 58 nothing happens at first; a visit to 56 raises PushUpSpikes to y 0.2, and after
        // that the same spot at 58 ends the run.
        Play(Traps);
        Place(58);
        Assert.False(Over);
        Place(56);
        Assert.Equal(0.2f, Named("PushUpSpikes").transform.position.y, 3);
        Place(58);
        Assert.True(Over);
        Play(Traps);
        // Walking right from 5 for 0.2 s must set off the bear trap's attack animation.
        Place(5);
        Walk(1, 0.2f);
        Assert.Equal("BearTrapAttack", Get<Animator>("BearTrap").playedState);
    }

    [Fact]
    public void LaunchersFireTheirPooledProjectiles()
    {
        Play(Traps);
        // After 2.05 s an arrow flies left at about 6 and is tilted between 90 and 180 degrees.
        // The ball's exact (-5, 0) shows gravity has not changed its vertical speed.
        Host.Run(2.05f);
        GameObject arrow = Active("Arrow(Clone)");
        Assert.Equal(-6, arrow.GetComponent<Rigidbody2D>().velocity.x, 1);
        Assert.InRange(arrow.transform.eulerAngles.z, 90, 180);
        GameObject ball = Active("CannonBall(Clone)");
        Assert.Equal(new Vector2(-5, 0), ball.GetComponent<Rigidbody2D>().velocity);
        // Three seconds later both are back in their pools as inactive objects. Three more bring
        // the arrow out again as a Dynamic body with the same speed, so reuse resets it.
        Host.Run(3);
        Assert.False(ball.activeSelf);
        Assert.False(arrow.activeSelf);
        Host.Run(3);
        Assert.True(arrow.activeSelf);
        Assert.Equal(RigidbodyType2D.Dynamic, arrow.GetComponent<Rigidbody2D>().bodyType);
        Assert.Equal(-6, arrow.GetComponent<Rigidbody2D>().velocity.x, 1);

        Play(Traps);
        // The cannon's sweep must change its angle within 0.2 s. The fired ball is told from the
        // pooled ones by having no parent, and its speed must be 6.
        Quaternion swept = Named("CannonXRay").transform.rotation;
        Host.Run(0.2f);
        Assert.NotEqual(swept.eulerAngles.z, Named("CannonXRay").transform.eulerAngles.z);
        Place(38);
        Host.Run(0.1f);
        GameObject shot = Host.Objects.First(g => g.name == "CannonBall(Clone)" && g.activeSelf && g.transform.parent == null);
        Assert.Equal(6, shot.GetComponent<Rigidbody2D>().velocity.magnitude, 1);
    }

    [Fact]
    public void PlatesAndTriggersSetOffTheirTraps()
    {
        Play(Traps);
        // Standing at 20 lifts FactoryBlade above -1 and turns BladeFactory's collider off; 0.9 s
        // at 17 turns it back on. Repeat visits then park the blade at y 1 or y -1.
        Place(20);
        Host.Run(0.2f);
        Assert.True(Named("FactoryBlade").transform.position.y > -1);
        Assert.False(Get<Collider2D>("BladeFactory").enabled);
        Place(17);
        Host.Run(0.9f);
        Assert.True(Get<Collider2D>("BladeFactory").enabled);
        Place(20);
        Host.Run(0.8f);
        Assert.Equal(1, Named("FactoryBlade").transform.position.y, 2);
        Place(17);
        Host.Run(0.8f);
        Assert.Equal(-1, Named("FactoryBlade").transform.position.y, 2);
        GameMatchStateControl.RebornMC();
        Host.Run(0.2f);

        Rigidbody2D box = Get<Rigidbody2D>("SwitchBox");
        // The stub's FindContacts skips pairs with no moving body. Making the box Dynamic
        // therefore lets it fall and touch the switch triggers: at x 25 the blade stays powered,
        // and at x 28 it powers off.
        box.bodyType = RigidbodyType2D.Dynamic;
        box.transform.position = new Vector3(25, 0.5f);
        Host.Run(0.1f);
        Assert.True(Get<Collider2D>("SwingBlade").enabled);
        Assert.False(Get<Animator>("BladeSwinger").GetBool("POWEROFF"));
        box.transform.position = new Vector3(28, 0.5f);
        Host.Run(0.1f);
        Assert.False(Get<Collider2D>("SwingBlade").enabled);
        Assert.True(Get<Animator>("BladeSwinger").GetBool("POWEROFF"));

        // On the plate at 43 the clip reads "4 / 5" and the plate sinks to -0.1. Five shots hide
        // DummyBullet and leave five shells that end up Static.
        Place(43);
        Assert.Equal("4 / 5", Get<TMPro.TextMeshProUGUI>("Clip").text);
        Assert.Equal(-0.1f, Named("Plate").transform.position.y, 2);
        for (int i = 0; i < 5; i++) Get<CanonCollision>("GunCannon").FireOneShot();
        Assert.False(Named("DummyBullet").activeSelf);
        Host.Run(1);
        Assert.Equal(5, Host.Objects.Count(g => g.name == "GunShell(Clone)"));
        Assert.All(Host.Objects.Where(g => g.name == "GunShell(Clone)"), g => Assert.Equal(RigidbodyType2D.Static, g.GetComponent<Rigidbody2D>().bodyType));
        // Rebirth restores DummyBullet and removes every shell, while three arrow clones remain.
        GameMatchStateControl.RebornMC();
        Host.Run(0.2f);
        Assert.True(Named("DummyBullet").activeSelf);
        Assert.DoesNotContain(Host.Objects, g => g.name == "GunShell(Clone)");
        Assert.Equal(3, Host.Objects.Count(g => g.name == "Arrow(Clone)"));

        // Standing under the stamper at 52 makes it Dynamic, and it drops below 2 within 0.3 s.
        // Once the hero leaves, it must return to exactly (52, 2) within 120 frames (2 s) and stay
        // there.
        Place(52, 2.3f);
        Assert.Equal(RigidbodyType2D.Dynamic, Get<Rigidbody2D>("Stamper").bodyType);
        Host.Run(0.3f);
        Assert.True(Named("Stamper").transform.position.y < 2);
        Place(48);
        bool back = false;
        for (int i = 0; i < 120 && !back; i++) { Host.Frame(1 / 60f); back = Named("Stamper").transform.position == new Vector3(52, 2, 0); }
        Assert.True(back);
        Host.Run(1);
        Assert.Equal(new Vector3(52, 2, 0), Named("Stamper").transform.position);

        // After 1.5 s the rock lies at (62, 0.5) with its killer collider off, and rebirth
        // re-enables that collider.
        Place(60);
        Host.Run(1.5f);
        Assert.Equal(new Vector3(62, 0.5f, 0), Named("FallingRock").transform.position);
        Assert.False(Get<Collider2D>("RockKiller").enabled);
        GameMatchStateControl.RebornMC();
        Host.Run(0.6f);
        Assert.True(Get<Collider2D>("RockKiller").enabled);
    }

    [Fact]
    public void TimedTrapsFlameShootLasersAndDrip()
    {
        Play(Traps);
        // Tear exists at start and is gone once the tower flames at 2.1 s. The laser then ends
        // straight below its origin at y 0; it collapses to one point while the flame is off at
        // 3.6 s and returns at 5.5 s.
        Assert.Contains(Host.Objects, g => g.name == "Tear");
        Host.Run(2.1f);
        Assert.True(Get<Animator>("Tower").GetBool("FLAME"));
        Assert.DoesNotContain(Host.Objects, g => g.name == "Tear");
        Assert.Equal(1, Get<AudioSource>("Tower").playCount);
        LineRenderer laser = Get<LineRenderer>("Laser");
        Assert.Equal(0, laser.GetPosition(1).y, 1);
        Assert.Equal(Named("Laser").transform.position.x, laser.GetPosition(1).x, 1);
        Host.Run(1.5f);
        Assert.False(Get<Animator>("Tower").GetBool("FLAME"));
        Assert.Equal(laser.GetPosition(0), laser.GetPosition(1));
        Host.Run(1.9f);
        Assert.True(Get<Animator>("Tower").GetBool("FLAME"));
        Assert.NotEqual(laser.GetPosition(0), laser.GetPosition(1));
        // Staying at 70 for three seconds must end the run.
        Place(70);
        Host.Run(3);
        Assert.True(Over);
    }

    [Fact]
    public void GuardPatrolsTurnsChasesAndStrikes()
    {
        Play(Enemies);
        GameObject guard = Named("Guard");
        // The copy is named Guard(Clone), so Named("Guard") still returns the original, which
        // starts walking right at speed 1.
        Object.Instantiate(guard, new Vector3(30, 0), Quaternion.identity);
        Assert.Equal(1, guard.GetComponent<Rigidbody2D>().velocity.x, 1);
        // By 4.5 s the guard has turned: negative x scale and leftward speed. With the hero at 8
        // it chases at -3, and within 180 frames (3 s) its attack ends the run; half a second
        // later the chase stops.
        Host.Run(4.5f);
        Assert.True(guard.transform.localScale.x < 0);
        Assert.True(guard.GetComponent<Rigidbody2D>().velocity.x < 0);
        Place(8);
        Assert.True(guard.GetComponent<EnemyGuard>().isChasing);
        Assert.True(guard.GetComponent<Animator>().GetBool("CHASING"));
        Assert.Equal(-3, guard.GetComponent<Rigidbody2D>().velocity.x, 1);
        for (int i = 0; i < 180 && !Over; i++) Host.Run(1 / 60f);
        Assert.True(Over);
        Assert.True(guard.GetComponent<Animator>().GetBool("ATTACK"));
        Host.Run(0.5f);
        Assert.False(guard.GetComponent<EnemyGuard>().isChasing);

        Play(Enemies);
        Transform guardTransform = Named("Guard").transform;
        float facing = guardTransform.localScale.x;
        // Moving the hiding area onto the spot behind the guard must flip its facing within two
        // frames.
        Named("HidingArea").transform.position = Named("GuardBack").transform.position;
        Host.Run(1 / 30f);
        Assert.Equal(-facing, guardTransform.localScale.x);
    }

    [Fact]
    public void BouncersBounceAndTheWatcherShoots()
    {
        Play(Enemies);
        Rigidbody2D bouncer = Get<Rigidbody2D>("Bouncer"), ball = Get<Rigidbody2D>("Ball");
        Transform holder = new GameObject("Holder").transform;
        // Under a holder scaled 2, a lossy x scale of 1 at the end means the bouncer's local x
        // scale must have magnitude 0.5.
        holder.localScale = new Vector3(2, 2, 1);
        bouncer.transform.SetParent(holder);
        float ballTop = 0, bouncerTop = 0;
        for (int i = 0; i < 150; i++)
        {
            Host.Run(1 / 60f);
            // Ball heights count only after frame 60, so its starting position does not decide the
            // check; both peaks must pass 1.5.
            if (i > 60) ballTop = System.Math.Max(ballTop, ball.transform.position.y);
            bouncerTop = System.Math.Max(bouncerTop, bouncer.transform.position.y);
        }
        Assert.True(ballTop > 1.5f);
        Assert.True(bouncerTop > 1.5f);
        bool turned = false;
        // Sixteen half-second steps (8 s) must catch at least one moment when the bouncer's
        // direction value is negative.
        for (int i = 0; i < 16; i++) { Host.Run(0.5f); turned |= bouncer.GetComponent<EnemyBouncing>().firstSideAndSpeed < 0; }
        Assert.True(turned);
        Assert.Equal(1, Mathf.Abs(bouncer.transform.lossyScale.x), 3);

        Place(40);
        // At 40 exactly one live drop is in flight, the run ends within 2 s, and the drop objects
        // remain afterwards.
        Assert.Single(Host.Objects, g => g.name == "LiquidDrop(Clone)" && g.activeSelf && g.transform.parent == null);
        Host.Run(2);
        Assert.True(Over);
        Assert.Contains(Host.Objects, g => g.name == "LiquidDrop(Clone)");
    }

    [Fact]
    public void HitPointsBreakTargetsAndCratesUntilReborn()
    {
        Play(Environment);
        // Six seconds are enough for the target to break and spawn its death effect.
        Host.Run(6);
        Assert.False(Named("TargetBody").activeSelf);
        Assert.Contains(Host.Objects, g => g.name == "FxEnemyDeath(Clone)");
        // Three rounds of two placements next to the crate break it: collider off and BROKEN set.
        // Rebirth restores the collider, the target and hpCurrent 2.
        for (int i = 0; i < 3; i++) { Place(56.5f); Place(57.2f); }
        Assert.False(Get<Collider2D>("Crate").enabled);
        Assert.True(Get<Animator>("Crate").GetBool("BROKEN"));
        GameMatchStateControl.RebornMC();
        Assert.True(Named("TargetBody").activeSelf);
        Assert.True(Get<Collider2D>("Crate").enabled);
        Assert.Equal(2, Get<ColliderUseHP>("Crate").hpCurrent);
    }

    [Fact]
    public void MovingPlatformsCarryDropAndReturn()
    {
        Play(Environment);
        Transform dropper = Named("Dropper").transform, looper = Named("LoopPlatform").transform;
        // The dropper sits at exactly 3 at 1.7 s, is below 2 at 2.5 s and above 1 again at 5 s.
        // The loop platform moves at speed 2.
        Host.Run(1.7f);
        Assert.Equal(3f, dropper.position.y);
        Host.Run(0.8f);
        Assert.True(dropper.position.y < 2);
        Host.Run(2.5f);
        Assert.True(dropper.position.y > 1);
        Assert.Equal(2, Mathf.Abs(looper.GetComponent<Rigidbody2D>().velocity.x));
        // Setting the hero on top of a moving platform must make that platform its parent.
        Place(looper.position.x, 2.25f);
        Host.Run(0.2f);
        Assert.Equal(looper, Hero.transform.parent);

        Play(Skills);
        Transform platform = Named("MovingPlatform").transform;
        // The skills platform carries the hero past x 23 within a second, then comes back below 27
        // at 4 s and below 27.5 at 10.5 s.
        Place(22, 2.5f);
        Host.Run(1);
        Assert.Equal(platform, Hero.transform.parent);
        Assert.True(platform.position.x > 23);
        Host.Run(3);
        Assert.True(platform.position.x < 27);
        Host.Run(6.5f);
        Assert.True(platform.position.x < 27.5f);
        // Standing at 32 must turn DropPlatform into a Dynamic body within 0.6 s.
        Place(32, 2.5f);
        Host.Run(0.6f);
        Assert.Equal(RigidbodyType2D.Dynamic, Get<Rigidbody2D>("DropPlatform").bodyType);
    }

    [Fact]
    public void GroundPiecesSlowPushSpinAndTeleport()
    {
        Play(Skills);
        // At 10 the hero's speed is 1, and 1.1 s at 12 raises it to 4. Half a second at 14 pushes
        // it past 14.8.
        Place(10);
        MCCapacity hero = Hero.GetComponent<MCCapacity>();
        Assert.Equal(1, hero.speedMove);
        Place(12);
        Host.Run(1.1f);
        Assert.Equal(4, hero.speedMove);
        Place(14);
        Host.Run(0.5f);
        Assert.True(Hero.transform.position.x > 14.8f);
        // Arriving at 56 teleports the hero to 62 within Place's 0.1 s, and it stays there.
        Place(56);
        Assert.Equal(62, Hero.transform.position.x, 1);
        Host.Run(0.3f);
        Assert.Equal(62, Hero.transform.position.x, 1);
        // The fade area turns FADEIN on at 52 and off after 1.1 s back at 45.
        Place(52);
        Assert.True(Get<Animator>("FadeArea").GetBool("FADEIN"));
        Place(45);
        Host.Run(1.1f);
        Assert.False(Get<Animator>("FadeArea").GetBool("FADEIN"));

        Play(Environment);
        float wheel = Named("Wheel").transform.eulerAngles.z;
        Host.Run(0.5f);
        Assert.NotEqual(wheel, Named("Wheel").transform.eulerAngles.z);
        for (int i = 0; i < 60; i++)
        {
            Host.Run(1 / 60f);
            float angle = Named("Pendulum").transform.eulerAngles.z;
            // Euler angles read 0 to 360, so a swing of -20 degrees shows as 340; the pendulum
            // must stay within about 31 degrees either side.
            Assert.True(angle <= 31 || angle >= 329, "pendulum at " + angle);
        }
    }

    [Fact]
    public void GravityGatesTurnTheHeroUpsideDown()
    {
        Play(Skills);
        // The gate at 38 flips gravity. The stub's Step stops a body against a ceiling when the
        // pull is upward, so the hero rises above 6 and is drawn upside down.
        Place(38);
        Assert.True(GameController.Instance.isGravityNegative);
        Host.Run(1);
        Assert.True(Hero.transform.position.y > 6);
        Assert.True(Hero.transform.localScale.y < 0);
        // Past the return gate at 48 the pull points down again, and the hero lands back at y 0.
        Hero.transform.position = new Vector3(48, 7);
        Host.Run(1.5f);
        Assert.False(GameController.Instance.isGravityNegative);
        Assert.Equal(0, Hero.transform.position.y, 1);
    }

    [Fact]
    public void PowerButtonsLiftThePlatformAndOpenTheWaterGate()
    {
        Play(Environment);
        // Standing at 40 lifts the platform above 2, and leaving for 37 lowers it to 0.2 within 2
        // s.
        Place(40);
        Host.Run(1);
        Assert.True(Named("LiftPlatform").transform.position.y > 2);
        Place(37);
        Host.Run(2);
        Assert.Equal(0.2f, Named("LiftPlatform").transform.position.y, 2);

        // At 46 three pipe clones and a water effect appear. The gate is at 1.6 by 1.2 s, and by
        // then the pipes are gone.
        Place(46);
        Host.Run(0.3f);
        Assert.Equal(3, Host.Objects.Count(g => g.name == "WaterPipe(Clone)"));
        Assert.Contains(Host.Objects, g => g.name == "FxWater(Clone)");
        Host.Run(0.9f);
        Assert.Equal(1.6f, Named("GatePlatform").transform.position.y, 2);
        Assert.DoesNotContain(Host.Objects, g => g.name == "WaterPipe(Clone)");
    }

    [Fact]
    public void CameraPositionDrivesRangesSoundAndParallax()
    {
        Play(Environment);
        // The camera x is above 1 after the walk. The sky offset must equal that x times 0.002: a
        // camera at 5 gives 0.01.
        Walk(1, 1);
        Host.Run(2);
        float cam = CameraFollow.Instance.transform.position.x;
        Assert.True(cam > 1);
        Assert.Equal(cam * 2 * 0.001f, Get<MeshRenderer>("Sky").material.mainTextureOffset.x, 4);
        // Far from the camera, Tree1 is hidden and Waterfall plays muted. Nearby they show or
        // unmute, and Campfire plays only once the hero reaches 70.
        Assert.False(Named("Tree1").activeSelf);
        Assert.True(Get<AudioSource>("Waterfall").mute);
        Assert.True(Get<AudioSource>("Waterfall").playCount > 0);
        Place(44);
        Host.Run(3);
        Assert.True(Named("Tree1").activeSelf);
        Place(55);
        Host.Run(3);
        Assert.False(Get<AudioSource>("Waterfall").mute);
        Assert.Equal(0, Get<AudioSource>("Campfire").playCount);
        Place(70);
        Assert.Equal(1, Get<AudioSource>("Campfire").playCount);
    }
}

/*
 * Plays levels through the GameTest helpers, moving the hero with Place and Walk, the joystick or
 * direct controller calls, while advancing simulated time. It covers level setup and tutorials,
 * movement and camera follow, and jumping, including the priest's extra air jump. Springs, ropes,
 * water, pushing, the invisibility and tiny skills and hero swapping are checked too, along with
 * gem and key collection, the win and death flows, and checkpoints. Assertions read both live
 * manager fields and the saved PlayerPrefs strings.
 */
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>Playing a level: start, moving, jumping, skills, swapping, collecting, winning, dying.</summary>
public class PlayTests : GameTest
{
    /// <summary>
    /// Sends a joystick press or release at the given screen x and height 100, then runs one frame
    /// so the controller reads it. In the tests below, x 300 gives sideMove 1 and x 100 gives -1.
    /// </summary>
    static void Joystick(float x, bool up = false)
    {
        var joystick = Get<GameJoyStick>("Joystick");
        var data = new PointerEventData { position = new Vector2(x, 100) };
        if (up) joystick.OnPointerUp(data); else joystick.OnPointerDown(data);
        Host.Run(1 / 60f);
    }

    [Fact]
    public void LevelStartBuildsTheSelectedLevelWithItsTutorial()
    {
        // Level 2 spawns one enemy group, starts with hero type 1, needs one key and caps the
        // camera at (56, 12). Its chapter banner reads Chapter 3.
        Play(2);
        Assert.Single(Host.Objects, g => g.name == "LevelEnemies(Clone)");
        Assert.Equal(1, GameMatchManager.Instance.idCharacterTypeActive);
        Assert.Equal("0 / 1", Text("KeyText"));
        Assert.Equal(new Vector2(56, 12), CameraFollow.Instance.maxPosition);
        Assert.True(Named("GemPackage").activeSelf);
        Host.Run(0.5f);
        Assert.Equal("Chapter 3", Text("ChapterText"));
        Host.Run(2);
        Assert.Equal("Press to invisible front of enemy", Text("TutorialText"));
        // Clicking invisibility during its tutorial marks tutorial 5 done and blanks the text.
        Click("InvisibleButton");
        Assert.True(PlayerBaseManager.Instance.tutorials[5]);
        Assert.Equal(" ", Text("TutorialText"));

        // This start hides the gem package and shows the size tutorial after 2.5 s.
        Play(1, 4);
        Assert.False(Named("GemPackage").activeSelf);
        Host.Run(2.5f);
        Assert.Equal("Press to change size of hero", Text("TutorialText"));
    }

    [Fact]
    public void TutorialLevelLeadsThroughMoveJumpPushAndKey()
    {
        // The tutorial level shows its lines on a timer: the welcome at 1 s, with the jump button
        // hidden, then the drag hint by 2.5 s.
        Play(0);
        Host.Run(1);
        Assert.Equal("Welcome my hero. I will show you how to fight!", Text("TutorialText"));
        Assert.False(Named("JumpButton").activeSelf);
        Host.Run(1.5f);
        Assert.Equal("Drag to move hero", Text("TutorialText"));
        // Each tutorial flag is set as soon as its action happens. Pushing also removes the wall,
        // and the key step is flagged about 3 s after it is reached.
        Joystick(300);
        Assert.True(PlayerBaseManager.Instance.tutorials[0]);
        Joystick(300, true);
        Host.Run(0.6f);
        Assert.Equal("Press to jump", Text("TutorialText"));
        Click("JumpButton");
        Assert.True(PlayerBaseManager.Instance.tutorials[1]);
        Place(5.8f);
        Assert.Equal("Hold this and drag joystick to push or pull", Text("TutorialText"));
        Assert.True(Named("TutorialWall").activeSelf);
        GameController.Instance.Pushing(true);
        Assert.False(Named("TutorialWall").activeSelf);
        Assert.True(PlayerBaseManager.Instance.tutorials[2]);
        GameController.Instance.Pushing(false);
        Place(10);
        Assert.Equal("Treasure the stone key to unlock the gate", Text("TutorialText"));
        Host.Run(3.1f);
        Assert.True(PlayerBaseManager.Instance.tutorials[3]);
    }

    [Fact]
    public void JoystickAndKeyboardMoveTheHeroAndTheCameraFollows()
    {
        Play(5);
        // Holding right for a second moves the hero about 4 units. After release it stays put to
        // two decimals, and holding left flips its x scale negative.
        Joystick(300);
        Assert.Equal(1f, GameController.Instance.sideMove);
        Host.Run(1);
        Assert.InRange(Hero.transform.position.x, 3.5f, 4.5f);
        Joystick(300, true);
        Assert.Equal(0f, GameController.Instance.sideMove);
        float x = Hero.transform.position.x;
        Host.Run(0.5f);
        Assert.Equal(x, Hero.transform.position.x, 2);
        Joystick(100);
        Assert.Equal(-1f, GameController.Instance.sideMove);
        Host.Run(0.05f);
        Assert.True(Hero.transform.localScale.x < 0);
        Joystick(100, true);
        // Once the camera settles it sits between x 3 and 8 at height 2, and the FPS label reads
        // 60 or 61.
        Walk(1, 1);
        Assert.InRange(Hero.transform.position.x - x, 3, 5);
        Host.Run(1.5f);
        Vector3 cam = CameraFollow.Instance.transform.position;
        Assert.InRange(cam.x, 3, 8);
        Assert.Equal(2f, cam.y);
        Assert.Matches("^FPS: 6[01]$", Text("FPS"));
    }

    [Fact]
    public void JumpsCountAndOnlyThePriestJumpsInTheAir()
    {
        Play(5);
        // A jump leaves the ground. For this hero a second air jump adds less than half a unit
        // within 0.05 s, and landing resets numberJump to 0.
        Assert.True(GameController.Instance.isGround);
        GameController.Instance.Jumping();
        Host.Run(0.2f);
        Assert.True(Hero.transform.position.y > 1);
        Assert.False(GameController.Instance.isGround);
        float y = Hero.transform.position.y;
        GameController.Instance.Jumping();
        Host.Run(0.05f);
        Assert.True(Hero.transform.position.y < y + 0.5f);
        Host.Run(2);
        Assert.True(GameController.Instance.isGround);
        Assert.Equal(0, GameController.Instance.numberJump);

        // After switching to type 1 and swapping, the second air jump counts (numberJump 2) and
        // lifts the hero more than a unit.
        GameMatchManager.Instance.idCharacterTypeActive = 1;
        GameMatchStateControl.SwapMC();
        Host.Run(0.5f);
        GameController.Instance.Jumping();
        Host.Run(0.5f);
        y = Hero.transform.position.y;
        GameController.Instance.Jumping();
        Host.Run(0.2f);
        Assert.Equal(2, GameController.Instance.numberJump);
        Assert.True(Hero.transform.position.y > y + 1);
    }

    [Fact]
    public void SpringRopeAndWaterSetTheHerosState()
    {
        Play(5);
        // Walking onto the spring near 16.9 throws the hero up faster than 8, and it counts as one
        // jump.
        Place(16.9f);
        Walk(1, 0.1f);
        Assert.True(Hero.GetComponent<Rigidbody2D>().velocity.y > 8);
        Host.Run(0.5f);
        Assert.Equal(1, GameController.Instance.numberJump);

        // Placing the hero at rope height makes it cling and snaps it to y 3.5. Jumping releases
        // it upward.
        Place(35, 3.1f);
        Assert.True(GameController.Instance.isCling);
        Assert.Equal(new Vector3(35, 3.5f, 0), Hero.transform.position);
        GameController.Instance.Jumping();
        Host.Run(0.1f);
        Assert.False(GameController.Instance.isCling);
        Assert.True(Hero.transform.position.y > 3.8f);

        // In level 4, water at x 34 sets swimming, and the water surface sits at y 0 and spawns a
        // splash effect.
        Play(4);
        Place(34);
        Assert.True(GameController.Instance.isSwim);
        Assert.Equal(0f, Named("Water").transform.position.y);
        Assert.Contains(Host.Objects, g => g.name == "FxWater(Clone)");
    }

    [Fact]
    public void PushingMovesTheBoxAndTiltsTheLever()
    {
        // Pushing right for a second moves the box to about 8 and the hero to about 6.6, so the
        // box stays ahead of it.
        Play(0, 1);
        Place(5.8f);
        GameController.Instance.Pushing(true);
        Joystick(300);
        Host.Run(1);
        Assert.InRange(Named("Box").transform.position.x, 7.8f, 8.2f);
        Assert.InRange(Hero.transform.position.x, 6.4f, 6.8f);
        Joystick(300, true);

        // Pulling the lever left for 0.25 s tilts it to 15 degrees and lowers the bridge by more
        // than 0.3.
        Play(4);
        Place(72.9f);
        float bridge = Named("LeverBridge").transform.position.y;
        GameController.Instance.Pushing(true);
        Joystick(100);
        Host.Run(0.25f);
        Assert.Equal(15f, Named("Lever").transform.eulerAngles.z, 0);
        Assert.True(Named("LeverBridge").transform.position.y < bridge - 0.3f);
    }

    [Fact]
    public void InvisibilityHidesTheHeroFromEnemiesForAWhile()
    {
        // The guard is chasing at 5.5. Invisibility disables body and weapon colliders, turns the
        // question mark black and greys the skeleton, and the guard stops chasing within 0.1 s.
        Play(2);
        Place(5.5f);
        Assert.True(Get<EnemyGuard>("Guard").isChasing);
        Click("InvisibleButton");
        Assert.False(Get<Collider2D>("BodyBox").enabled);
        Assert.False(Get<Collider2D>("Weapon").enabled);
        Assert.Equal(Color.black, Get<SpriteRenderer>("QuestionMark").color);
        Assert.Equal(Color.gray, Named("SkeletonPriest(Clone)").GetComponent<MeshRenderer>().material.GetColor("_FillColor"));
        Host.Run(0.1f);
        Assert.False(Get<EnemyGuard>("Guard").isChasing);
        Assert.InRange(Get<Image>("SkillCooldown").fillAmount, 0.9f, 1f);
        Assert.False(Get<Button>("InvisibleButton").interactable);
        // After 3 s the colliders return, the mark is clear and the button is usable again; until
        // then the cooldown fill starts near full with the button disabled.
        Host.Run(3);
        Assert.True(Get<Collider2D>("BodyBox").enabled);
        Assert.True(Get<Collider2D>("Weapon").enabled);
        Assert.Equal(Color.clear, Get<SpriteRenderer>("QuestionMark").color);
        Assert.True(Get<Button>("InvisibleButton").interactable);
    }

    [Fact]
    public void TinyShrinksTheHeroAndGrowsItBackOnlyWithHeadroom()
    {
        // Tiny halves the skeleton's y scale, and it returns to full within 3.2 s.
        Play(5);
        Transform skeleton = Named("SkeletonRogue(Clone)").transform;
        Click("TinyButton");
        Assert.Equal(0.5f, skeleton.localScale.y);
        Host.Run(3.2f);
        Assert.Equal(1f, skeleton.localScale.y);

        // While isTouching holds at x 6 the hero stays small past the timer, and it grows only
        // once moved to x 9.
        Click("TinyButton");
        Place(6);
        Assert.True(GameController.Instance.isTouching);
        Host.Run(3.2f);
        Assert.Equal(0.5f, skeleton.localScale.y);
        Place(9);
        Host.Run(0.1f);
        Assert.Equal(1f, skeleton.localScale.y);
    }

    [Fact]
    public void SwappingPutsTheChosenHeroInThePlaceOfTheActiveOne()
    {
        // Level 3 shows the swap tutorial, hides slot 2 and disables the slot of the active hero.
        Play(3);
        Host.Run(2.5f);
        Assert.Equal("Choose the avatar to change hero", Text("TutorialText"));
        Assert.False(Named("Swap2").activeSelf);
        Assert.False(Get<Button>("Swap0").interactable);
        Place(3);
        Walk(-1, 0.1f);
        // The priest takes the paladin's place near x 2.4 to 3 and becomes dynamic. The paladin is
        // made static and parked at the origin, and its skeleton is replaced by the priest's.
        Click("Swap1");
        Assert.Equal(1, GameMatchManager.Instance.idCharacterTypeActive);
        GameObject priest = Named("Hero1"), paladin = Named("Hero0");
        Assert.Equal(RigidbodyType2D.Dynamic, priest.GetComponent<Rigidbody2D>().bodyType);
        Assert.Equal(RigidbodyType2D.Static, paladin.GetComponent<Rigidbody2D>().bodyType);
        Assert.InRange(priest.transform.position.x, 2.4f, 3f);
        Assert.Equal(Vector3.zero, paladin.transform.position);
        Assert.Contains(Host.Objects, g => g.name == "SkeletonPriest(Clone)");
        Assert.DoesNotContain(Host.Objects, g => g.name == "SkeletonPaladin(Clone)");
        Assert.True(PlayerBaseManager.Instance.tutorials[6]);
        Assert.True(Named("Swap2").activeSelf);
        Assert.True(Named("InvisibleButton").activeSelf);
        Assert.False(Get<Button>("Swap1").interactable);
        // At 1.5 s the swapped slot's fill is about half, so its cooldown runs roughly 3 s, and
        // the other slot is usable.
        Host.Run(1.5f);
        Assert.InRange(Get<Image>("Swap1").fillAmount, 0.45f, 0.55f);
        Assert.True(Get<Button>("Swap0").interactable);
    }

    [Fact]
    public void GemsAndKeysAreCollectedAndTheGateNeedsTheExactCount()
    {
        // The gem at x 2 adds 10: the popup shows it, the run total becomes 10 and the display
        // 210. Its collider is disabled so it counts once.
        Play(0);
        Place(2);
        Assert.Equal(10, PlayerBaseManager.Instance.tempInfo.coinCollected);
        Assert.Equal("+ 10", Text("GemPopup"));
        Assert.Equal("210", Text("GemText"));
        Assert.False(Get<Collider2D>("Gem1").enabled);
        // The key at 10 shows 1 / 2, raises and saves the collection achievement, and removes the
        // key object.
        Place(10);
        Assert.Equal("1 / 2", Text("KeyText"));
        Assert.Equal(1, Achievement(2).numberOfCollected);
        Assert.Contains("<numberOfCollected>1</numberOfCollected>", PlayerPrefs.GetString(Scenes.AchievementKey).Split("Collection")[1]);
        Assert.DoesNotContain(Host.Objects, g => g.name == "Key1");

        Animator gate = Get<Animator>("Gate");
        // The gate opens only when keyCollected equals 2; counts of 1 and 3 leave it shut.
        Place(20);
        Assert.False(gate.GetBool("OPEN"));
        GameMatchManager.Instance.keyCollected = 3;
        Host.Run(0.1f);
        Assert.False(gate.GetBool("OPEN"));
        GameMatchManager.Instance.keyCollected = 2;
        Host.Run(0.1f);
        Assert.True(gate.GetBool("OPEN"));
    }

    [Fact]
    public void ReachingTheExitWithAllKeysWinsAndUnlocksTheNextLevel()
    {
        // Holding one of the two keys, the exit at 23.3 does nothing. With both, walking back past
        // the gate and reaching the exit wins, unlocks level 1, saves and logs it, and spawns a
        // party effect, with the win dialog up by 4 s.
        Play(0);
        GameMatchManager.Instance.keyCollected = 1;
        Place(23.3f);
        Assert.False(Over);
        GameMatchManager.Instance.keyCollected = 2;
        Place(20);
        Place(23.3f);
        Assert.True(Over);
        Assert.Equal(1, Player.levelUnlocked);
        Assert.Contains("<levelUnlocked>1</levelUnlocked>", PlayerPrefs.GetString(Scenes.PlayerKey));
        Assert.Contains("LevelUnlocked_1", FB.Events);
        Assert.Contains(Host.Objects, g => g.name == "FxParty(Clone)");
        Host.Run(4);
        Assert.True(Named("WinDialog").activeSelf);
        Assert.Contains("Level_Win_0", FB.Events);
        Assert.Equal(1, Achievement(4).numberOfCollected);
        Assert.Equal(1, Achievement(3).numberOfCollected);

        // Next adds the 20 run gems to give 220, selects level 1, builds its skills, hides the
        // result UI and resets keys. The run gems are zeroed shortly after.
        PlayerBaseManager.Instance.tempInfo.coinCollected = 20;
        Click("Next");
        Assert.Equal(1, Player.levelSelected);
        Assert.Equal(220, Player.coin);
        Assert.Single(Host.Objects, g => g.name == "LevelSkills(Clone)");
        Assert.False(Named("WinDialog").activeSelf);
        Assert.False(Named("ResultBlocker").activeInHierarchy);
        Assert.Equal(0, GameMatchManager.Instance.keyCollected);
        Host.Run(0.3f);
        Assert.Equal(0, PlayerBaseManager.Instance.tempInfo.coinCollected);
        Assert.Equal("Chapter 2", Text("ChapterText"));

        // RePlayMatch also banks the run gems, giving 230, and resets the bonus key to 0 / 1
        // without spawning a second skills object.
        GameMatchManager.Instance.BonusKey(1);
        PlayerBaseManager.Instance.tempInfo.coinCollected = 10;
        GameMatchManager.Instance.RePlayMatch();
        Assert.Equal(230, Player.coin);
        Assert.Equal("0 / 1", Text("KeyText"));
        Assert.Single(Host.Objects, g => g.name == "LevelSkills(Clone)");
    }

    [Fact]
    public void WinDialogsAndUnlocksFollowTheLevelThresholds()
    {
        // Level 14's win shows the rating dialog in place of the win dialog.
        Play(14);
        GameMatchStateControl.MakeGameWin();
        Host.Run(4.1f);
        Assert.True(Named("RatingDialog").activeSelf);
        Assert.False(Named("WinDialog").activeSelf);

        // Winning level 44 leaves levelUnlocked at 44. Going to the next level keeps the selection
        // at 44 and returns to the map scene.
        Play(44);
        Place(Named("Exit").transform.position.x - 1);
        GameMatchManager.Instance.keyCollected = 1;
        Walk(1, 0.5f);
        Assert.True(Over);
        Assert.Equal(44, Player.levelUnlocked);
        GameMatchManager.Instance.GoToNextLevel();
        Assert.Equal(44, Player.levelSelected);
        Assert.True(Named("LoadingUI").activeSelf);
        Host.Run(1.5f);
        Assert.Equal("SELECTSTAGE", Host.ActiveScene);

        // With this start the unlock count stays 9 after winning level 3.
        Play(3, 9);
        GameMatchStateControl.MakeGameWin();
        Assert.Equal(9, Player.levelUnlocked);
    }

    [Fact]
    public void DeathEndsTheRunAndGemsOrAVideoRevive()
    {
        // Walking through level 7 collects 30 gems, then the hero dies. Death clears the run gems,
        // spawns a ragdoll, plays the camera's CameraVariable state, untags the hero and counts
        // achievement 5, and the reborn dialog follows 2 s later.
        Play(7);
        Place(1.5f);
        Walk(1, 0.75f);
        Assert.Equal(30, PlayerBaseManager.Instance.tempInfo.coinCollected);
        Walk(1, 0.6f);
        Assert.True(Over);
        Assert.Equal(0, PlayerBaseManager.Instance.tempInfo.coinCollected);
        Assert.Contains(Host.Objects, g => g.name == "RagdollPaladin(Clone)");
        Assert.Equal("CameraVariable", CameraFollow.Instance.GetComponent<Animator>().playedState);
        Assert.Equal("Untagged", Hero.tag);
        Assert.Equal(1, Achievement(5).numberOfCollected);
        Host.Run(2.1f);
        Assert.True(Named("RebornDialog").activeSelf);

        // Without enough gems the reborn fails with a notice. With 400 it leaves 100 and saves it,
        // adds 300 to achievement 0, and respawns the hero at rebornLocal with its tag restored,
        // the ragdoll removed and the gem re-enabled.
        Click("RebornGems");
        Assert.Equal("So sorry! Gem is not enought", Text("RebornNotify"));
        Assert.True(Over);
        Player.coin = 400;
        GameMatchManager.Instance.rebornLocal = new Vector3(0.5f, 0);
        Click("RebornGems");
        Assert.Equal(100, Player.coin);
        Assert.Contains("<coin>100</coin>", PlayerPrefs.GetString(Scenes.PlayerKey));
        Assert.Equal(300, Achievement(0).numberOfCollected);
        Assert.False(Over);
        Assert.False(Named("RebornDialog").activeSelf);
        Assert.Equal(new Vector3(0.5f, 0, 0), Hero.transform.position);
        Assert.Equal("MC_FOOT", Hero.tag);
        Assert.DoesNotContain(Host.Objects, g => g.name == "RagdollPaladin(Clone)");
        Assert.True(Get<Collider2D>("Gem1").enabled);

        // A second death is revived by video, which logs the level.
        Walk(1, 1.5f);
        Assert.True(Over);
        Host.Run(2.1f);
        Click("RebornVideo");
        Assert.False(Over);
        Assert.Contains("Revive_video_level_7", FB.Events);
    }

    [Fact]
    public void DeathDialogsFollowTheLevelThresholds()
    {
        // Level 4 death shows the reborn tutorial and level 3 the plain game over, so the offered
        // revive depends on the level.
        Play(4);
        GameMatchStateControl.MakeGameOver();
        Host.Run(2.1f);
        Assert.True(Named("RebornTutorialDialog").activeSelf);
        Assert.False(Named("RebornDialog").activeSelf);

        Play(3);
        GameMatchStateControl.MakeGameOver();
        Host.Run(2.1f);
        Assert.True(Named("GameOverDialog").activeSelf);
        Assert.False(Named("RebornDialog").activeSelf);

        Play(5);
        GameMatchStateControl.MakeGameOver();
        Host.Run(2.1f);
        // Calling ShowGameOverDialog directly hides the reborn dialog and shows game over about
        // half a second later.
        Get<ResultUIInGameController>("ResultUI").ShowGameOverDialog();
        Assert.False(Named("RebornDialog").activeSelf);
        Host.Run(0.6f);
        Assert.True(Named("GameOverDialog").activeSelf);
    }

    [Fact]
    public void CheckpointsRecordTheRebornPlaceAndCountRescues()
    {
        // The prisoner at x 5 sets rebornLocal to (5, 0.5), counts achievement 1 and shows the
        // rescue tutorial. The cage at 84 disables its joint, sets ESCAPE and counts a second
        // rescue.
        Play(4);
        Place(5);
        Assert.Equal(new Vector3(5, 0.5f, 0), GameMatchManager.Instance.rebornLocal);
        Assert.Equal(1, Achievement(1).numberOfCollected);
        Assert.Equal("You can reborn form location of prisoner when you rescue them", Text("TutorialText"));
        Place(84);
        Assert.False(Get<HingeJoint2D>("Cage").enabled);
        Assert.True(Get<Animator>("Checkpoint").GetBool("ESCAPE"));
        Assert.Equal(2, Achievement(1).numberOfCollected);
    }
}

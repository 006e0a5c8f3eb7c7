/*
 * Builds the GAME scene and the prefabs its levels use. Game sets up the managers, camera and
 * effect groups, then the canvas: a HUD with joystick, jump and skill buttons and three swap
 * avatars, and result dialogs whose buttons call the controller, match manager, menu and
 * transporter. It then builds five level prefabs and gives GameLevelManager one stage of 45
 * entries drawn from them. Level lays out what every level shares, and each Level method adds its
 * own obstacles on top. Objects are built before the components and buttons that refer to them.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

/// <summary>The GAME scene, the heroes' skeletons and the level prefabs.</summary>
public static partial class Scenes
{
    static void Game()
    {
        Managers(null, SoundBackgroundManager.SOUNDBACKGROUND_LOCAL.GAME_SCENE, true);
        // Fetched after Managers has run; the button actions further down close over these three
        // references.
        var menu = FindBuilt<MenuUIController>();
        var transporter = FindBuilt<SceneTransporter>();
        var ads = FindBuilt<AdsManager>();

        GameObject cam = Obj("Main Camera");
        cam.tag = "MainCamera";
        Add<Camera>(cam);
        Add<Animator>(cam);
        // The third argument is the one Projectile sets to 1 or 0 from its gravity flag; here it
        // is 0.
        Body(cam, RigidbodyType2D.Dynamic, 0);
        Add<CameraFollow>(cam, c => { c.speedFollow = 2; c.maxSize = 7; c.minSize = 5; });
        // Each name becomes its own prefab through Effects, filed into a "Hero" or a "World"
        // group.
        Add<FXManager>(Obj("FXManager"), f => f.fxGroup = new[]
        {
            Effects("Hero", "FxInvisible", "FxTiny", "FxSwap", "FxHitGround", "FxCheckpoint", "FxRoll", "FxParty"),
            Effects("World", "FxCollect", "FxWater", "FxEnemyDeath"),
        });
        Loading(null, "SELECTSTAGE");

        GameObject canvas = Ui("Canvas", null, 640, 360, 1280, 720);
        GameObject hud = Ui("Hud", canvas.transform, 0, 0, 1280, 720);
        GameObject joystick = Ui("Joystick", hud.transform, -440, -260, 300, 100);
        Add<Image>(joystick);
        Picture("Handle", joystick.transform);
        // The two side images sit 100 units left and right of the joystick's centre.
        Add<GameJoyStick>(joystick, j => { j.handleOrder = 0; j.imgSideLeft = Picture("SideLeft", joystick.transform, -100); j.imgSideRight = Picture("SideRight", joystick.transform, 100); });
        GameObject skills = Ui("Skills", hud.transform, 380, -260);
        GameObject avatars = Ui("Avatars", hud.transform, -500, 250, 300, 80);
        // Built before the swap avatars because each avatar's press also calls ResetFillValue on
        // it. Its icon is an Image on its own object.
        var fill = Add<IconAvatarFill>(Ui("AvatarFill", avatars.transform, -80, 0), f => { f.timeCooldown = 3; f.iconAvatar = Add<Image>(f.gameObject); });
        GameObject tutorialShadow = Panel("TutorialShadow", hud.transform);
        // Created before the buttons so their actions can bind to its methods. Its skill fields
        // are filled further down, once those buttons exist.
        var controller = Add<GameController>(Obj("GameController"));
        Button jump = Btn("JumpButton", hud.transform, 500, -260, controller.Jumping);
        var press = Add<EffectButtonPress>(jump.gameObject);
        // Press feedback follows the pointer, with PressDown(0.1) on down and PressUp on up. The
        // jump itself is the button's click action.
        Add<EventTrigger>(jump.gameObject, t => { t.pointerDown.AddListener(() => press.PressDown(0.1f)); t.pointerUp.AddListener(press.PressUp); });
        Button push = Btn("PushButton", skills.transform, 0, 0);
        // Pushing lasts while the pointer is held: true on down, false on up. This button gets no
        // click action.
        Add<EventTrigger>(push.gameObject, t => { t.pointerDown.AddListener(() => controller.Pushing(true)); t.pointerUp.AddListener(() => controller.Pushing(false)); });
        Add<ButtonPushing>(push.gameObject);
        Button invisible = Btn("InvisibleButton", skills.transform, 0, 0, controller.Invisible);
        Button tiny = Btn("TinyButton", skills.transform, 0, 0, controller.SwapTinyType);
        // Three avatars stand 80 units apart, at x 0, 80 and 160, one per hero id. Each takes its
        // two icons from HeroTypes by that id, so HeroTypes needs at least three entries.
        GameObject[] swaps = Enumerable.Range(0, 3).Select(id =>
        {
            GameObject go = Ui("Swap" + id, avatars.transform, id * 80, 0, 60, 60);
            var swap = Add<ButtonSwapMC>(go, s =>
            {
                s.timeSwapCooldown = 3; s.idMC = id; s.iconAvatar = Add<Image>(go);
                s.iconDefault = Art(HeroTypes[id] + " avatar"); s.iconUsing = Art(HeroTypes[id] + " avatar used");
                s.backgroundAvatar = Picture("SwapBackground" + id, go.transform);
                // Its name contains "Blocker" and it shares the avatar's spot, so while it is
                // active Program's Cover check can report the avatar as covered.
                s.buttonSwapBlocker = Ui("SwapBlocker" + id, go.transform, 0, 0, 60, 60);
            });
            // One avatar press runs two actions: the swap's PressDown and the fill's reset.
            ButtonOn(go, swap.PressDown, fill.ResetFillValue);
            return go;
        }).ToArray();
        Add<HudInGame>(hud, h =>
        {
            h.chapterDisplay = Ui("Chapter", hud.transform, 0, 300);
            h.txtLevel = Label("ChapterText", h.chapterDisplay.transform);
            h.txtGemCollected = Label("GemPopup", hud.transform, " ");
            h.txtTutorial = Label("TutorialText", hud.transform);
            h.tuttorialShadowPanel = tutorialShadow;
            h.joyStickControl = joystick;
            h.btnJump = jump.gameObject;
            h.btnSkillContainer = skills;
            h.imgKeyIcon = Ui("KeyIcon", hud.transform, -300, 300);
            h.avatarContainer = avatars;
            // Only the third avatar, id 2, is listed here.
            h.avatarDisable = new[] { swaps[2] };
        });
        GameObject matchTexts = Ui("MatchTexts", hud.transform, -100, 300);
        Add<FPSRender>(Ui("FPS", hud.transform, -600, 330), f => f.fpsText = Add<Text>(f.gameObject));
        GameObject skillBlocker = Ui("SkillBlocker", canvas.transform, 380, -260);
        // Both blockers sit directly under the canvas, after the HUD, and their names contain
        // "Blocker". While ControlBlocker is active, the Cover check can report any HUD button
        // inside its 1280 by 720 span as covered.
        GameObject controlBlocker = Ui("ControlBlocker", canvas.transform, 0, 0, 1280, 720);
        // Kept in the order push, invisible, tiny.
        controller.btnSkills = new[] { push.gameObject, invisible.gameObject, tiny.gameObject };
        controller.imgSkillCooldown = Picture("SkillCooldown", skills.transform);
        controller.skillBlocker = skillBlocker;
        controller.controlBlocker = controlBlocker;

        // The six dialogs are siblings under ResultUI, and its controller receives each one
        // through its own field.
        GameObject result = Ui("ResultUI", canvas.transform, 0, 0, 1280, 720);
        GameObject reborn = Panel("RebornDialog", result.transform);
        GameObject over = Panel("GameOverDialog", result.transform);
        GameObject win = Panel("WinDialog", result.transform);
        GameObject rating = Panel("RatingDialog", result.transform);
        GameObject pause = Panel("PauseMenu", result.transform);
        GameObject rebornTutorial = Panel("RebornTutorialDialog", result.transform);
        var resultUI = Add<ResultUIInGameController>(result, r =>
        {
            r.tutorialReborn = rebornTutorial; r.gameRebornDialog = reborn; r.gameOverDialog = over;
            r.gameRattingDialog = rating; r.gameWinDialog = win; r.gameIGM = pause;
        });
        var blocker = Add<ButtonBlocker>(Obj("ButtonBlocker"));
        var match = Add<GameMatchManager>(Obj("GameMatchManager"), g =>
        {
            g.txtKeyCollected = Label("KeyText", matchTexts.transform);
            g.txtGemCollected = Label("GemText", matchTexts.transform);
            g.txtRebornGemNotify = Label("RebornNotify", reborn.transform);
        });
        // RebornGems passes 300, while RebornTutorialOk below passes 0 to the same method.
        Btn("RebornGems", reborn.transform, -100, -100, () => match.RebornCharacter(300));
        Btn("RebornVideo", reborn.transform, 0, -100, () => ads.OnShowVideoAdmob(2), match.RebornWithVideo);
        Btn("GiveUp", reborn.transform, 100, -100, resultUI.ShowGameOverDialog);
        Btn("Retry", over.transform, -100, -100, match.RestartMatch);
        Btn("OverBack", over.transform, 100, -100, transporter.GoToSelectStage);
        var popup = Add<ResultPopup>(win);
        Button x2 = Btn("X2Button", win.transform, 0, 0, () => ads.OnShowVideoAdmob(3), popup.DisableAfterPress);
        // Starts non-interactable, so Program's click reports it as not interactable until
        // something enables it. The popup and TxtGemCollected hold this same Button.
        x2.interactable = false;
        popup.btnX2Reward = x2;
        Add<TxtGemCollected>(Ui("WinCollected", win.transform, 0, 60), t => { t.thisText = Add<Text>(t.gameObject); t.btnX2Reward = x2; });
        // Replay and Next each bind blocker.OnBlocker together with their match action.
        Btn("Replay", win.transform, -100, -100, blocker.OnBlocker, match.RePlayMatch);
        Btn("Next", win.transform, 0, -100, blocker.OnBlocker, match.GoToNextLevel);
        Btn("WinBack", win.transform, 100, -100, transporter.BackSelectStageWhenWin);
        // ResultBlocker, 600 by 300, lies inside the win dialog. It is switched off at once, so
        // Cover ignores it until something activates it again.
        blocker.btnBlocker = Ui("ResultBlocker", win.transform, 0, 0, 600, 300);
        blocker.btnBlocker.SetActive(false);
        Btn("RateNow", rating.transform, -100, -100, transporter.OpenRateLink);
        Btn("RateLater", rating.transform, 100, -100, transporter.BackSelectStageWhenWin);
        Btn("Resume", pause.transform, -100, 0, () => menu.CloseUIWithScaleTime(pause));
        Btn("PauseRestart", pause.transform, 0, 0, () => menu.CloseUIWithScaleTime(pause), match.RestartMatch);
        // PauseHome is the only pause button that also carries TutorialBlockButton.
        Add<TutorialBlockButton>(Btn("PauseHome", pause.transform, 100, 0, transporter.GoToSelectStage).gameObject);
        Btn("RebornTutorialOk", rebornTutorial.transform, 0, -100, () => match.RebornCharacter(0), () => menu.CloseUINonScaleTime(rebornTutorial));
        Btn("PauseButton", hud.transform, 560, 300, () => menu.ShowUIWithScaleTime(pause));
        Add<PopupController>(Label("StartPopup", canvas.transform, "Go!").gameObject);

        // Each level prefab is built once; the stage array below reuses these same five objects
        // many times.
        GameObject[] distinct = { LevelTutorial(), LevelSkills(), LevelEnemies(), LevelTraps(), LevelEnvironment() };
        // Entries 0 to 4 take the five prefabs in order. After that, 1 + (i - 5) % 4 cycles
        // through entries 1 to 4: i = 5 gives LevelSkills, i = 8 gives LevelEnvironment and i = 9
        // gives LevelSkills again. LevelTutorial appears only at index 0, and the 40 later entries
        // make ten rounds of the other four.
        Add<GameLevelManager>(Obj("GameLevelManager"), l => l.stages = new[]
        {
            new GameStage { levelStage = Enumerable.Range(0, 45).Select(i => distinct[i < 5 ? i : 1 + (i - 5) % 4]).ToArray() }
        });
    }

    /// <summary>
    /// Each name yields a prefab of that name with a SpriteRenderer and a one-second FXcontroler.
    /// FXInfo pairs it with the same name, so fxName always equals the prefab's name.
    /// </summary>
    static FXGroup Effects(string group, params string[] names) => new FXGroup
    {
        fxGroupName = group,
        fxFile = names.Select(n =>
        {
            GameObject fx = Host.Prefab(n);
            Add<SpriteRenderer>(fx);
            Add<FXcontroler>(fx, c => { c.isSpine = true; c.timeDuration = 1; });
            return new FXInfo { fxName = n, fxCore = fx };
        }).ToArray()
    };

    /// <summary>The skeleton a hero wears: the player one reacts to skills, the ragdoll is left where the hero fell.</summary>
    static GameObject Skeleton(string character, int type, bool doll)
    {
        // Spaces are removed from the character name, so "A B" gives "SkeletonAB" or "RagdollAB".
        GameObject s = Host.Prefab((doll ? "Ragdoll" : "Skeleton") + character.Replace(" ", ""));
        Add<CharacterController>(s, c => c.isDoll = doll);
        // A ragdoll carries only its CharacterController and a Bones child and returns here. The
        // animation, skill components and colliders below belong to the player skeleton alone.
        if (doll)
        {
            Obj("Bones", s.transform);
            return s;
        }
        Add<Animator>(s);
        Add<MeshRenderer>(s);
        // The int type is cast straight to MC_TYPE, so it must be one of that enum's values.
        Add<MCAnimator>(s, a => a.specialSkill = (MCAnimator.MC_TYPE)type);
        GameObject head = Obj("Head", s.transform, 0, 1.6f);
        GameObject hands = Obj("Hands", s.transform, 0, 0.2f);
        Box(hands, 0.4f, 0.4f, true);
        Add<MCCatchRope>(hands, r => { r.frontDash = 5; r.heightDash = 8; });
        GameObject bodyBox = Obj("BodyBox", s.transform);
        bodyBox.tag = "MC";
        // BodyBox carries the "MC" tag, the same string EnemyWatcherMan receives as mcTag in
        // LevelEnemies. MCInvisible gets this collider as its bodyBox.
        BoxCollider2D box = Box(bodyBox, 0.8f, 1.4f, true, 0, 0.75f);
        Add<MCInvisible>(s, i => { i.timeUnHiding = 3; i.bodyBox = box; });
        // A one-bit layer mask: layer n gives 1 << n, so layer 8 gives 256.
        Add<MCTiny>(s, t => { t.timeReturnSize = 3; t.sizeTiny = 0.5f; t.headChecker = head.transform; t.groundLayer = 1 << GroundLayer; });
        return s;
    }

    static GameObject Hero(Transform level, int type, float x)
    {
        // The hero root carries the "MC_FOOT" tag. SlowArea, FadeArea, EnemyMeleeAnimation,
        // VisualLaser and the campfire sound receive this same string, so renaming the tag means
        // changing theirs too.
        GameObject h = Obj("Hero" + type, level, x, 0);
        h.tag = "MC_FOOT";
        Body(h, RigidbodyType2D.Dynamic);
        Box(h, 0.8f, 1.5f, false, 0, 0.75f);
        Add<MCCapacity>(h, m =>
        {
            m.speedMove = 4; m.heightJump = 9; m.idCharacterType = type;
            // The same type number picks the gravity mode, and only type 1 may double-jump.
            // LevelEnemies starts with hero 1.
            m.mcGravity = (MCCapacity.MC_GRAVITY)type; m.isCanX2Jumping = type == 1;
        });
        Add<MCBodyController>(h);
        Add<EndLevelChecker>(h);
        Add<EnviromentFXMaker>(h, e => { e.fxScale = 1; e.rangeYMoveFromThis = 0.5f; });
        // Foot and hand are children raised 0.02 and 0.8 above the hero's origin. The hand is
        // tagged MC_HAND.
        GameObject foot = Obj("Foot" + type, h.transform, 0, 0.02f);
        Box(foot, 0.6f, 0.2f, true);
        Add<MCFootBox>(foot);
        GameObject hand = Obj("Hand" + type, h.transform, 0, 0.8f);
        hand.tag = "MC_HAND";
        Box(hand, 1.6f, 0.6f, true);
        return h;
    }

    /// <summary>A level prefab: ground, the three heroes (the first one active), gems, keys, gate, checkpoint and exit.</summary>
    static GameObject Level(string name, int firstHero, float length, params float[] keys)
    {
        GameObject level = Host.Prefab(name);
        Transform t = level.transform;
        // The x is half the level length and the width is the length plus 40. With a centred box
        // this reaches 20 units past each end: for length 24, from -20 to 44.
        Block("Ground", t, length / 2, -0.5f, length + 40, 1);
        // The starting hero stands at x 0 and the others wait behind, at -4 - 2 × type. With
        // firstHero 2 the heroes of types 0, 1 and 2 stand at -4, -6 and 0.
        for (int type = 0; type < 3; type++) Hero(t, type, type == firstHero ? 0 : -4 - 2 * type);
        // The three gems lie at local x 0, 1 and 2 inside GemPackage, which itself sits at x 2.
        // Each gem is worth 10.
        GameObject gems = Obj("GemPackage", t, 2, 0);
        for (int i = 0; i < 3; i++)
        {
            GameObject gem = Trigger("Gem" + (i + 1), gems.transform, i, 0.5f, 0.5f, 0.5f);
            Add<SpriteRenderer>(gem);
            Add<GemItem>(gem, g => g.numberValue = 10);
        }
        // One key is made for each extra argument, at that x. keyNumberNeed below is set from the
        // same count, so passing two x values makes a level need two keys.
        for (int i = 0; i < keys.Length; i++) Add<TheKey>(Trigger("Key" + (i + 1), t, keys[i], 0.5f, 0.5f, 0.5f));
        // Gate, cage and exit are placed back from the end: with length 24 they stand at 20, 16
        // and 24.
        GameObject gate = Trigger("Gate", t, length - 4, 1, 1, 2);
        Add<TheGate>(gate, g => g.animationController = Add<Animator>(gate));
        GameObject cage = Obj("Cage", t, length - 8, 0);
        Add<HingeJoint2D>(cage);
        GameObject checkpoint = Trigger("Checkpoint", cage.transform, 0, 0.5f, 1, 1);
        Add<RebornSwamp>(checkpoint, r => { r.animationController = Add<Animator>(checkpoint); r.dummyGraphic = Obj("Prisoner", checkpoint.transform); });
        GameObject exit = Block("Exit", t, length, 1, 1, 2);
        exit.tag = "WIN";
        GameObject decor = Obj("Decor", t, length / 2, 0);
        Add<PerformentWithRange>(decor, p => p.childs = new[] { Obj("Tree1", decor.transform, -3, 1), Obj("Tree2", decor.transform, 3, 1) });
        Add<GameLevelCapacity>(level, c =>
        {
            // The positions span x 0 to the level length and y 2 to 12.
            c.idMCFirst = firstHero; c.keyNumberNeed = keys.Length; c.gemPackage = gems;
            c.minPosition = new Vector2(0, 2); c.maxPosition = new Vector2(length, 12);
        });
        return level;
    }

    static GameObject Pushable(string name, Transform parent, float x, float y)
    {
        GameObject box = Block(name, parent, x, y, 1, 1);
        Body(box, RigidbodyType2D.Static);
        Add<SpriteRenderer>(box);
        Add<StaticPlat>(box, s => s.typeSelected = StaticPlat.STATIC_TYPE.BOX_TYPE);
        return box;
    }

    static GameObject Projectile(string name, bool gravity)
    {
        GameObject p = Host.Prefab(name);
        p.layer = ProjectileLayer;
        // Falling projectiles get a dynamic body with third argument 1, the others a kinematic one
        // with 0. All of them go on ProjectileLayer.
        Body(p, gravity ? RigidbodyType2D.Dynamic : RigidbodyType2D.Kinematic, gravity ? 1 : 0);
        Add<SpriteRenderer>(p);
        return p;
    }

    /// <summary>Level 1: gems, two keys behind a box to push, the tutorial wall.</summary>
    static GameObject LevelTutorial()
    {
        // Hero 0 starts, the length is 24 and the keys are at 10 and 13. The box at 7 and the wall
        // at 8 stand before both keys.
        GameObject level = Level("LevelTutorial", 0, 24, 10, 13);
        Transform t = level.transform;
        Pushable("Box", t, 7, 0.5f);
        GameObject wall = Obj("TutorialWall", t, 8, 1);
        Add<SpriteRenderer>(wall);
        Add<TutorialWall>(wall);
        return level;
    }

    /// <summary>Levels with the skills and moving ground: cave, slow area, conveyor, spring, platforms, gravity, fade, teleport.</summary>
    static GameObject LevelSkills()
    {
        // Hero 2 starts, the length is 74 and the one key is at 66. That is the same x as the
        // cage, which Level puts at length - 8.
        GameObject level = Level("LevelSkills", 2, 74, 66);
        Transform t = level.transform;
        Block("Cave", t, 6, 1.05f, 3, 0.4f);
        Add<SlowArea>(Trigger("SlowArea", t, 10, 0.5f, 2, 1), s => s.mcFootTag = "MC_FOOT");
        GameObject conveyor = Block("Conveyor", t, 14, -0.25f, 3, 0.5f);
        Add<Conveyor>(conveyor, c => c.sideAndSpeed = 2);
        GameObject spring = Obj("Spring", t, 18, 0.1f);
        Box(spring, 1, 0.2f, false);
        Add<Spring>(spring, s => s.velocity = 12);
        GameObject platform = Block("MovingPlatform", t, 22, 2, 3, 0.4f);
        // The platform's target is a separate object at x 28, six units right of the platform.
        Add<TowardHorizontal>(platform, p => { p.speedMove = 2; p.timeMoving = 3; p.timeRestoreTimeMoving = 1; p.localToward = Obj("PlatformTarget", t, 28, 2).transform; });
        GameObject drop = Block("DropPlatform", t, 32, 2, 2, 0.4f);
        Add<ParentTransform>(drop, p => { p.isCanDrop = true; p.timeDrop = 0.5f; });
        // Rope gets no component, only the "ROPE" tag passed to Trigger.
        Trigger("Rope", t, 35, 3.5f, 0.5f, 0.5f, "ROPE");
        Add<GravityTransitor>(Trigger("GravityDown", t, 38, 1, 1, 2));
        Block("Ceiling", t, 43, 8.5f, 12, 1);
        Add<GravityTransitor>(Trigger("GravityUp", t, 48, 7, 1, 2));
        GameObject fade = Trigger("FadeArea", t, 52, 1, 2, 2);
        Add<FadeArea>(fade, f => { f.mcFootTag = "MC_FOOT"; f.FADEIN = "FADEIN"; });
        Add<Animator>(fade);
        GameObject teleport = Obj("Teleporter", t, 56, 0);
        Add<TeleportManager>(teleport, m => m.timeReadyToUse = 1);
        GameObject teleportIn = Trigger("TeleportIn", teleport.transform, 0, 1, 1, 2);
        GameObject teleportOut = Trigger("TeleportOut", teleport.transform, 6, 1, 1, 2);
        // Each gate lands on the other, six units apart, so the teleport works in both directions.
        Add<TeleportGate>(teleportIn, g => g.areaLanding = teleportOut);
        Add<TeleportGate>(teleportOut, g => g.areaLanding = teleportIn);
        return level;
    }

    /// <summary>Levels with enemies: guard, hiding area, rope, bouncers, watcher.</summary>
    static GameObject LevelEnemies()
    {
        // Hero 1 starts, the only type allowed a double jump. The length is 56 and the key is at
        // 48.
        GameObject level = Level("LevelEnemies", 1, 56, 48);
        Transform t = level.transform;
        // An eight-unit zone tagged "GROUND", centred on the guard's x of 10.
        Trigger("PatrolZone", t, 10, 0.5f, 8, 1, "GROUND");
        GameObject guard = Obj("Guard", t, 10, 0);
        Body(guard, RigidbodyType2D.Dynamic);
        Box(guard, 1, 1.5f, false, 0, 0.75f);
        // Kept in a variable because the weapon's EnemyMeleeAnimation is handed this same
        // Animator.
        Animator guardAnimator = Add<Animator>(guard);
        Add<EnemyGuard>(guard, g => { g.speedTrack = 1; g.speedChase = 3; g.timeTrack = 2; });
        Add<EnemyGuardAnimator>(guard);
        // The guard's sensors sit relative to it: the radar is 10 by 4 around it, AreaCheck is
        // ahead at +0.6, GuardBack is behind at -0.8, and the weapon is ahead at +0.7.
        Add<EnemyRadar>(Trigger("Radar", guard.transform, 0, 1, 10, 4));
        Add<AreaChecker>(Trigger("AreaCheck", guard.transform, 0.6f, 0.3f, 0.2f, 0.2f));
        Add<EnemyBackStack>(Trigger("GuardBack", guard.transform, -0.8f, 1.3f, 0.2f, 0.4f));
        GameObject weapon = Trigger("Weapon", guard.transform, 0.7f, 0.75f, 0.6f, 1);
        Add<EnemyMeleeAnimation>(weapon, m => { m.animationController = guardAnimator; m.mcTag = "MC_FOOT"; m.ATTACK = "ATTACK"; });
        Add<MCKiller>(weapon);
        Add<ColliderControllLab>(weapon);
        GameObject question = Obj("QuestionMark", t, 10, 2);
        Add<SpriteRenderer>(question);
        // The question mark is given the guard to follow, with a yFollowRange of 2.
        Add<IconNotUnderstand>(question, q => { q.targetFollow = guard; q.yFollowRange = 2; });
        Add<AreaColliderControllLab>(Trigger("HidingArea", t, 16, 1, 2, 2));
        GameObject bouncer = Obj("Bouncer", t, 26, 1);
        Body(bouncer, RigidbodyType2D.Dynamic);
        Box(bouncer, 1, 1, false);
        Add<EnemyBouncing>(bouncer, b =>
        {
            b.firstSideAndSpeed = 1; b.timeBeforeBouncing = 0.5f; b.stepSwapSide = 2; b.boucingPower = 6; b.groundTag = "GROUND";
            b.animationController = Add<Animator>(bouncer); b.IDLE = "IDLE"; b.BOUNCING = "BOUNCING"; b.AIR = "AIR";
        });
        Killer("BouncerSpikes", bouncer.transform, 0, 0, 1.1f, 1.1f);
        GameObject ball = Obj("Ball", t, 32, 3);
        Body(ball, RigidbodyType2D.Dynamic);
        Box(ball, 0.8f, 0.8f, false);
        Add<BouncingCollision>(ball, b => b.bouncingPower = 6);
        Killer("BallSpikes", ball.transform, 0, 0, 0.9f, 0.9f);
        GameObject watcher = Trigger("Watcher", t, 40, 2, 12, 4);
        watcher.layer = SensorLayer;
        // The drop prefab is made first so EnemyWatcherMan can take it as bulletPrefab, with a
        // pool of 3.
        GameObject drop = Projectile("LiquidDrop", false);
        Box(drop, 0.3f, 0.3f, true);
        Add<LiquidBullet>(drop);
        Add<EnemyWatcherMan>(watcher, w =>
        {
            w.objectWatcher = Obj("Eye", watcher.transform, 0, 1.5f); w.poolSize = 3; w.timeShootCooldown = 1; w.bulletSpeed = 6;
            w.bulletPrefab = drop; w.animationController = Add<Animator>(watcher); w.SHOOT = "SHOOT"; w.mcTag = "MC";
        });
        return level;
    }

    /// <summary>Levels with traps along the way.</summary>
    static GameObject LevelTraps()
    {
        // Hero 0 starts, the length is 86 and the key is at 76.
        GameObject level = Level("LevelTraps", 0, 86, 76);
        Transform t = level.transform;
        GameObject bear = Trigger("BearTrap", t, 6, 0.25f, 1, 0.5f);
        Add<Animator>(bear);
        Add<BearTrap>(bear);
        Killer("Spikes", t, 10, 0.25f, 1, 0.5f);
        // The arrow prefab has gravity. RealArrow gets 4 s and VisualArrow 3 s, and the killer tip
        // sits 0.3 ahead of its centre.
        GameObject arrow = Projectile("Arrow", true);
        Box(arrow, 0.6f, 0.1f, true);
        Add<RealArrow>(arrow, r => r.timeEnable = 4);
        Add<VisualArrow>(arrow, v => v.timeEnable = 3);
        Killer("ArrowTip", arrow.transform, 0.3f, 0, 0.2f, 0.2f);
        Add<ArrowSwamp>(Obj("ArrowLauncher", t, 16, 1), a => { a.timeCooldown = 2; a.poolSize = 3; a.frontRange = -6; a.heightJump = 4; a.arrowPrefab = arrow; });
        GameObject factory = Trigger("BladeFactory", t, 20, 0.1f, 1, 0.2f);
        Add<SpriteRenderer>(factory);
        // The blade starts one unit below ground level at x 20, and FactoryBladeTop marks y 1
        // above it.
        Add<BladeFactory>(factory, b => { b.speedMove = 4; b.timeBeforeMoveDown = 1; b.bladeMachine = Killer("FactoryBlade", t, 20, -1, 0.5f, 1); b.localMoveUp = Obj("FactoryBladeTop", t, 20, 1); });
        Pushable("SwitchBox", t, 23, 0.5f);
        Add<BladeSwingerSwitch>(Trigger("SwingerSwitch", t, 25, 0.8f, 1, 0.4f));
        GameObject swinger = Obj("BladeSwinger", t, 27, 4);
        Add<BladeSwinger>(swinger, b => { b.bladeTrigger = Killer("SwingBlade", swinger.transform, 0, -2.5f, 0.6f, 0.6f).GetComponent<Collider2D>(); });
        Add<Animator>(swinger);
        // A single CannonBall prefab feeds both the Cannon pool and the CannonXRay pool.
        GameObject ball = Projectile("CannonBall", false);
        Box(ball, 0.4f, 0.4f, true);
        Add<MCKiller>(ball);
        Add<Bullets>(ball, b => b.timeDisable = 2);
        GameObject cannon = Obj("Cannon", t, 32, 1);
        GameObject barrel = Obj("Barrel", cannon.transform);
        // A 90° turn about z swings the barrel from the x axis to the y axis.
        barrel.transform.rotation = Quaternion.Euler(0, 0, 90);
        Add<CanonPooling>(cannon, c => { c.poolSize = 3; c.bulletPrefab = ball; c.barrel = barrel; c.bulletSpeed = 5; c.timeShootCooldown = 2; });
        GameObject xray = Trigger("CannonXRay", t, 38, 3, 3, 5);
        xray.layer = SensorLayer;
        Add<CanonXRay>(xray, x =>
        {
            x.poolSize = 3; x.timeWaitShootAgain = 1; x.bulletPrefab = ball; x.prefabContainer = Obj("Muzzle", xray.transform, 0, -1);
            x.prefabSpeed = 6; x.shakingRadiant = 30; x.speedShaking = 1;
        });
        GameObject shell = Projectile("GunShell", true);
        Box(shell, 0.3f, 0.3f, false);
        Add<BodyStayOnGround>(shell);
        Killer("ShellTip", shell.transform, 0, 0, 0.4f, 0.4f);
        GameObject gun = Obj("GunCannon", t, 46, 1);
        Add<CanonCollision>(gun, c =>
        {
            c.bulletClip = 5; c.farRange = 6; c.heightRange = 2; c.dummyBullet = Obj("DummyBullet", gun.transform);
            c.barrel = Obj("GunBarrel", gun.transform, -0.5f, 0); c.bulletPrefab = shell; c.txtBulletDisplay = Add<TextMeshProUGUI>(Obj("Clip", gun.transform, 0, 1));
        });
        Add<GunTrigger>(Trigger("Plate", gun.transform, -3, -0.9f, 1, 0.2f));
        GameObject stamper = Block("Stamper", t, 52, 2, 2, 0.4f);
        Body(stamper, RigidbodyType2D.Kinematic, 0.02f);
        Add<StampingTrap>(stamper, s => s.speedUp = 2);
        Add<PushUpTrap>(Trigger("PushUp", t, 56, 0.5f, 1, 1), p => { p.theTrap = Killer("PushUpSpikes", t, 58, -1, 1, 0.5f); p.valueUp = 1.2f; });
        // The rock is an object placed in the level rather than a prefab, and TowardTrap receives
        // it as trapPrefab. RockBase is handed RockKiller's collider as colliderActive.
        GameObject rock = Obj("FallingRock", t, 62, 6);
        Body(rock, RigidbodyType2D.Kinematic, 0);
        Add<GroundDefeatCollider>(Trigger("RockBase", rock.transform, 0, -0.45f, 0.8f, 0.1f), g => g.colliderActive = Killer("RockKiller", rock.transform, 0, 0, 1, 1).GetComponent<Collider2D>());
        Add<TowardTrap>(Trigger("TowardTrap", t, 60, 0.5f, 1, 1), tt => { tt.speedMove = 6; tt.trapPrefab = rock; tt.localLanding = Obj("RockLanding", t, 62, 0.5f); });
        GameObject tower = Obj("Tower", t, 66, 0);
        Add<TowerGuard>(tower, g => { g.animationController = Add<Animator>(tower); g.timeShootCooldown = 2; g.audioSource = Audio(tower); g.audioRange = 10; });
        GameObject laser = Obj("Laser", t, 70, 4);
        Add<LineRenderer>(laser);
        // The laser's end point sits at y -50, far below the ground.
        Add<VisualLaser>(laser, v => { v.timeWaitToOn = 2; v.timeDuration = 1; v.pointRange = Obj("LaserPoint", t, 70, -50); v.mcFootTag = "MC_FOOT"; v.groundTag = "GROUND"; });
        GameObject tear = Obj("Tear", t, 73, 8);
        Body(tear, RigidbodyType2D.Dynamic);
        Box(tear, 0.3f, 0.3f, false);
        Add<Tears>(tear);
        return level;
    }

    /// <summary>Levels with the environment: dropping and looping platforms, spinning blades, water, lift, water gate, targets.</summary>
    static GameObject LevelEnvironment()
    {
        // Hero 0 starts, the length is 92 and the key is at 84.
        GameObject level = Level("LevelEnvironment", 0, 92, 84);
        Transform t = level.transform;
        // A second RebornSwamp near the start at x 5. Unlike the cage checkpoint from Level, it is
        // given no animator or graphic.
        Add<RebornSwamp>(Trigger("FirstCheckpoint", t, 5, 0.5f, 1, 1));
        GameObject dropper = Block("Dropper", t, 10, 3, 2, 0.4f);
        Add<TowardDown>(dropper, d => { d.speedDown = 3; d.speedUp = 1; d.timeWaitToDown = 2; d.timeHoldOfDown = 1; d.areaLanding = Obj("DropperLanding", t, 10, 0.5f); });
        GameObject looper = Block("LoopPlatform", t, 16, 2, 2, 0.4f);
        Body(looper, RigidbodyType2D.Kinematic, 0);
        Add<VelocityLoop>(looper, v => { v.speedAndFirstSide = 2; v.timeBeforeSwapSide = 2; });
        Add<ParentTransform>(looper);
        GameObject wheel = Obj("Wheel", t, 22, 3);
        Add<Rotater>(wheel, r => { r.speedRotate = 2; r.isSwapRotate = true; r.timeSideSwap = 3; });
        Killer("WheelBlade", wheel.transform, 0, 1.5f, 0.5f, 0.5f);
        GameObject pendulum = Obj("Pendulum", t, 28, 6);
        Add<ShakingLoop>(pendulum, s => { s.shakingRadiant = 30; s.speedShaking = 1; });
        Killer("PendulumBlade", pendulum.transform, 0, -3.5f, 0.6f, 0.6f);
        // The water trigger is 4 wide and tagged "WATER". WaterActiveCollision gets the range -3
        // to 0.
        GameObject water = Trigger("Water", t, 34, -1, 4, 2, "WATER");
        Add<WaterActiveCollision>(water, w => { w.maxPosition = 0; w.minPosition = -3; w.massActive = 1; });
        GameObject lift = Trigger("LiftButton", t, 40, 0.1f, 1, 0.2f);
        Add<SpriteRenderer>(lift);
        // In elevator mode the lift platform starts at y 0.2, and LiftTop marks y 4, 3.8 above it.
        Add<ButtonPower>(lift, b => { b.typeSelected = ButtonPower.POWER_TYPE.EVELATOR; b.platLanding = Block("LiftPlatform", t, 42, 0.2f, 2, 0.4f); b.pointLanding = Obj("LiftTop", t, 42, 4); b.speedOfPlatLanding = 2; });
        GameObject gate = Trigger("WaterGateButton", t, 46, 0.1f, 1, 0.2f);
        Add<SpriteRenderer>(gate);
        // The pipe prefab is made first so the gate button can take it as waterPiePrefab.
        GameObject pipe = Host.Prefab("WaterPipe");
        Add<FXcontroler>(pipe, c => { c.isSpine = true; c.timeDuration = 1; });
        Add<ButtonPower>(gate, b =>
        {
            b.typeSelected = ButtonPower.POWER_TYPE.PULL_GATE; b.platLanding = Block("GatePlatform", t, 49, 1, 2, 0.4f); b.pointLanding = Obj("GateTop", t, 49, 3);
            b.waterPiePrefab = pipe; b.waterTap = Obj("Tap", t, 46, 3); b.waterBongke = Obj("Valve", t, 47, 3); b.speedOfPlatLanding = 2; b.maxValueForAction = 3;
        });
        GameObject target = Trigger("Target", t, 52, 1, 1, 2);
        Body(target, RigidbodyType2D.Kinematic, 0);
        Add<EnemyUseHP>(target, e => { e.health = 2; e.enemyPrefabs = Obj("TargetBody", target.transform); });
        GameObject hammer = Obj("Hammer", t, 52, 3.5f);
        Add<Rotater>(hammer, r => r.speedRotate = 3);
        // HammerHead gets no component, only the "THE_KILLER" tag. It hangs 1.6 below the centre
        // of the rotating hammer.
        Trigger("HammerHead", hammer.transform, 0, -1.6f, 0.5f, 0.5f, "THE_KILLER");
        GameObject crate = Block("Crate", t, 58, 0.5f, 1, 1);
        Add<Animator>(crate);
        Add<ColliderUseHP>(crate, c => c.hpCurrent = 2);
        GameObject rubble = Obj("Rubble", t, 62, 0);
        // Stone, 3 units up, is the only dynamic child of Rubble; RestorePositionEffect sits on
        // the parent.
        GameObject stone = Block("Stone", rubble.transform, 0, 3, 0.8f, 0.8f);
        Body(stone, RigidbodyType2D.Dynamic);
        Add<RestorePositionEffect>(rubble);
        GameObject waterfall = Obj("Waterfall", t, 66, 2);
        // The waterfall plays audio group 0 every 3 s. The campfire below plays group 3 on
        // collision with "MC_FOOT".
        Add<EnviromentPlaySound>(waterfall, e => { e.idAudioGroup = 0; e.volumeClip = 0.3f; e.timePlayAgain = 3; e.audioRange = 15; e.audioSource = Audio(waterfall); });
        GameObject campfire = Trigger("Campfire", t, 70, 0.5f, 1, 1);
        Add<EnviromentPlaySound>(campfire, e => { e.isPlayWithCollision = true; e.colliderTag = "MC_FOOT"; e.idAudioGroup = 3; e.volumeClip = 0.5f; e.audioRange = 15; e.audioSource = Audio(campfire); });
        GameObject lever = Trigger("Lever", t, 74, 1, 0.6f, 2);
        // The lever moves LeverBridge at x 78 vertically, at speed 2.
        Add<StaticPlat>(lever, s => { s.typeSelected = StaticPlat.STATIC_TYPE.SWITCHER_TYPE; s.platMoving = Block("LeverBridge", t, 78, 1, 3, 0.4f); s.typeMoving = StaticPlat.PLATMOVING_TYPE.VERTICAL; s.speedOfPlatMoving = 2; });
        GameObject sky = Obj("Sky", t, 46, 6);
        Add<MeshRenderer>(sky);
        Add<QuadLayer>(sky, q => q.speedFollow = 2);
        return level;
    }
}

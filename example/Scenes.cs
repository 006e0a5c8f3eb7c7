/*
 * Builds scenes in code instead of loading them. Register installs one builder per scene with Host
 * and sets a physics rule. Each builder creates GameObjects, adds the game's components and fills
 * the fields those components read. The helpers create an object, parent it at a local position,
 * and run an optional setter on each new component before returning it. Intro and SelectStage both
 * start with Managers, and their FindBuilt lookups work only because those objects already exist
 * in Host.Objects. Buttons get their behaviour from onClick listeners, which run in the order they
 * were added.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The host's part: builds the scenes INTRO, SELECTSTAGE and GAME and the level prefabs out of the
/// project's components, with the fields their code reads set as the scenes would set them.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Layer indices: Block puts GroundLayer on every solid block, and Register makes the other two
    /// layers ignore each other.
    /// </summary>
    public const int GroundLayer = 8, ProjectileLayer = 9, SensorLayer = 10;
    /// <summary>
    /// The same three keys go to the base managers in Managers and to PrefCustomer in Intro, so
    /// both sides point at the same entries.
    /// </summary>
    public const string PlayerKey = "PLAYER_DATA", CharacterKey = "CHARACTER_DATA", AchievementKey = "ACHIEVEMENT_DATA";
    /// <summary>
    /// The array index is the character type: Managers builds groups 0, 1 and 2 from it, so
    /// idCharacterType 1 is always the Priest group.
    /// </summary>
    static readonly string[] HeroTypes = { "Paladin", "Priest", "Rogue" };

    public static void Register()
    {
        // This is a global Physics2D setting, not a per-scene one, so it stays in force for every
        // scene built after Register runs: projectile and sensor colliders neither collide nor
        // trigger each other.
        Physics2D.IgnoreLayerCollision(ProjectileLayer, SensorLayer);
        // The scene names must match the strings given to Loading below ("SELECTSTAGE", "GAME"),
        // or the loading screens would target a scene that was never registered.
        Host.RegisterScene("INTRO", 0, Intro);
        Host.RegisterScene("SELECTSTAGE", 1, SelectStage);
        Host.RegisterScene("GAME", 2, Game);
    }

    #region helpers
    /// <summary>
    /// SetParent with worldPositionStays false keeps the local transform, and localPosition is set
    /// afterwards, so x and y are relative to the parent, or world coordinates when parent is null;
    /// z is always 0.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }
    /// <summary>
    /// The RectTransform is requested at creation so the cast below cannot fail; an element is 100
    /// by 40 unless sized otherwise.
    /// </summary>
    static GameObject Ui(string name, Transform parent, float x = 0, float y = 0, float w = 100, float h = 40)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y);
        ((RectTransform)go.transform).sizeDelta = new Vector2(w, h);
        return go;
    }
    /// <summary>
    /// The setter runs immediately after AddComponent and before the return, so callers can rely on
    /// every field it assigns as soon as Add returns.
    /// </summary>
    static T Add<T>(GameObject go, Action<T> set = null) where T : Component
    {
        T c = go.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }
    /// <summary>
    /// The default text is a single space, not an empty string.
    /// </summary>
    static Text Label(string name, Transform parent, string text = " ") => Add<Text>(Ui(name, parent), t => t.text = text);
    static Image Picture(string name, Transform parent, float x = 0, float y = 0) => Add<Image>(Ui(name, parent, x, y));
    static Button ButtonOn(GameObject go, params UnityAction[] calls)
    {
        // An existing Button is reused, so calling ButtonOn twice on one object adds listeners
        // rather than a second Button.
        var b = go.GetComponent<Button>() ?? go.AddComponent<Button>();
        // Listeners run in the order they are added, so the order of calls given here is the order
        // they run on each click.
        foreach (UnityAction call in calls) b.onClick.AddListener(call);
        return b;
    }
    static Button Btn(string name, Transform parent, float x, float y, params UnityAction[] calls) => ButtonOn(Ui(name, parent, x, y), calls);
    static GameObject Panel(string name, Transform parent, bool active = false)
    {
        // A panel covers the full 1280 by 720 canvas and starts hidden unless active is true.
        GameObject go = Ui(name, parent, 0, 0, 1280, 720);
        go.SetActive(active);
        return go;
    }
    static BoxCollider2D Box(GameObject go, float w, float h, bool trigger, float ox = 0, float oy = 0) =>
        Add<BoxCollider2D>(go, b => { b.size = new Vector2(w, h); b.offset = new Vector2(ox, oy); b.isTrigger = trigger; });
    static Rigidbody2D Body(GameObject go, RigidbodyType2D type, float gravity = 1f) =>
        Add<Rigidbody2D>(go, b => { b.bodyType = type; b.gravityScale = gravity; });
    /// <summary>A solid block tagged GROUND on the ground layer, centred at x, y.</summary>
    static GameObject Block(string name, Transform parent, float x, float y, float w, float h)
    {
        GameObject go = Obj(name, parent, x, y);
        // Every solid block is tagged GROUND and put on the ground layer, so a solid block cannot
        // carry any other tag.
        go.tag = "GROUND";
        go.layer = GroundLayer;
        Box(go, w, h, false);
        return go;
    }
    static GameObject Trigger(string name, Transform parent, float x, float y, float w, float h, string tag = "Untagged")
    {
        GameObject go = Obj(name, parent, x, y);
        go.tag = tag;
        Box(go, w, h, true);
        return go;
    }
    /// <summary>
    /// A trigger zone carrying MCKiller and a SpriteRenderer; it keeps the default "Untagged" tag
    /// and the default layer.
    /// </summary>
    static GameObject Killer(string name, Transform parent, float x, float y, float w, float h)
    {
        GameObject go = Trigger(name, parent, x, y, w, h);
        Add<MCKiller>(go);
        Add<SpriteRenderer>(go);
        return go;
    }
    static AudioSource Audio(GameObject go) => Add<AudioSource>(go);
    static Sprite Art(string name) => new Sprite(name);
    static AudioClip Clip(string name) => new AudioClip(name);
    #endregion

    #region managers in every scene
    /// <summary>
    /// A null root puts every manager at the top level of the scene. withSkeletons decides whether
    /// each character gets player and ragdoll skeletons or nulls.
    /// </summary>
    static void Managers(Transform root, SoundBackgroundManager.SOUNDBACKGROUND_LOCAL music, bool withSkeletons)
    {
        Add<PlayerBaseManager>(Obj("PlayerBaseManager", root), p =>
        {
            p.playerPrefKey = PlayerKey;
            // Eight tutorial flags, all false at first; tutorialIndex.COLLECTED_KEY (3) falls
            // inside this range.
            p.tutorials = new bool[8];
            // A fresh player starts with 200 coins and both sound options switched on.
            p.playerInfo = new PlayerDB { coin = 200, isOnBackgroundSound = true, isOnEffectSound = true };
        });
        Add<CharacterBaseManager>(Obj("CharacterBaseManager", root), c =>
        {
            c.characterPrefKey = CharacterKey;
            // Three groups of three characters each. The plain hero is free and unlocked, the Dark
            // one costs 300 gold, and the Royal one is an IAP priced 5. This array must be
            // assigned before characterCore below, which indexes into it.
            c.characterPref.charactersGroup = Enumerable.Range(0, 3).Select(type => new CharacterInFoBaseGroup
            {
                groupName = HeroTypes[type],
                idCharacterType = type,
                idCharacterEquipted = 0,
                characters = new[]
                {
                    new CharacterInFoBase { characterName = HeroTypes[type], moneyType = TypeOfPrice.Gold, numberOfPrice = 0, isUnlocked = true },
                    new CharacterInFoBase { characterName = "Dark " + HeroTypes[type], moneyType = TypeOfPrice.Gold, numberOfPrice = 300 },
                    new CharacterInFoBase { characterName = "Royal " + HeroTypes[type], moneyType = TypeOfPrice.IAP, numberOfPrice = 5 },
                }
            }).ToArray();
            // characterCore mirrors characterPref group for group and character for character,
            // copying each name, so core[t].characters[i] and the pref entry at the same indices
            // describe one character.
            c.characterCore = Enumerable.Range(0, 3).Select(type => new CharacterSkeletonGroup
            {
                groupName = HeroTypes[type],
                idCharacterType = type,
                characters = c.characterPref.charactersGroup[type].characters.Select(ch => new CharacterSkeletonCore
                {
                    characterName = ch.characterName,
                    iconPreview = Art(ch.characterName + " icon"),
                    skeletonPlayer = withSkeletons ? Skeleton(ch.characterName, type, false) : null,
                    skeletonRagdoll = withSkeletons ? Skeleton(ch.characterName, type, true) : null,
                }).ToArray()
            }).ToArray();
        });
        Add<AchievementBaseManager>(Obj("AchievementBaseManager", root), a =>
        {
            a.archievermentPrefKey = AchievementKey;
            // Each tuple is (goal, reward, text); for example, Generosity has two tiers: spend 300
            // for a reward of 100, then 1000 for 300.
            var list = new[]
            {
                Achievement("Generosity", AchievementController.TypeOfRequest.GOLD, (300, 100, "Spend 300 gems"), (1000, 300, "Spend 1000 gems")),
                Achievement("Goodness", AchievementController.TypeOfRequest.GOLD, (1, 50, "Rescue 1 prisoner"), (5, 200, "Rescue 5 prisoners"), (20, 500, "Rescue 20 prisoners")),
                Achievement("Collection", AchievementController.TypeOfRequest.GOLD, (1, 50, "Collect 1 key"), (10, 200, "Collect 10 keys"), (50, 500, "Collect 50 keys")),
                Achievement("Effort", AchievementController.TypeOfRequest.IAP, (5, 1, "Win 5 times"), (20, 3, "Win 20 times")),
                Achievement("Newplayer", AchievementController.TypeOfRequest.GOLD, (1, 100, "Win your first level"), (3, 300, "Win 3 levels")),
                Achievement("Perfection", AchievementController.TypeOfRequest.IAP, (10, 1, "Fall 10 times"), (50, 2, "Fall 50 times")),
            };
            // The same array feeds the saved info and the icon list, so icons line up by index and
            // name with the achievements.
            a.archievermentPref.InFoCollected = list;
            a.archieverments = list.Select(i => new ArchievermentIcon { archievermentName = i.archievermentName, iconAvatar = Art(i.archievermentName + " icon") }).ToArray();
        });
        Add<SoundEffectManager>(Obj("SoundEffectManager", root), s =>
        {
            s.fxAudio = Audio(s.gameObject);
            // Group g gets sizes[g] clips named "sound g.i"; for example, group 1 holds "sound
            // 1.0" to "sound 1.11", and group 4 (SingletonSoundEffect.ButtonEvent) holds three.
            int[] sizes = { 1, 12, 9, 1, 3 };
            s.soundGroup = sizes.Select((n, g) => new SoundGroupInFo
            {
                groupName = "group " + g,
                SoundFileFile = Enumerable.Range(0, n).Select(i => new SoundFileInFo { soundName = $"sound {g}.{i}", soundClip = Clip($"sound {g}.{i}") }).ToArray()
            }).ToArray();
        });
        Add<SoundBackgroundManager>(Obj("Music", root), m =>
        {
            m.scenePlay = music;
            // The music manager gets its own AudioSource on the same object, separate from the
            // effect manager's.
            m.timePlayAgain = 30;
            m.audioSource = Audio(m.gameObject);
            m.introSceneSound = Clip("intro music");
            m.selectLevelSceneSound = Clip("map music");
            // Stage tracks 0 to 2, one per clip, named "stage music 0" to "stage music 2".
            m.soundStage = Enumerable.Range(0, 3).Select(i => new SoundStageBackground { soundName = "stage " + i, soundClip = Clip("stage music " + i) }).ToArray();
        });
        Add<FBManager>(Obj("FBManager", root));
        Add<AdsManager>(Obj("AdsManager", root), a => { a.appID = "app"; a.bannerID = "banner"; a.interstitiadlID = "interstitial"; a.videoRewardID = "video"; });
        Add<SceneTransporter>(Obj("SceneTransporter", root));
        Add<MenuUIController>(Obj("MenuUIController", root));
    }

    /// <summary>
    /// The maximum level is the number of tiers, and levels are numbered as strings from "1". The
    /// goal goes to the Guiness field and the reward to the Request field; for example, Goodness
    /// yields levels "1" to "3" with goals 1, 5 and 20.
    /// </summary>
    static ArchievermentInFoBase Achievement(string name, AchievementController.TypeOfRequest type, params (float goal, float reward, string text)[] tiers) =>
        new ArchievermentInFoBase
        {
            archievermentName = name,
            archievermentMaxLevel = tiers.Length,
            itemType = type,
            archievermentLevelInfo = tiers.Select((t, i) => new GuinessInfo
            {
                archievermentLevel = (i + 1).ToString(),
                numberGuinessOfLevelArchieverment = t.goal,
                numberRequestOfLevelArchieverment = t.reward,
                descriptionOfLevelArchieverment = t.text
            }).ToArray()
        };

    static LoadingScene Loading(Transform root, string scene)
    {
        // The loading panel is created active, unlike the other panels.
        GameObject ui = Panel("LoadingUI", root, true);
        return Add<LoadingScene>(Obj("LoadingScene", root), l =>
        {
            // The target scene of this loading screen, which must be one of the names registered
            // in Register.
            l.sceneName = scene;
            l.uiLoading = ui;
            l.barLoading = Picture("LoadingBar", ui.transform);
            l.imgBackground = Picture("LoadingBackground", ui.transform);
            l.txtTip = Label("LoadingTip", ui.transform);
            l.tipList = new[] { "Keys open the gate.", "Rescue prisoners to reborn near them.", "Swap heroes to use their skills." };
            l.backgroundList = new[] { Art("forest"), Art("cave"), Art("castle") };
        });
    }
    #endregion

    #region INTRO
    static void Intro()
    {
        // Managers must come first: each FindBuilt call below searches the objects created so far.
        Managers(null, SoundBackgroundManager.SOUNDBACKGROUND_LOCAL.INTRO_SCENE, false);
        var menu = FindBuilt<MenuUIController>();
        var transporter = FindBuilt<SceneTransporter>();
        var ads = FindBuilt<AdsManager>();
        var music = FindBuilt<SoundBackgroundManager>();
        // Purchaser is built only in this scene, and its buy methods are wired to shop buttons
        // further down.
        var purchaser = Add<Purchaser>(Obj("Purchaser"));
        Add<PrefCustomer>(Obj("PrefCustomer"), p => { p.playerPrefKey = PlayerKey; p.archievermentPrefKey = AchievementKey; p.characterPrefKey = CharacterKey; });
        // The loading screen in INTRO leads to SELECTSTAGE.
        Loading(null, "SELECTSTAGE");

        // Centred at (640, 360), so a 1280 by 720 canvas spans from the origin to (1280, 720).
        GameObject canvas = Ui("Canvas", null, 640, 360, 1280, 720);
        Add<TextFieldGem>(canvas, t => t.txtGemCollected = Label("GemCounter", canvas.transform));
        Btn("PlayButton", canvas.transform, 0, 0, transporter.GoToTargetScene);
        Btn("RateButton", canvas.transform, 0, -60, transporter.OpenRateLink);

        // options
        GameObject options = Panel("Options", canvas.transform);
        // The music manager gets a reference to the options panel.
        music.popupOption = options;
        Btn("OptionsButton", canvas.transform, 500, 300, () => menu.ShowUINonScaleTime(options));
        foreach (var (name, type, y) in new[] { ("MusicSwitch", ButtonSwitch.TYPE_BUTTON.BACKGROUND_MUSIC, 60f), ("EffectSwitch", ButtonSwitch.TYPE_BUTTON.EFFECT_SOUND, 0f) })
        {
            GameObject go = Ui(name, options.transform, 0, y);
            // iconButton is an Image added to the same object that gets the Button on the next
            // line.
            var sw = Add<ButtonSwitch>(go, s => { s.typeSelected = type; s.iconSwitchOn = Art("switch on"); s.iconSwitchOff = Art("switch off"); s.iconButton = Add<Image>(go); });
            ButtonOn(go, sw.OnSwitch);
        }
        Btn("CloseOptions", options.transform, 200, 200, () => menu.CloseUINonScaleTime(options));

        // shop
        GameObject shop = Panel("Shop", canvas.transform);
        Btn("ShopButton", canvas.transform, 500, 200, () => menu.ShowUINonScaleTime(shop));
        Btn("CloseShop", shop.transform, 600, 330, () => menu.CloseUINonScaleTime(shop));
        GameObject items = Ui("ShopItems", shop.transform, 0, 0, 800, 400);
        var container = Add<ShopContainer>(shop, s =>
        {
            s.txtGemCollected = Label("ShopGems", shop.transform);
            s.txtCharacterGemNotify = Label("ShopNotify", shop.transform);
            s.itemContainer = items;
            s.itemCharacterPrefab = ItemCharacterPrefab();
            // A template pack with amount and price 0. The six real packs are built from iapPack
            // below.
            s.itemIAPPrefab = IAP(Host.Prefab("PackPrefab", typeof(RectTransform)), 0, 0);
            // Six packs as (gems, price); their order must match buys and packNames, which are
            // indexed in parallel below.
            s.iapPack = new[] { (1000f, 0.99f), (2060f, 1.99f), (3150f, 2.99f), (5500f, 4.99f), (11500f, 9.99f), (24000f, 19.99f) }
                .Select(p => new IAPPackList { numberOfPack = p.Item1, numberOfPrice = p.Item2, iconOfPack = Art("pack") }).ToArray();
        });
        UnityAction[] buys = { purchaser.BuyPack099, purchaser.BuyPack199, purchaser.BuyPack299, purchaser.BuyPack499, purchaser.BuyPack999, purchaser.BuyPack1999 };
        string[] packNames = { "Pack099", "Pack199", "Pack299", "Pack499", "Pack999", "Pack1999" };
        // Pack i sits at x = -300 + 120 * i, so from -300 for Pack099 to 300 for Pack1999. Each
        // click runs the purchaser's buy method first and then ItemIAP.PurchesPack.
        container.iapPackage = container.iapPack.Select((p, i) =>
        {
            GameObject pack = IAP(Ui(packNames[i], items.transform, -300 + 120 * i, 0), p.numberOfPack, p.numberOfPrice).gameObject;
            ButtonOn(pack, buys[i], pack.GetComponent<ItemIAP>().PurchesPack);
            return pack;
        }).ToArray();
        // The video button passes 1 to OnShowVideoAdmob.
        container.itemWatchVideo = Btn("WatchVideo", shop.transform, 300, -300, () => ads.OnShowVideoAdmob(1)).gameObject;
        Btn("RemoveAds", shop.transform, 0, -300, purchaser.BuyRemoveAds);
        Btn("RestorePurchases", shop.transform, -300, -300, purchaser.RestorePurchases);
        var tabs = new System.Collections.Generic.List<ButtonShopTab>();
        // The tab names must equal the thisTabName strings used elsewhere; the character item
        // prefab uses "CHARACTER_TAB".
        foreach (var (name, tab, x) in new[] { ("CharacterTab", "CHARACTER_TAB", -300f), ("GemTab", "GEM_TAB", -150f) })
        {
            GameObject go = Ui(name, shop.transform, x, 300);
            var t = Add<ButtonShopTab>(go, b => { b.thisTabName = tab; b.iconTab = Add<Image>(go); b.iconDefault = Art("tab"); b.iconHolding = Art("tab held"); });
            ButtonOn(go, t.SendEventShopTab);
            tabs.Add(t);
        }
        // made after the tabs, so it is drawn over them: the pressed tab (GEM_TAB at first) takes no second tap
        GameObject tabBlocker = Ui("TabBlocker", shop.transform, -150, 300);
        // Both tabs share this one blocker object.
        foreach (ButtonShopTab t in tabs) t.buttonBlocker = tabBlocker;

        // achievements
        GameObject achievements = Panel("Achievements", canvas.transform);
        // The container sits on a child of the panel, not on the panel itself.
        var achievementContainer = Add<AchievementContainer>(Ui("AchievementList", achievements.transform, 0, 0, 800, 600), a =>
        {
            a.AchievementPrefab = AchievementRowPrefab();
            a.txtGemCollected = Label("AchievementGems", achievements.transform);
        });
        Btn("AchievementsButton", canvas.transform, 500, 100, () => menu.ShowUINonScaleTime(achievements));
        // Closing first runs DestroyWithDisable and then hides the panel, in that order.
        Btn("CloseAchievements", achievements.transform, 600, 330, achievementContainer.DestroyWithDisable, () => menu.CloseUINonScaleTime(achievements));

        // clear data
        GameObject dialog = Panel("ClearDialog", canvas.transform);
        Add<DialogReporter>(dialog, d => { d.typeSelected = DialogReporter.DIALOG_TYPE.CLEAR_DATA; d.txtReported = Label("ClearDialogText", dialog.transform); });
        // The lookup finds the PrefCustomer created near the top of Intro.
        var pref = FindBuilt<PrefCustomer>();
        // ClearDataButtonFunction runs before the confirmation dialog opens.
        Btn("ClearDataButton", canvas.transform, 500, 0, pref.ClearDataButtonFunction, () => menu.ShowUINonScaleTime(dialog));
        Btn("CloseClearDialog", dialog.transform, 200, 100, () => menu.CloseUINonScaleTime(dialog));
    }

    /// <summary>Scene objects are not woken while the scene is built, so lookups go through the host's list.</summary>
    static T FindBuilt<T>() where T : Component =>
        Host.Objects.Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

    /// <summary>
    /// A prefab template for shop character entries. It belongs to "CHARACTER_TAB" through
    /// ItemShopController, and a click calls InteractiveWithButton.
    /// </summary>
    static ItemCharacter ItemCharacterPrefab()
    {
        GameObject go = Host.Prefab("ItemCharacter", typeof(RectTransform));
        var item = Add<ItemCharacter>(go, i =>
        {
            // The equipped mark sits top right at (30, 30) and the price icon bottom left at (-30,
            // -30).
            i.iconEquipted = Picture("Equipped", go.transform, 30, 30);
            i.iconOfPrice = Picture("PriceIcon", go.transform, -30, -30);
            i.iconCharacter = Picture("CharacterIcon", go.transform);
            i.iconGold = Art("gem");
            i.iconIAP = Art("premium");
            i.statusOfPrice = Label("Status", go.transform);
            i.txtCharacterName = Label("CharacterName", go.transform);
            i.buttonBlocker = Ui("ItemBlocker", go.transform);
        });
        Add<ItemShopController>(go, s => s.thisTabName = "CHARACTER_TAB");
        ButtonOn(go, item.InteractiveWithButton);
        return item;
    }

    /// <summary>
    /// Child names come from the object's name; for example, "Pack099" gets "Pack099Icon",
    /// "Pack099Amount" and "Pack099Price".
    /// </summary>
    static ItemIAP IAP(GameObject go, float amount, float price) => Add<ItemIAP>(go, i =>
    {
        i.numberOfPack = amount;
        i.numberOfPrice = price;
        i.iconOfPack = Picture(go.name + "Icon", go.transform);
        i.txtDisplayNumber = Label(go.name + "Amount", go.transform);
        i.txtDisplayPrice = Label(go.name + "Price", go.transform);
    });

    static AchievementController AchievementRowPrefab()
    {
        GameObject go = Host.Prefab("AchievementRow", typeof(RectTransform));
        // The claim button sits at x 300 on the row and carries the row's blocker as a child.
        GameObject claim = Ui("Claim", go.transform, 300, 0);
        var row = Add<AchievementController>(go, a =>
        {
            a.buttonBlocker = Ui("RowBlocker", claim.transform);
            // The blocker starts hidden, so the claim button is visible at first.
            a.buttonBlocker.SetActive(false);
            a.txtName = Label("AchievementName", go.transform);
            a.txtDescription = Label("Description", go.transform);
            a.txtRequestNumber = Label("Reward", go.transform);
            a.txtProgess = Label("Progress", go.transform);
            a.imgProgessBar = Picture("ProgressBar", go.transform);
            a.imgRequest = Picture("RewardIcon", go.transform);
            a.imgAvatar = Picture("Avatar", go.transform);
        });
        // btnPurches is set after Add because the click handler needs the finished row component.
        row.btnPurches = ButtonOn(claim, row.PurchesRequest);
        return row;
    }
    #endregion

    #region SELECTSTAGE
    static void SelectStage()
    {
        // Music for the level map; like Intro, no skeletons are built.
        Managers(null, SoundBackgroundManager.SOUNDBACKGROUND_LOCAL.SELECTLEVEL_SCENE, false);
        var transporter = FindBuilt<SceneTransporter>();
        GameObject cam = Obj("Main Camera", null, 0, 0);
        cam.tag = "MainCamera";
        Add<Camera>(cam);
        // A dynamic body with gravity 0 lets the camera move without falling. The bounds (0, 0) to
        // (40, 16) match the level grid below exactly.
        Add<CameraJoyStick>(cam, j => { j.cameraBody = Body(cam, RigidbodyType2D.Dynamic, 0); j.speedMove = 1; j.minPos = new Vector2(0, 0); j.maxPos = new Vector2(40, 16); });
        // At z -10 the camera sits in front of the map objects, which are at z 0.
        cam.transform.position = new Vector3(0, 0, -10);
        GameObject map = Ui("Map", null, 0, 0, 50, 30);
        // 45 levels in rows of 9: level i is at x = (i % 9) * 5 and y = (i / 9) * 4. For example,
        // i = 10 gives Level11 at (5, 4) with idButton 10; the last, i = 44, lands at (40, 16).
        for (int i = 0; i < 45; i++)
        {
            GameObject go = Ui("Level" + (i + 1), map.transform, i % 9 * 5, i / 9 * 4, 2, 2);
            int id = i;
            var level = Add<ButtonLevel>(go, b =>
            {
                b.idButton = id;
                b.txtLevelDisplay = Add<TextMeshProUGUI>(Ui("Number", go.transform));
                b.buttonBlocker = Ui("LevelBlocker", go.transform, 0, 0, 2, 2);
                b.iconSelected = Ui("Selected", go.transform);
            });
            ButtonOn(go, level.OnPointerDown);
        }
        // From the level map, the loading screen leads to GAME.
        Loading(null, "GAME");
        GameObject canvas = Ui("Canvas", null, 640, 360, 1280, 720);
        // The back button returns through SceneTransporter.GoToIntro.
        Btn("BackButton", canvas.transform, -600, 330, transporter.GoToIntro);
    }
    #endregion
}

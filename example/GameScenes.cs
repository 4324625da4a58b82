// The engine host's part: builds, in code, the objects that the "Entry" and "MainGame" scenes and
// their prefabs would hold, with the field values and button wiring the scripts rely on. Art is blank.
using System;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class GameScenes
{
    /// <summary>
    /// The preload and MainGame prefabs are made once here and captured by the lambdas. So every
    /// load of a scene builds new scene objects but reuses the same prefab objects. This must run
    /// before either scene is loaded; Host.Start calls it just before loading Entry.
    /// </summary>
    public static void Register()
    {
        // Prefab<T> covers the preloads that need only one component. The named builders cover
        // those that need field values or child objects.
        var entryPreloads = new[] { Prefab<SocialPlatformCenter>(), AudioManagerPrefab(), AdManagerPrefab(), DreamloPrefab(), Prefab<Game>(), Prefab<DancingBallAppDelegate>() };
        var main = new MainGamePrefabs();
        Engine.RegisterScene("Entry", () => BuildEntry(entryPreloads));
        Engine.RegisterScene("MainGame", () => BuildMainGame(main));
    }

    // ---- helpers ----

    // A prefab named after its one component.
    static GameObject Prefab<T>() where T : Component
    {
        // The prefab takes the type's short name, so Prefab<Game>() yields a prefab called "Game"
        // holding a Game component.
        var go = Engine.NewPrefab(typeof(T).Name);
        go.AddComponent<T>();
        return go;
    }

    public static GameObject Child(GameObject parent, string name, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        // worldPositionStays is false, so x, y and z are an offset from the parent. Child(wall,
        // "Left", -5) lands 5 units left of the wall's origin wherever the wall itself is.
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static Text Label(GameObject parent, string name, bool localized = false)
    {
        var go = Child(parent, name);
        var text = go.AddComponent<Text>();
        // With localized set, I2 Localization's Localize and LocalizationParamsManager go on the
        // same object as the Text; the panels' title and tips labels use this.
        if (localized)
        {
            go.AddComponent<Localize>();
            go.AddComponent<LocalizationParamsManager>();
        }
        return text;
    }

    static Button ButtonOn(GameObject parent, string name, UnityAction onClick)
    {
        var button = Child(parent, name).AddComponent<Button>();
        // A null action leaves the button with no listener. The sound buttons are made this way,
        // with SoundButton and ButtonClickEffect added to them afterward.
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    static TextMeshPro Number(GameObject parent)
    {
        // The child is always named NumberText; blocks put it on their Main child, and pickups put
        // it on the root.
        return Child(parent, "NumberText").AddComponent<TextMeshPro>();
    }

    /// <summary>
    /// A 64 by 64 texture with no pixels set, used for every ad image and sub-platform image below.
    /// </summary>
    static Texture2D Blank() => new Texture2D(64, 64);

    // ---- Entry ----

    static void BuildEntry(GameObject[] preloads)
    {
        // Entry's only scene object is a Canvas root holding a Slider child and AppEntry. Program
        // finds that Slider with FindObjectOfType to print loading progress.
        var root = new GameObject("AppEntry");
        root.AddComponent<Canvas>();
        Child(root, "Slider").AddComponent<Slider>();
        root.AddComponent<AppEntry>().preloads = preloads;
    }

    static GameObject AudioManagerPrefab()
    {
        // Two AudioSource components are added before AudioManager, so both already exist on the
        // object when AudioManager is attached.
        var go = Engine.NewPrefab("AudioManager");
        go.AddComponent<AudioSource>();
        go.AddComponent<AudioSource>();
        go.AddComponent<AudioManager>();
        return go;
    }

    static GameObject AdManagerPrefab()
    {
        // All ad components share this one object, and each network is given only its Android
        // settings, as literal ids.
        var go = Engine.NewPrefab("AdManager");
        go.AddComponent<AdManager>();
        var admob = go.AddComponent<AdMobScript>();
        admob.androidConfig = new AdmobConfig
        {
            appId = "admob-app",
            interstitialPlacement = "admob-interstitial",
            bannerAdPlacement = "admob-banner",
            rewardVideoAdPlacement = "admob-reward",
            expressNativeAdPlacement = "admob-native",
        };
        admob.presentInterstitialDelaySec = 60;
        go.AddComponent<UnityAds>().androidGameId = "unity-game";
        go.AddComponent<VungleScript>().androidConfig = new VungleScript.VungleConfig
        {
            appId = "vungle-app",
            rewardVideoAdPlacement = "VUNGLE_REWARD",
            normalVideoAdPlacement = "VUNGLE_NORMAL",
        };
        go.AddComponent<InsertTypeAdHub>().normalVideoAdIntervalSec = 120;
        var localAd = go.AddComponent<LocalAd>();
        localAd.adPanelPrefab = LocalAdPanelPrefab();
        // There are two house ads: one targets Android through a package id, the other GameTapTap
        // through a URL. Each lists the platforms it applies to in supportedPlatforms.
        localAd.localAds = new[]
        {
            new LocalAdEntry { adImage = Blank(), androidPkgId = "com.example.othergame", supportedPlatforms = new[] { LocalAdEntry.Platform.Android } },
            new LocalAdEntry { adImage = Blank(), url = "https://example.com/game", supportedPlatforms = new[] { LocalAdEntry.Platform.GameTapTap } },
        };
        return go;
    }

    static GameObject LocalAdPanelPrefab()
    {
        var go = Engine.NewPrefab("LocalAdPanel");
        var panel = go.AddComponent<LocalAdPanel>();
        // The image view and both buttons are children of the panel prefab; the buttons call the
        // panel's own click handlers.
        panel.adImageView = Child(go, "AdImage").AddComponent<Image>();
        ButtonOn(go, "AdButton", panel.OnClickPanel);
        ButtonOn(go, "CloseButton", panel.OnClickClose);
        return go;
    }

    static GameObject DreamloPrefab()
    {
        var go = Engine.NewPrefab("DreamloSocialPlatform");
        var platform = go.AddComponent<DreamloSocialPlatform>();
        // The tall and wide panels come from the same builder and differ only in prefab name.
        platform.leaderboardPanelPrefabTall = LeaderboardPanelPrefab("CustomLeaderboardPanelTall");
        platform.leaderboardPanelPrefabWide = LeaderboardPanelPrefab("CustomLeaderboardPanelWide");
        // One blank image for each of the Default, GameTapTap and GamePlay sub-platforms.
        platform.subPlatformImageEntries = new[]
        {
            new DreamloSocialPlatform.SubPlatformImageEntry { platform = DreamloSocialPlatform.SubPlatform.Default, image = Blank() },
            new DreamloSocialPlatform.SubPlatformImageEntry { platform = DreamloSocialPlatform.SubPlatform.GameTapTap, image = Blank() },
            new DreamloSocialPlatform.SubPlatformImageEntry { platform = DreamloSocialPlatform.SubPlatform.GamePlay, image = Blank() },
        };
        // This board uses the same id that Host.Start seeds scores under and that
        // DreamloLeaderBoard adopts as its id, so all three refer to one board.
        go.AddComponent<dreamloLeaderBoard>().publicCode = MainGameController.DreamloTopScoreLeaderboardId;
        return go;
    }

    static GameObject LeaderboardPanelPrefab(string name)
    {
        var go = Engine.NewPrefab(name);
        // The row is a separate prefab, not a child of the panel, and becomes panel.itemPrefab.
        // Its Text, Image and SelfMark children are what PlayerRankItem.SetEntry fills.
        var row = Engine.NewPrefab("PlayerRankItem");
        var item = row.AddComponent<PlayerRankItem>();
        item.rankText = Label(row, "RankText");
        item.nameText = Label(row, "NameText");
        item.scoreText = Label(row, "ScoreText");
        item.image = Child(row, "Image").AddComponent<Image>();
        item.selfMark = Child(row, "SelfMark");

        // Program looks up TitleText by this exact name with transform.Find, so renaming it breaks
        // that lookup.
        Label(go, "TitleText", true);
        Label(go, "TipsText", true);
        var scroll = Child(go, "ScrollView").AddComponent<ScrollRect>();
        scroll.content = (RectTransform)Child(scroll.gameObject, "Content").transform;
        // The name editor is a child of the panel. Its OK button runs OnClickOK, which passes the
        // input's text to onPlayerNameChanged when one is set and then hides the editor.
        var namePanel = Child(go, "EditPlayerNamePanel").AddComponent<EditPlayerNamePanel>();
        namePanel.nameInput = Child(namePanel.gameObject, "NameInput").AddComponent<InputField>();
        ButtonOn(namePanel.gameObject, "OKButton", namePanel.OnClickOK);
        var panel = go.AddComponent<CustomLeaderboardPanel>();
        panel.itemPrefab = row;
        panel.editPlayerNamePanel = namePanel;
        ButtonOn(go, "EditNameButton", panel.OnClickEditPlayerName);
        ButtonOn(go, "CloseButton", panel.OnClickClose);
        return go;
    }

    // ---- MainGame ----

    public class MainGamePrefabs
    {
        /// <summary>
        /// The five prefabs that MainGame wires into its scene objects. The constructor builds them
        /// all, and Register keeps a single instance, so every MainGame load shares them.
        /// </summary>
        public GameObject player, block, pickup, ground, tipsPanel;

        public MainGamePrefabs()
        {
            tipsPanel = Engine.NewPrefab("TipsPanel");
            tipsPanel.AddComponent<TipsPanel>();
            Label(tipsPanel, "TipsText").text = "Steer with A/D or a drag, jump with Space or a tap. Break the blocks your number can beat.";

            ground = Engine.NewPrefab("GroundTile");
            ground.tag = "Ground";
            // Ground tiles are 12 wide and 40 long. The tile's skyboxName "Day" matches the
            // GroundController setting and a SkyboxEntry name in BuildMainGame.
            ground.transform.localScale = new Vector3(12, 1, 40);
            ground.AddComponent<BoxCollider>();
            ground.AddComponent<MeshRenderer>();
            ground.AddComponent<Ground>().skyboxName = "Day";

            block = Engine.NewPrefab("Block");
            block.tag = "Block";
            block.transform.localScale = new Vector3(1.8f, 1, 1);
            // The block's collider is a trigger. Its explosion is a separate prefab rather than a
            // child, and AutoRecycleBehindGameObject gets an offset of 6 along z.
            block.AddComponent<BoxCollider>().isTrigger = true;
            block.AddComponent<AudioSource>().clip = new AudioClip("BlockHit");
            var main = Child(block, "Main");
            main.AddComponent<MeshRenderer>().sharedMaterial = new Material("Block");
            // The number text sits on the Main child beside the renderer, not on the block root.
            Number(main);
            var explosion = Engine.NewPrefab("BlockExplosion");
            explosion.AddComponent<ParticleSystem>();
            explosion.AddComponent<AudioSource>().clip = new AudioClip("BlockExplosion");
            block.AddComponent<Block>().explosionPrefab = explosion;
            block.AddComponent<AutoRecycleBehindGameObject>().behindDistance = new Vector3(0, 0, 6);

            pickup = Engine.NewPrefab("Pickup");
            pickup.tag = "Pickup";
            // The pickup follows the block's pattern with a trigger collider, but its NumberText
            // is a direct child of the root.
            pickup.AddComponent<BoxCollider>().isTrigger = true;
            pickup.AddComponent<AudioSource>().clip = new AudioClip("Pickup");
            Number(pickup);
            pickup.AddComponent<Pickup>();
            pickup.AddComponent<AutoRecycleBehindGameObject>().behindDistance = new Vector3(0, 0, 6);

            player = Engine.NewPrefab("Player");
            // The player starts 3 units up, with the physics body on the root. The collider,
            // renderer and Rotator go on the Ball child, so only the ball spins, by default at 360
            // degrees a second around x.
            player.transform.localPosition = new Vector3(0, 3, 0);
            player.AddComponent<Rigidbody>();
            var ball = Child(player, "Ball");
            ball.AddComponent<BoxCollider>();
            ball.AddComponent<MeshRenderer>();
            ball.AddComponent<Rotator>();
            var playerExplosion = Engine.NewPrefab("PlayerExplosion");
            playerExplosion.AddComponent<ParticleSystem>();
            player.AddComponent<PlayerController>().explosionPrefab = playerExplosion;
            var footstep = Engine.NewPrefab("Footstep");
            footstep.AddComponent<ParticleSystem>();
            footstep.AddComponent<TargetFollow>();
            var movement = player.AddComponent<PlayerMovement>();
            // The forward base speed is 8 along z. Each Level adds its own playerSpeedAddictionZ
            // value, set in BuildMainGame.
            movement.originSpeed = new Vector3(0, 0, 8);
            movement.footstepPrefab = footstep;
            var value = Engine.NewPrefab("PlayerValue");
            // The value display sits 1.5 above its origin and shows a TextMeshPro child named
            // Text. It uses white as its normal color and red as its warning color, with a limit
            // of 3, and its TargetFollow runs in LateUpdate.
            value.transform.localPosition = new Vector3(0, 1.5f, 0);
            Child(value, "Text").AddComponent<TextMeshPro>();
            var playerValue = value.AddComponent<PlayerValue>();
            playerValue.normalColor = Color.white;
            playerValue.warningColor = Color.red;
            playerValue.warningLimitValue = 3;
            value.AddComponent<TargetFollow>().updateType = UpdateType.LateUpdate;
            // PlayerHealth receives the value display as a prefab, not as a scene object.
            player.AddComponent<PlayerHealth>().playerValuePrefab = value;
            player.AddComponent<PlayerCollisionBlock>();
            player.AddComponent<PlayerPickups>();
            player.AddComponent<GameCheck>();
        }
    }

    /// <summary>
    /// Every MainGame load runs this, building fresh scene objects and wiring them to the shared
    /// prefabs.
    /// </summary>
    static void BuildMainGame(MainGamePrefabs prefabs)
    {
        var controller = new GameObject("GameController");
        controller.AddComponent<GameController>();
        var levels = controller.AddComponent<LevelConfig>();
        // NewLevel's arguments are index, distance, speed, block min and max, and pickup min and
        // max. For example, the second level has levelDistance 400, playerSpeedAddictionZ 2, block
        // values 3 to 14 and pickups 2 to 7.
        levels.levels = new[]
        {
            NewLevel(0, 150, 0, 1, 8, 1, 5),
            NewLevel(1, 400, 2, 3, 14, 2, 7),
            NewLevel(2, 800, 4, 6, 25, 3, 9),
        };
        var mainGame = controller.AddComponent<MainGameController>();
        mainGame.playerPrefab = prefabs.player;

        var camera = new GameObject("Main Camera");
        // The camera starts 6 up and 8 back from the origin and follows in LateUpdate.
        camera.transform.position = new Vector3(0, 6, -8);
        var cameraFollow = camera.AddComponent<CameraFollow>();
        cameraFollow.updateType = UpdateType.LateUpdate;

        var generatorObject = new GameObject("GameItemGenerator");
        // The generator sits 36 ahead along z. Its TargetFollow below has x and y following turned
        // off, so it moves only along z.
        generatorObject.transform.position = new Vector3(0, 0.5f, 36);
        var blockSpawns = Child(generatorObject, "BlockSpawns");
        var pickupSpawns = Child(generatorObject, "PickupSpawns");
        // There are five spawn points per kind, at local x = -4 + 2i, which gives -4, -2, 0, 2 and
        // 4. These match spawn indices 0 to 4 in GameItemMap codes; the explicit zeros on the
        // pickup call change nothing.
        for (int i = 0; i < 5; i++)
        {
            Child(blockSpawns, "Spawn (" + i + ")", -4 + 2 * i);
            Child(pickupSpawns, "Spawn (" + i + ")", -4 + 2 * i, 0, 0);
        }
        var generator = generatorObject.AddComponent<GameItemGenerator>();
        generator.blockPrefab = prefabs.block;
        generator.pickupPrefab = prefabs.pickup;
        generator.blockSpawnIntervalDistance = 12;
        var generatorFollow = generatorObject.AddComponent<TargetFollow>();
        generatorFollow.followX = false;
        generatorFollow.followY = false;
        // The camera and generator followers are handed to MainGameController together.
        mainGame.playerFollower = new TargetFollow[] { cameraFollow, generatorFollow };

        var wall = new GameObject("Wall");
        // Wall gets two bare children at x -5 and 5, with no components.
        Child(wall, "Left", -5);
        Child(wall, "Right", 5);

        var groundObject = new GameObject("Ground");
        groundObject.transform.position = new Vector3(0, -0.5f, 0);
        // The light holder sits at (0, 10, -5) relative to the ground and follows its target
        // except in y.
        Child(groundObject, "Light", 0, 10, -5).AddComponent<TargetFollow>().followY = false;
        var ground = groundObject.AddComponent<GroundController>();
        ground.groundPrefab = prefabs.ground;
        ground.skyboxName = "Day";
        // These names are what skyboxName refers to; "Day" is used both here and on the tile
        // prefab.
        ground.skyboxes = new[]
        {
            new SkyboxEntry { name = "Day", skybox = new Material("Day") { color = new Color(0.5f, 0.8f, 1f) } },
            new SkyboxEntry { name = "Dusk", skybox = new Material("Dusk") { color = new Color(1f, 0.5f, 0.3f) } },
            new SkyboxEntry { name = "Night", skybox = new Material("Night") { color = new Color(0.05f, 0.05f, 0.2f) } },
        };

        // The social center is looked up in the scene (it does not keep itself across scene loads).
        new GameObject("SocialPlatformCenter").AddComponent<SocialPlatformCenter>();

        var fingers = new GameObject("FingerGestures");
        fingers.AddComponent<FingerGestures>();
        fingers.AddComponent<TapRecognizer>();
        fingers.AddComponent<SwipeRecognizer>();

        new GameObject("BGM").AddComponent<BGMStarter>().bgmClip = new AudioClip("MainTheme");

        var canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<CanvasScaler>();
        canvas.AddComponent<AutoScaleWithScreen>();
        // The home panel must be built before the last line, which reads
        // mainGame.homePanel.skyBallzPanel and would otherwise throw on a null homePanel.
        mainGame.homePanel = BuildHomePanel(canvas, prefabs);
        var hud = Child(canvas, "GameHUD");
        Label(hud, "ScoreText");
        mainGame.gameHUD = hud.AddComponent<GameHUD>();
        mainGame.gameOverPanel = BuildGameOverPanel(canvas, prefabs);
        // Both controllers then point to the one SkyBallzPanel made inside BuildHomePanel.
        mainGame.skyBallzPanel = mainGame.homePanel.skyBallzPanel;
    }

    static Level NewLevel(int index, float distance, float speed, int blockMin, int blockMax, int pickupMin, int pickupMax)
    {
        return new Level
        {
            levelIndex = index,
            levelDistance = distance,
            playerSpeedAddictionZ = speed,
            blockValueRange = new RangeIntSerializable { start = blockMin, end = blockMax },
            pickupRange = new RangeIntSerializable { start = pickupMin, end = pickupMax },
        };
    }

    static HomePanel BuildHomePanel(GameObject canvas, MainGamePrefabs prefabs)
    {
        // SkyBallzPanel is created under the canvas as a sibling of HomePanel, not inside it.
        var sky = Child(canvas, "SkyBallzPanel").AddComponent<SkyBallzPanel>();
        ButtonOn(sky.gameObject, "HomeButton", sky.OnClickHome);
        ButtonOn(sky.gameObject, "BallzButton", sky.onClickBallz);
        ButtonOn(sky.gameObject, "SkyButton", sky.OnClickSky);

        var go = Child(canvas, "HomePanel");
        var home = go.AddComponent<HomePanel>();
        home.tipsPanelPrefab = prefabs.tipsPanel;
        home.skyBallzPanel = sky;
        home.startButton = ButtonOn(go, "StartButton", home.StartGame).gameObject;
        home.topButtons = Child(go, "TopButtons");
        // One top button is made per SoundButtonType value, named after the value with "Button"
        // appended. Each carries its type and a Click sound, so adding an enum value adds a
        // button.
        foreach (SoundButton.SoundButtonType type in Enum.GetValues(typeof(SoundButton.SoundButtonType)))
        {
            var button = ButtonOn(home.topButtons, type + "Button", null);
            button.gameObject.AddComponent<SoundButton>().type = type;
            button.gameObject.AddComponent<ButtonClickEffect>().effectClip = new AudioClip("Click");
        }
        home.bottomButtons = Child(go, "BottomButtons");
        home.ballzButton = ButtonOn(home.bottomButtons, "BallzButton", home.OnClickBallz).gameObject;
        // The Badge child holds a Text label; Program checks for the Badge object by name.
        Label(Child(home.ballzButton, "Badge"), "Text");
        return home;
    }

    static GameOverPanel BuildGameOverPanel(GameObject canvas, MainGamePrefabs prefabs)
    {
        var go = Child(canvas, "GameOverPanel");
        var panel = go.AddComponent<GameOverPanel>();
        // The SocialSharing component sits on the panel object itself.
        go.AddComponent<IndigoBunting.SocialSharing.SocialSharing>();
        panel.tipsPanelPrefab = prefabs.tipsPanel;
        // The Mask button calls OnClickPanel; Program clicks it by name while the mask is active.
        panel.mask = ButtonOn(go, "Mask", panel.OnClickPanel);
        panel.scoreText = Label(go, "ScoreText");
        panel.newRecordLabel = Label(go, "NewRecordLabel");
        panel.newRecordLabel.text = "New Record!";
        panel.replayTimingText = Label(go, "ReplayTimingText");
        panel.replayImage = Child(go, "ReplayImage").AddComponent<Image>();
        panel.rankTipsText = Label(go, "RankTipsText", true);
        panel.rankText = Label(go, "RankText");
        panel.rankButton = ButtonOn(go, "RankButton", panel.OnClickRank);
        panel.replayButton = ButtonOn(go, "ReplayButton", panel.OnClickReplay);
        panel.shareButton = ButtonOn(go, "ShareButton", panel.OnClickShare);
        panel.rateButton = ButtonOn(go, "RateButton", panel.OnClickRate);
        // HelpButton is wired to OnClickHelp but kept in no field.
        ButtonOn(go, "HelpButton", panel.OnClickHelp);
        return panel;
    }
}

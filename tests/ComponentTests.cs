/*
 * Runs the game's smaller components on the engine stub: audio, scene loading, motion, lifetimes,
 * following, trace recording, platform helpers, version comparison, the stage's landing chain and
 * plugin samples. Most tests build objects with NewObject or StartGame, advance time with
 * Engine.Step, RunFrames or RunUntil, and then check transforms, components or exact lines in
 * Engine.Log. Static engine state such as the Screen size and held Input keys is set directly by
 * the tests.
 */
using System;
using System.Linq;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ComponentTests : GameTest
{
    // One step forward in each fixed step and in each update.
    class Mover : MonoBehaviour
    {
        void FixedUpdate() => transform.position += Vector3.forward;
        void Update() => transform.position += Vector3.forward;
    }

    static int Count(string part) => Engine.Log.FindAll(line => line.Contains(part)).Count;

    // Counts the live Ts that pass the check, switching each one off.
    static int CountLive<T>(Func<T, bool> check) where T : Component
    {
        int n = 0;
        // The loop relies on FindObjectOfType not returning switched-off objects, as in Unity. It
        // stops at the first object that fails the check, so the count covers only the matches
        // found before that one.
        for (T c; (c = UnityEngine.Object.FindObjectOfType<T>()) != null && check(c); n++)
        {
            c.gameObject.SetActive(false);
        }
        return n;
    }

    [Fact]
    public void SoundButtonsToggleTheKeptVolumes()
    {
        StartGame();
        // The manager's second AudioSource is the music one, already playing MainTheme from the
        // start.
        var bgm = AudioManager.Instance.GetComponents<AudioSource>()[1];
        Assert.True(Logged("Audio: play MainTheme loop=true volume=1"));
        // The button shown while music is on switches it off; after a step the off button is there
        // to switch it back on.
        Host.Click("MusicOnButton");
        Assert.False(bgm.isPlaying);
        Engine.Step();
        Host.Click("MusicOffButton");
        Assert.True(bgm.isPlaying);
        Host.Click("SoundOnButton");
        Engine.Step();
        // The sound button has swapped after the step, which is why SoundOffButton can be clicked
        // next.
        Assert.Null(Host.Find("SoundOnButton"));
        Host.Click("SoundOffButton");
        // Each click is heard but the one that switched the sound off.
        Assert.Equal(3, Count("Audio: one-shot Click volume=1"));
        AudioManager.MuteBGM();
        AudioManager.PlayEffect(new AudioClip("Hit"));
        Assert.True(bgm.mute);
        AudioManager.UnmuteBGM();
        AudioManager.StopBGM();
        Assert.False(bgm.mute || bgm.isPlaying);
        AudioManager.ResumeBGM();
        Assert.True(bgm.isPlaying);
        // The buttons switched sound off and then on, so this toggle turns it off again.
        AudioManager.ToogleSound();
        Engine.Reset();
        // Reset clears engine state, so the data path is set again to let the saved preferences be
        // found.
        Application.persistentDataPath = data;
        // -1 is the fallback for a missing key, so 0 means the off setting survived the reset.
        Assert.Equal(0, PlayerPrefs.GetFloat(PlayerSetting.GetPlayerSettingKey("SoundVoice"), -1));
    }

    [Fact]
    public void EffectsFollowTheVolumeAndMusicStartsOnce()
    {
        StartGame();
        var clip = new AudioClip("Hit");
        AudioManager.SoundVolume = 0.5f;
        AudioManager.PlayEffect(clip, 0.5f);
        // The effect plays at sound volume times clip volume: 0.5 × 0.5 = 0.25.
        Assert.Equal(new[] { "Audio: one-shot Hit volume=0.25" }, Engine.Log.FindAll(l => l.Contains("one-shot")));
        AudioManager.PlayBGM(new AudioClip("MainTheme"));
        var starter = NewObject("BGM2").AddComponent<BGMStarter>();
        starter.bgmClip = new AudioClip("Other");
        starter.delay = 0.5f;
        Engine.RunFrames(20);
        // Twenty frames fall short of the starter's 0.5 s delay, and thirty more frames reach it.
        Assert.False(Logged("Audio: play Other"));
        Engine.RunFrames(10);
        Assert.True(Logged("Audio: play Other loop=true"));
        AudioManager.MusicVolume = 0;
        AudioManager.PlayBGM(new AudioClip("Third"));
        // MainTheme, playing since start, was not started again by the PlayBGM call above.
        Assert.Equal(1, Count("Audio: play MainTheme"));
        // With music volume 0, PlayBGM does not start Third at all.
        Assert.False(Logged("Third"));
    }

    [Fact]
    public void TheLoaderOpensTheSceneAfterItsDelay()
    {
        Engine.RegisterScene("Next", () => NewObject("NextRoot"));
        Engine.RegisterScene("Extra", () => NewObject("ExtraRoot"));
        var go = NewObject("Loader");
        var indicator = GameScenes.Child(go, "Indicator").AddComponent<Image>();
        var loader = go.AddComponent<AnimationSceneLoader>();
        loader.openSceneAfterDone = 0.5f;
        var progress = new System.Collections.Generic.List<float>();
        float readyAt = 0, loadedAt = 0;
        loader.onSceneLoading += (l, name, p) => { progress.Add(p); readyAt = Time.time; };
        loader.onSceneLoaded += (l, name) => loadedAt = name == "Next" ? Time.time : -1;
        loader.StartLoadScene("Next");
        Assert.True(indicator.gameObject.activeSelf);
        Engine.RunFrames(5);
        Assert.Equal(-50, indicator.transform.eulerAngles.z, 3);
        Assert.True(Engine.RunUntil(() => Host.Find("NextRoot") != null, 100));
        Assert.Equal(9, progress.Count);
        Assert.Equal(0.8f, progress[8], 3);
        // The scene opens about openSceneAfterDone (0.5 s) after the last progress report; the
        // range leaves room for frame steps.
        Assert.InRange(loadedAt - readyAt, 0.49f, 0.6f);
        var click = NewObject("Click").AddComponent<ClickOnLoadScene>();
        click.scene = "Extra";
        click.mode = LoadSceneMode.Additive;
        click.LoadScene();
        Engine.Step();
        Assert.NotNull(Host.Find("ExtraRoot"));
        // Additive loading keeps Next's root alongside Extra's.
        Assert.NotNull(Host.Find("NextRoot"));
    }

    [Fact]
    public void TheMotionComponentsWork()
    {
        var tween = NewObject("Tween").AddComponent<TweenObject>();
        tween.speed = 10;
        tween.StartTween(Vector3.zero, new Vector3(0, 0, 10));
        // The component compares equal to null once the tween has ended and it is destroyed.
        Assert.True(Engine.RunUntil(() => tween == null, 100));
        Assert.InRange(tween.transform.position.z, 9.5f, 10f);

        var floater = NewObject("Floater").AddComponent<Floater>();
        floater.endPositionOffset = Vector3.up;
        floater.duration = 0.5f;
        Assert.True(Engine.RunUntil(() => floater.transform.position.y > 0.999f, 40));
        // The floater reaches its offset and then comes back down to the start, each within 40
        // frames.
        Assert.True(Engine.RunUntil(() => floater.transform.position.y < 0.001f, 40));
    }

    [Fact]
    public void TheLifetimeComponentsWork()
    {
        var ball = NewObject("Ball");
        var behind = NewObject("Behind").AddComponent<AutoRecycleBehindGameObject>();
        behind.theObject = ball.transform;
        behind.behindDistance = new Vector3(0, 0, 2);
        var hit = NewObject("Hit");
        hit.AddComponent<BoxCollider>();
        hit.AddComponent<Rigidbody>().useGravity = false;
        hit.AddComponent<AutoRecycleOnCollision>().collisonTags = new[] { "Block" };
        var block = NewObject("Block");
        block.tag = "Block";
        block.transform.position = new Vector3(0, 0, 0.5f);
        block.AddComponent<BoxCollider>();
        Engine.Step();
        Assert.True(behind.gameObject.activeSelf);
        ball.transform.position = new Vector3(0, 0, 3);
        Engine.Step();
        // The ball at z 3 is more than behindDistance (2) ahead of the watcher at z 0, so the
        // watcher is switched off.
        Assert.False(behind.gameObject.activeSelf);
        // The Hit body overlaps the Block collider at z 0.5, and Block is among its tags, so it
        // switches itself off.
        Assert.False(hit.activeSelf);

        var hidden = NewObject("Hidden");
        hidden.SetActive(false);
        var holder = NewObject("Holder");
        holder.SetActive(false);
        holder.AddComponent<AutoActiveOnAwake>().gameObjects = new[] { hidden };
        // Awake runs when the holder is switched on, and it switches on the listed objects.
        holder.SetActive(true);
        Assert.True(hidden.activeSelf);
        var doomed = NewObject("Doomed");
        doomed.AddComponent<DestroyOnAwake>();
        Engine.Step();
        Assert.True(doomed == null);

        Screen.width = 2400;
        Screen.height = 1080;
        var wide = NewObject("Wide").AddComponent<CanvasScaler>();
        wide.gameObject.AddComponent<AutoScaleWithScreen>();
        Engine.Step();
        Screen.width = 1080;
        Screen.height = 1920;
        var tall = NewObject("Tall").AddComponent<CanvasScaler>();
        tall.matchWidthOrHeight = 0.5f;
        tall.gameObject.AddComponent<AutoScaleWithScreen>();
        Engine.Step();
        // The wide 2400×1080 screen gives a match of 1 and the tall 1080×1920 screen gives 0,
        // replacing the 0.5 set before.
        Assert.Equal((1f, 0f), (wide.matchWidthOrHeight, tall.matchWidthOrHeight));

        string ran = "";
        ball.DelayInvoke(0.1f, () => ran += "a");
        ball.DelayInvoke(0.1f, () => ran += "b").StopInvoke();
        ball.DelayInvoke(10f, () => ran += "c").InvokeNow();
        Engine.RunFrames(3);
        // InvokeNow ran c at once and StopInvoke cancelled b; a, due after 0.1 s, has not run
        // within three frames but has within eight.
        Assert.Equal("c", ran);
        Engine.RunFrames(5);
        Assert.Equal("ca", ran);
    }

    [Theory]
    [InlineData(UpdateType.FixedUpdate, 0)]
    [InlineData(UpdateType.Update, 1)]
    [InlineData(UpdateType.LateUpdate, 2)]
    public void TargetFollowUsesItsLoopAndLockedAxis(UpdateType type, float seenMoves)
    {
        var follower = NewObject("Follower");
        follower.transform.position = new Vector3(1, 2, 3);
        var target = NewObject("Target");
        target.AddComponent<Mover>();
        var follow = follower.AddComponent<TargetFollow>();
        follow.updateType = type;
        follow.followX = false;
        // StartFollow takes the offset (1,2,3) from the target at the origin, and x is locked.
        // After one step the test expects the follower exactly on its goal with smoothing 50.
        follow.smoothing = follow.targetSmooth = 50;
        follow.StartFollow(target.transform);
        target.transform.position = new Vector3(5, 1, 0);
        Engine.Step();
        // y is 1 + 2 = 3, and z is 3 plus the steps the Mover has made when the chosen loop reads
        // the target: none in FixedUpdate, one in Update and two in LateUpdate.
        Assert.Equal(new Vector3(1, 3, 3 + seenMoves), follower.transform.position);
    }

    [Fact]
    public void TraceRecorderLogsByIntervalKeyAndZRange()
    {
        var go = NewObject("Ball");
        var trace = go.AddComponent<TraceRecorder>();
        trace.recordRangeZ = new[] { 0f, 10f };
        trace.recordKeys = new[] { KeyCode.Print };
        Engine.RunFrames(50);
        // The recorder has switched itself off within 50 frames, so it is switched back on by
        // hand.
        Assert.False(trace.enabled);
        trace.enabled = true;
        Engine.RunFrames(50);
        Assert.Equal(0, Count("TracePosition:"));
        Input.SetKey(KeyCode.Print, true);
        Engine.RunFrames(50);
        // Holding Print for 50 frames logs two positions, so logging goes by an interval and not
        // every frame.
        Assert.Equal(2, Count("TracePosition:"));
        Input.SetKey(KeyCode.Print, false);
        trace.autoStartRecord = true;
        go.transform.position = new Vector3(0, 0, 11);
        Engine.RunFrames(50);
        // z 11 is past the range end of 10, so nothing more is logged even with autoStartRecord.
        Assert.Equal(2, Count("TracePosition:"));
        go.transform.position = new Vector3(0, 0, 10);
        Engine.Step();
        // z 10 is logged within one step, so the range's upper end counts as inside.
        Assert.True(Logged("TracePosition:(0.0, 0.0, 10.0)"));
    }

    [Fact]
    public void ThePlatformHelpersWork()
    {
        TextHelper.CopyToPasteboard("hello");
        Assert.Equal("hello", TextHelper.GetTextFromPasteboard());
        Assert.True(Logged("Clipboard.setText(\"hello\")"));
        GooglePlayMarketHelper.ShowAppProductDetailPage();
        GooglePlayMarketHelper.ShowAppProductDetailPageWithPackageName("com.other");
        Assert.True(Logged("VIEW market://details?id=" + AndroidJavaObject.PackageName));
        Assert.True(Logged("VIEW market://details?id=com.other"));

        Screen.width = 40;
        Screen.height = 30;
        var png = System.IO.File.ReadAllBytes(ImageUtil.CreateScreenShot().LocalPath);
        // A PNG starts with an 8-byte signature, then the IHDR chunk's 4-byte length and 4-byte
        // type, so bytes 16 to 23 hold its big-endian width 40 and height 30.
        Assert.Equal(new byte[] { 0, 0, 0, 40, 0, 0, 0, 30 }, png.Skip(16).Take(8));

        Assert.NotNull(Version.CurrentOSVersion);
        Assert.InRange(DateTimeUtil.UnixTimeSpan - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -2, 2);
        string zone = Environment.GetEnvironmentVariable("TZ");
        // ClearCachedData makes TimeZoneInfo pick up the changed TZ. TZ is restored before the
        // assert, so a failure does not leave the zone changed.
        Environment.SetEnvironmentVariable("TZ", "Asia/Shanghai");
        TimeZoneInfo.ClearCachedData();
        bool china = DateTimeUtil.IsChinaTimeZone;
        Environment.SetEnvironmentVariable("TZ", zone);
        TimeZoneInfo.ClearCachedData();
        Assert.True(china);

        var text = NewObject("Label").AddComponent<Text>();
        Assert.True(ArrayContainsExtension.Contains(new[] { 1, 2 }, 2) && !ArrayContainsExtension.Contains(new[] { "a" }, "b"));
        // Passes if any of 20 draws falls strictly between 0 and 1.
        Assert.Contains(Enumerable.Range(0, 20).Select(_ => text.RandomRange(0f, 1f)), v => v > 0 && v < 1);
        AnalyticsHelper.LogEvent("LevelUp");
        Assert.True(Logged("Analytics event: LevelUp"));

        text.gameObject.AddComponent<I2.Loc.Localize>();
        text.gameObject.AddComponent<I2.Loc.LocalizationParamsManager>();
        Assert.True(text.SetLocalizedTerm("CLBTitle"));
        Assert.Equal("Leaderboard", text.text);
        // The {[rank]} parameter is filled from the given name and value, giving "Rank 12".
        Assert.True(text.SetLocalizedTerm("Rank {[rank]}", "rank", 12));
        Assert.Equal("Rank 12", text.text);
    }

    [Theory]
    [InlineData("1.2.0", "1.2", true, false)]
    [InlineData("1.10", "1.9", true, false)]
    [InlineData("2.0", "2.0", false, true)]
    [InlineData("1.0", "1.00", false, false)]
    public void VersionsCompare(string a, string b, bool greater, bool equal)
    {
        var va = Version.Parse(a);
        var vb = Version.Parse(b);
        // 1.10 beats 1.9, so parts compare as numbers, and 1.2.0 beats 1.2, so an extra part
        // counts. 1.0 and 1.00 come out neither greater nor equal, so GE is false too.
        Assert.Equal((greater, equal, greater || equal), (va.GT(vb), va.ET(vb), va.GE(vb)));
    }

    [Fact]
    public void ABadVersionStringIsRefused()
    {
        Assert.Throws<FormatException>(() => Version.Parse("1.x"));
    }

    [Fact]
    public void ALandingBallIsBroadcastToTheStage()
    {
        StartGame();
        var anim = Engine.NewPrefab("TappedAnim");
        GameScenes.Child(anim, "Mesh").AddComponent<MeshRenderer>();
        anim.AddComponent<StageTappedAnim>();

        var stage = NewObject("Stage");
        stage.transform.position = new Vector3(100, 0, 0);
        stage.transform.localScale = new Vector3(4, 1, 4);
        stage.AddComponent<BoxCollider>();
        stage.AddComponent<StageBallTapCollision>();
        stage.AddComponent<StageBounceForce>();
        stage.AddComponent<ChangeStageColor>();
        stage.AddComponent<StageTappedAnimManager>().animPrefab = anim;
        stage.AddComponent<StageTappedAudioEffect>().clip = new AudioClip("Hit");
        var mesh = GameScenes.Child(stage, "Mesh");
        mesh.AddComponent<MeshRenderer>();
        var colour = mesh.AddComponent<ColorRenderer>();
        stage.AddComponent<StageMovement>();

        var ball = NewObject("Ball");
        ball.transform.position = new Vector3(100, 2, 0);
        ball.AddComponent<BoxCollider>();
        var body = ball.AddComponent<Rigidbody>();
        ball.AddComponent<DancingBallMovement>();
        Engine.Step();
        var first = colour.Color;
        // ColorRenderer's colour is the one on the mesh renderer's material.
        Assert.Equal(first, mesh.GetComponent<Renderer>().material.color);

        // The ball falls onto the stage, and the landing spawns the tapped animation as a child of
        // the stage.
        Assert.True(Engine.RunUntil(() => stage.GetComponentInChildren<StageTappedAnim>() != null, 100));
        var spawned = stage.GetComponentInChildren<StageTappedAnim>();
        var c = spawned.GetComponentInChildren<MeshRenderer>().material.color;
        Assert.NotEqual(first, colour.Color);
        // The spawned animation's mesh takes the stage's new colour; only r, g and b are compared.
        Assert.Equal((colour.Color.r, colour.Color.g, colour.Color.b), (c.r, c.g, c.b));
        Assert.True(Logged("Audio: one-shot Hit volume=1"));
        Engine.Step();
        // On the step after landing, the ball has an upward velocity from the bounce.
        Assert.True(body.velocity.y > 0);
        Engine.RunFrames(25);
        // The animation removes itself within 25 frames.
        Assert.True(spawned == null);

        Input.SetKey(KeyCode.D, true);
        Engine.RunFrames(10);
        Assert.True(body.velocity.x > 0 && body.velocity.z > 0);
        // Holding D gives the ball positive x and z velocity, and the stage has moved along x by
        // 0.6 to 0.8.
        Assert.InRange(stage.transform.position.x, 100.6f, 100.8f);
    }

    [Fact]
    public void ThePluginSamplesRun()
    {
        var basics = NewObject("Basics").AddComponent<Basics>();
        basics.cubeA = NewObject("CubeA").transform;
        basics.cubeB = NewObject("CubeB").transform;
        var target = NewObject("Target").transform;
        NewObject("Sequences").AddComponent<Sequences>().target = target;
        void At(int frames, float x, float y, float turn, float scaleY)
        {
            // Runs until the given frame, then checks the target's position, y turn and y scale.
            Engine.RunUntil(() => Time.frameCount >= frames);
            Assert.Equal(new Vector3(x, y, 0), target.position);
            Assert.Equal(turn, target.eulerAngles.y, 3);
            Assert.Equal(scaleY, target.localScale.y, 3);
        }
        At(50, 2, 2, 135, 1);
        Assert.Equal((new Vector3(-2, 2, 0), new Vector3(-2, 2, 0)), (basics.cubeA.position, basics.cubeB.position));
        At(100, 4, 2, 135, 0.2f);
        Assert.Equal((Vector3.zero, Vector3.zero), (basics.cubeA.position, basics.cubeB.position));
        At(200, 0, 0, 0, 1);
        At(300, 4, 2, 135, 0.2f);
        // Frames 100 and 300 show the same pose, as do 200 and 450.
        At(450, 0, 0, 0, 1);

        var font = new Font("Mono") { material = new Material("MonoFont") };
        // With its default SpawnType this bench spawns TextMeshPro objects; SpawnType 1 spawns
        // TextMesh objects using TheFont.
        NewObject("Bench0").AddComponent<Benchmark03>().NumberOfNPC = 2;
        var bench = NewObject("Bench1").AddComponent<Benchmark03>();
        bench.SpawnType = 1;
        bench.TheFont = font;
        bench.NumberOfNPC = 3;
        Engine.Step();
        Assert.Equal(2, CountLive<TextMeshPro>(t => t.text == "@"));
        // sharedMaterial is compared by reference. Reading renderer.material would have swapped in
        // an "(Instance)" copy, so the check also shows that nothing read it.
        Assert.Equal(3, CountLive<TextMesh>(t => t.text == "@" && t.font == font && t.GetComponent<Renderer>().sharedMaterial == font.material));
    }
}

/*
 * Plays rounds and checks how the ball, blocks, pickups, level, scenery and pause behave.
 * RoundTest is the base class: its accessors reach the round through GameController.Instance. Play
 * starts the game, seeds Random, clicks Start, dismisses the tips if they appear and waits for the
 * ball's value label. BlockAhead and PickupAhead copy the generator's prefabs and place them a
 * given distance ahead of the ball on z. Invincible lets a test keep the round going by switching
 * on the collision component's own flag.
 */
using UnityEngine;
using Xunit;
using State = GameController.GameState;

// Tests that play a round: the game started, Start clicked, the tips dismissed and the ball landed.
public abstract class RoundTest : GameTest
{
    protected static PlayerBase Ball => GameController.Instance.player;
    /// <summary>
    /// The accessors are read again on each use because a reload replaces GameController.Instance.
    /// </summary>
    protected static MainGameController Main => GameController.Instance.GetComponent<MainGameController>();
    protected static State GameState => GameController.Instance.State;
    protected static int Health => Ball.GetComponent<PlayerHealth>().health;
    protected static GameItemGenerator Generator => Object.FindObjectOfType<GameItemGenerator>();

    protected void Play()
    {
        StartGame();
        Engine.RunFrames(5);
        // The seed is set just before Start, so the round's random spawns repeat from run to run.
        Random.InitState(3);
        Host.Click("StartButton");
        Engine.Step();
        // The tips panel does not always appear, so Space is pressed only when it is present.
        if (Host.Find("TipsPanel(Clone)") != null)
        {
            Host.Press(KeyCode.Space);
        }
        // The PlayerValue label appears once the ball has landed, which is when the round really
        // begins.
        Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<PlayerValue>() != null, 200));
    }

    // The collision's own switch: every block breaks, so the round goes on.
    protected static void Invincible() => Ball.GetComponent<PlayerCollisionBlock>().invinceble = true;

    // A block of the generator's prefab, `ahead` in front of the ball at x.
    protected static Block BlockAhead(int value, float ahead = 3, float x = 0)
    {
        // A copy of the generator's own block prefab is used. Spawn then sets both its place and
        // its value, and can be called again to reuse the block.
        var block = Object.Instantiate(Generator.blockPrefab).GetComponent<Block>();
        block.Spawn(new Vector3(x, 0.5f, Ball.transform.position.z + ahead), value);
        return block;
    }

    protected static Pickup PickupAhead(float ahead = 3)
    {
        var pickup = Object.Instantiate(Generator.pickupPrefab).GetComponent<Pickup>();
        pickup.Spawn(new Vector3(0, 0.5f, Ball.transform.position.z + ahead));
        return pickup;
    }
}

public class RoundTests : RoundTest
{
    [Fact]
    public void ARoundRunsFromTheFirstLandingToABlockTheBallCannotBreak()
    {
        Play();
        var label = Object.FindObjectOfType<PlayerValue>();
        // The label shows the starting health of 10.
        Assert.Equal("10", label.GetComponentInChildren<TMPro.TextMeshPro>().text);
        Assert.True(Host.Find("Main Camera").GetComponent<TargetFollow>().enabled);
        var first = Object.FindObjectOfType<Block>();
        float firstZ = first.transform.position.z;
        // The first generated block lies more than 30 units ahead of the ball, so the pickups and
        // blocks placed 3 ahead are reached first.
        Assert.True(firstZ > Ball.transform.position.z + 30);
        var pickup = PickupAhead();
        Engine.RunFrames(30);
        // The pickup adds its value to the health. The next line checks its scale is back to the
        // prefab's after it was collected.
        Assert.Equal(10 + pickup.value, Health);
        Assert.Equal(Generator.pickupPrefab.transform.localScale, pickup.transform.localScale);
        var block = BlockAhead(2);
        Engine.RunFrames(30);
        // A block of 2 is smaller than the health, so it breaks: health drops by 2 to 8 plus the
        // pickup, and the score rises by 2.
        Assert.Equal((8 + pickup.value, 2), (Health, Main.gameHUD.Score));
        // The broken block is reused through Spawn with value 5, and its particles take the origin
        // colour for 5.
        block.Spawn(new Vector3(0, 0.5f, Ball.transform.position.z + 3), 5);
        Engine.RunFrames(30);
        Assert.Equal(ColorSet.GetOriginColor(5), block.GetComponentInChildren<ParticleSystem>().startColor);
        Assert.True(label.enabled);
        Assert.True(Engine.RunUntil(() => GameState == State.Over, 6000));
        Assert.False(Ball.gameObject.activeSelf);
        // The first block has moved further along z, so it was placed again ahead during the
        // round.
        Assert.True(first.transform.position.z > firstZ);
        Assert.Empty(Engine.Errors);
    }

    [Theory]
    [InlineData(10, 0, 10, State.Gaming)]
    [InlineData(15, 10, 10, State.Over)]
    public void ABlockTheHealthBreaksIsScoredOffTheHealthAndAnyOtherEndsTheRound(int value, int health, int score, State state)
    {
        Play();
        var block = BlockAhead(value);
        Engine.RunFrames(30);
        Assert.Equal((health, score, state), (Health, Main.gameHUD.Score, GameState));
        // The block's collider is turned off only when it breaks, so it stays on exactly in the
        // case where the round ended.
        Assert.Equal(state == State.Over, block.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void TheBallJumpsOncePerLandingBySpaceOrTap()
    {
        Play();
        Invincible();
        var body = Ball.GetComponent<Rigidbody>();
        Input.SetKey(KeyCode.Space, true);
        Engine.Step();
        // Holding Space makes one jump. On the next step the upward speed is lower, so holding the
        // key does not jump again.
        float up = body.velocity.y;
        Engine.Step();
        Assert.True(up > 0 && body.velocity.y < up);
        Input.SetKey(KeyCode.Space, false);
        // A vertical speed of exactly 0 marks the landing, after which a new jump is allowed.
        Assert.True(Engine.RunUntil(() => body.velocity.y == 0, 100));
        var at = new Vector2(500, 500);
        // A tap is a Began then an Ended touch, then no touches. It must make the ball jump as
        // Space does.
        Input.SetTouches(new Touch { position = at, phase = TouchPhase.Began });
        Engine.Step();
        Input.SetTouches(new Touch { position = at, phase = TouchPhase.Ended });
        Engine.Step();
        Input.SetTouches();
        Engine.Step();
        Assert.True(body.velocity.y > 0);
    }

    [Theory]
    [InlineData(KeyCode.A, -4.5f)]
    [InlineData(KeyCode.D, 4.5f)]
    [InlineData(KeyCode.None, 4.5f)]
    public void SteeringByKeyOrDragStopsAtTheWalls(KeyCode key, float edge)
    {
        Play();
        Invincible();
        Input.SetKey(key, true);
        float farthest = 0;
        for (int i = 0; i < 150; i++)
        {
            if (key == KeyCode.None)
            {
                Input.SetTouches(new Touch { position = new Vector2(500 + 20 * i, 500), deltaTime = 0.02f, phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved });
            }
            Engine.Step();
            farthest = Mathf.Max(farthest, Mathf.Abs(Ball.transform.position.x));
        }
        Assert.InRange(Mathf.Abs(Ball.transform.position.x - edge), 0f, 0.1f);
        // The ball ends within 0.1 of the wall, and its x never passed 4.5 on any step.
        Assert.True(farthest <= 4.5f);
    }

    [Fact]
    public void TheLevelAdvancesWithDistanceAndTheLastOneStays()
    {
        Play();
        Invincible();
        var levels = GameController.Instance.GetComponent<LevelConfig>().levels;
        for (int i = 0; i < levels.Length; i++)
        {
            // Short distances of 10, 20, 30 and so on are set, so the 500 steps cross several
            // levels.
            levels[i].levelDistance = 10 * (i + 1);
        }
        var seen = new System.Collections.Generic.List<int>();
        for (int i = 0; i < 500; i++)
        {
            Engine.Step();
            if (!seen.Contains(Level.currentLevel.levelIndex))
            {
                seen.Add(Level.currentLevel.levelIndex);
            }
        }
        // Only indexes 0, 1 and 2 are ever seen, so the last level stays once it is reached.
        Assert.Equal(new[] { 0, 1, 2 }, seen);
        float z = Ball.transform.position.z;
        Engine.RunFrames(50);
        // On the last level the ball covers between 11.5 and 12.5 units of z in 50 frames.
        Assert.InRange(Ball.transform.position.z - z, 11.5f, 12.5f);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheGroundMovesAheadTheSkyChangesAndBlocksTakeTheirValuesColour()
    {
        Play();
        Invincible();
        var tiles = Host.Find("Ground").GetComponentsInChildren<Ground>();
        // The blocks are placed 100 ahead at x 50 and 60, off the ball's path, so they only serve
        // to check colour.
        var low = BlockAhead(1, 100, 50).GetComponentInChildren<Renderer>();
        var high = BlockAhead(20, 100, 60).GetComponentInChildren<Renderer>();
        var day = RenderSettings.skybox.color;
        Engine.RunFrames(800);
        float z = Ball.transform.position.z;
        // After 800 frames every ground tile lies between 40 behind and 120 ahead of the ball, so
        // the tiles have been moved forward along with it.
        Assert.All(tiles, t => Assert.InRange(t.transform.position.z, z - 40, z + 120));
        // The sky has turned redder and less blue by more than 0.05 in each channel.
        Assert.True(RenderSettings.skybox.color.r > day.r + 0.05f && RenderSettings.skybox.color.b < day.b - 0.05f);
        Assert.True(Gap(low.material.color, ColorSet.GetOriginColor(1)) < 0.01f);
        // Blocks of value 1 and 20 must differ in colour by more than 0.3, summed over red, green
        // and blue.
        Assert.True(Gap(low.material.color, high.material.color) > 0.3f);
    }

    /// <summary>
    /// Gap adds up the absolute red, green and blue differences, ignoring alpha.
    /// </summary>
    static float Gap(Color a, Color b) => Mathf.Abs(a.r - b.r) + Mathf.Abs(a.g - b.g) + Mathf.Abs(a.b - b.b);

    [Fact]
    public void PauseStopsTimeOnceAndAFallReloadsTheScene()
    {
        Play();
        int paused = 0, resumed = 0;
        Game.Instance.onPaused += () => paused++;
        Game.Instance.onResumed += () => resumed++;
        // Each call is made twice, and the counters below must still reach only 1, so repeat calls
        // fire no events.
        Game.Instance.PauseGame();
        Game.Instance.PauseGame();
        float z = Ball.transform.position.z;
        Engine.RunFrames(20);
        // While paused the time scale is 0 and the ball does not move.
        Assert.Equal((0f, z), (Time.timeScale, Ball.transform.position.z));
        Game.Instance.ResumeGame();
        Game.Instance.ResumeGame();
        Engine.RunFrames(20);
        Assert.True(Time.timeScale == 1 && Ball.transform.position.z > z);
        Assert.Equal((1, 1), (paused, resumed));
        var round = GameController.Instance;
        // Dropping the ball to y -150 counts as a fall. After one step the old controller is
        // destroyed and a new one exists, so the scene was reloaded.
        Ball.transform.position = new Vector3(0, -150, z);
        Engine.Step();
        Assert.True(round == null && GameController.Instance != null);
    }
}

/*
 * Checks the example game by stepping the scene from Game.Build through the player loop, 0.02 s a
 * frame. Launch resets all engine state, seeds Random with 1, builds the scene and runs one
 * second, so each test starts from the same scene. Run, when given a key, presses it on every
 * frame, because input lasts a single frame. The engine state is static and shared, which is why
 * the assembly attribute turns off parallel tests.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of shared/jobs.md, through the example's scene.
public class JobTests
{
    static Game Launch(bool pooled = false)
    {
        PlayerLoop.Reset();
        UnityEngine.Random.InitState(1);
        Game game = Game.Build(pooled);
        Run(1);
        return game;
    }

    static void Run(float seconds, string key = null)
    {
        // Rounding makes the frame count exact despite float division, whether the quotient lands
        // just above or just below. For example, 2.1 s is 105 frames and 0.02 s is one frame.
        for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
        {
            if (key != null)
                Input.Press(key);
            PlayerLoop.Step(0.02f);
        }
    }

    /// <summary>
    /// Only objects in the scene count, so the Ground prefabs are never included.
    /// </summary>
    static GameObject[] Ground() => GameObject.FindGameObjectsWithTag("Ground");

    /// <summary>
    /// Keeps only copies that carry New_ChangePos, which leaves out start platforms and every
    /// platform of the pooled level.
    /// </summary>
    static New_ChangePos[] Blocks() => Ground().Select(o => o.GetComponent<New_ChangePos>()).Where(b => b != null).ToArray();

    [Fact]
    public void LaunchWaitsForSpaceAndAFallShowsTheHighScore()
    {
        // Loaded twice: the first scene's objects leave the game events with it.
        Launch();
        Game game = Launch();
        Assert.All(game.Texts, t => Assert.False(t.enabled));
        Assert.False(game.Runner.enabled);
        Assert.False(game.Ball.GetComponent<Renderer>().enabled);

        Run(0.02f, "space");
        Assert.True(game.Runner.enabled);
        Assert.True(game.Ball.GetComponent<Renderer>().enabled);
        Assert.Equal("0", game.Score.text);

        // Within ten seconds without jumps, the ball must fall far enough to end the run, and all
        // ground must be gone.
        Run(10);
        Assert.False(game.Runner.enabled);
        Assert.Empty(Ground());
        Assert.All(game.Texts, t => Assert.True(t.enabled));
        Assert.True(PlayerPrefs.GetInt("High Score") > 0);
        Assert.Equal(PlayerPrefs.GetInt("High Score").ToString(), game.Gui.scoreValue.text);

        Run(0.02f, "space");
        Assert.True(game.Runner.enabled);
        Assert.All(game.Texts, t => Assert.False(t.enabled));
    }

    [Fact]
    public void TheBallRollsScoresEachSecondAndIsPushedSidewaysWhenStuck()
    {
        Game game = Launch();
        // A touch that begins is held only for the first frame of the next Run; here it starts the
        // run as space would.
        Input.AddTouch(TouchPhase.Began);
        Run(2.1f);
        Assert.InRange(game.Ball.transform.position.z, 8, 8.5f);
        // Runner's static distanceTraveled must equal the ball's z exactly, not just closely.
        Assert.Equal(game.Ball.transform.position.z, Runner.distanceTraveled);
        Assert.Equal("2", game.Score.text);
        // x stays exactly 0 while the way ahead is clear.
        Assert.Equal(0, game.Ball.transform.position.x);

        // The block nudged up ahead stops a ball that does not jump.
        Run(1);
        Assert.NotEqual(0, game.Ball.transform.position.x);
    }

    [Fact]
    public void TheBallJumpsOnceFromTheGroundAndNotAgainInTheAir()
    {
        Game game = Launch();
        Rigidbody body = game.Ball.GetComponent<Rigidbody>();
        Run(0.02f, "space");
        Run(0.5f);
        // Half a second after the start, the ball must be on the ground, not rising.
        Assert.True(body.velocity.y < 0.5f);

        // A touch on the ground must give an upward speed above 3 within 0.1 s.
        Input.AddTouch(TouchPhase.Began);
        Run(0.1f);
        float rising = body.velocity.y;
        Assert.True(rising > 3);

        // Space held on every frame in the air must not push again: the upward speed has to drop
        // by more than 1 over these five frames.
        Run(0.1f, "space");
        Assert.True(body.velocity.y < rising - 1);
    }

    [Fact]
    public void GroupsFlyInAreNudgedNearTheBallAndCrumbleWhenPassed()
    {
        Launch();
        Run(0.02f, "space");
        Run(1.2f);
        New_ChangePos[] laidOut = Blocks();
        Assert.Equal(20, laidOut.Length);
        Assert.All(laidOut, b => Assert.Equal(b.NextPosition, b.transform.position));

        Run(1.3f);
        // Of the laid-out blocks with move type 1, the one nearest the start must end exactly one
        // unit above its laid-out position.
        New_ChangePos raised = laidOut.Where(b => b.Set_MoveType == 1).OrderBy(b => b.NextPosition.z).First();
        Assert.Equal(raised.NextPosition + Vector3.up, raised.transform.position);

        // Jumping all the way past the first group.
        float farthest = laidOut.Max(b => b.NextPosition.z);
        Run(3, "space");
        Assert.Contains(Blocks(), b => b.NextPosition.z > farthest);
        Assert.InRange(Blocks().Count(b => b.NextPosition.z < 14), 1, 4);
    }

    [Fact]
    public void ThePoolIsLaidOutAheadAndRecycledAsTheBallPasses()
    {
        Launch(pooled: true);
        // All twelve copies exist after launch but wait at z -100 until the run starts.
        Assert.Equal(12, Ground().Length);
        Assert.All(Ground(), p => Assert.Equal(-100, p.transform.position.z));

        Run(0.02f, "space");
        float[] layout = Ground().Select(p => p.transform.position.z).OrderBy(z => z).ToArray();
        // The first five platforms sit 3.05 apart from z 0. The comparer allows 1e-4 because the
        // positions are float sums.
        Assert.Equal(new[] { 0, 3.05f, 6.1f, 9.15f, 12.2f }, layout.Take(5), (a, b) => Math.Abs(a - b) < 1e-4);
        // The gaps ending at the seventh, eighth and ninth platforms must each be 5 to 6.
        Assert.All(new[] { 6, 7, 8 }, i => Assert.InRange(layout[i] - layout[i - 1], 5, 6));

        Run(3.5f);
        // After 3.5 s of rolling, the platform at z 0 must have moved on past the farthest first
        // position.
        Assert.DoesNotContain(Ground(), p => p.transform.position.z == 0);
        Assert.Contains(Ground(), p => p.transform.position.z > layout.Max());
        // The sixth platform, after the first wider gap, must stand about one unit above or below
        // 0.
        Transform gapped = Ground().Single(p => Math.Abs(p.transform.position.z - layout[5]) < 1e-4).transform;
        Assert.InRange(Math.Abs(gapped.position.y), 0.98f, 1.02f);

        // After a fall, the next start lays the same pool out again, the first five flat.
        Run(10);
        Run(0.02f, "space");
        Run(1);
        Assert.Equal(12, Ground().Length);
        Assert.All(Ground().OrderBy(p => p.transform.position.z).Take(5), p => Assert.Equal(0, p.transform.position.y));
    }

    [Fact]
    public void PoolHeightStepsStayBetweenMinYAndMaxY()
    {
        Game game = Launch(pooled: true);
        // The count is raised after launch and before the start. Each height may go 0.1 past its
        // bound.
        game.Pool.numberOfObjects = 200;
        Run(0.02f, "space");
        Assert.All(Ground(), p => Assert.InRange(p.transform.position.y, game.Pool.minY - 0.1f, game.Pool.maxY + 0.1f));
    }

    [Fact]
    public void TheCameraEasesAfterTheBallAtItsOwnHeight()
    {
        Game game = Launch();
        Run(0.02f, "space");
        Run(2);
        Vector3 camera = game.Camera.transform.position, ball = game.Ball.transform.position;
        Assert.Equal(5, camera.y);
        // The camera must trail 8.2 to 9 units behind the ball in z.
        Assert.InRange(camera.z, ball.z - 9, ball.z - 8.2f);
    }

    [Fact]
    public void TheSpawnerChainsACopyEachSecond()
    {
        Launch();
        Run(3);
        float[] chain = GameObject.FindGameObjectsWithTag("Scenery").Select(o => o.transform.position.z).ToArray();
        // An exact match in creation order: the start object at z 0, then one copy a second at z
        // 1, 2 and 3.
        Assert.Equal(new float[] { 0, 1, 2, 3 }, chain);
    }

    [Fact]
    public void SoundButtonsSwitchTheSourceAndTheImages()
    {
        Game game = Launch();
        Image on = game.Sound.SoundOn_btn.GetComponent<Image>(), off = game.Sound.SoundOff_btn.GetComponent<Image>();
        Assert.True(on.enabled && !off.enabled);
        game.Sound.SoundOff();
        Assert.False(game.Sound.GetComponent<AudioSource>().enabled);
        Assert.True(!on.enabled && off.enabled);
        game.Sound.SoundOn();
        Assert.True(game.Sound.GetComponent<AudioSource>().enabled);
        Assert.True(on.enabled && !off.enabled);
    }

    [Fact]
    public void TheInterstitialShowsAtLaunchAndAgainOnTheButton()
    {
        Game game = Launch();
        // Launch's first second has already shown the interstitial once.
        Assert.Equal("Show.", game.Ads.Error.text);
        PlayerPrefs.SetInt("TimeShowAds", 3);
        game.Ads.Error.text = "";
        game.Ads.ShowAds();
        Assert.Equal("Show.", game.Ads.Error.text);
        // Showing from the button must also set the TimeShowAds count back to 0.
        Assert.Equal(0, PlayerPrefs.GetInt("TimeShowAds"));
        game.Ads.Error.text = "";
        game.Ads.ShowAds();
        Assert.Equal("Show.", game.Ads.Error.text);
        game.Ads.Error.text = "";
        game.Ads.ShowBanner();
        Assert.Equal("Show.", game.Ads.Error.text);
    }
}

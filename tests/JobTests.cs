/*
 * End-to-end checks that build the whole scene for each test and drive it with button presses,
 * pointer positions and waits. They then read back texts, positions, pool state, velocities and
 * written files. The constructor resets FrameLoop's static state, moves into a new empty temporary
 * folder, builds the scene and runs one frame, so every script has had Awake. Parallel runs are
 * turned off assembly-wide because FrameLoop, Input and Time are static and shared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    readonly Scene scene;

    public JobTests()
    {
        FrameLoop.Clear();
        // The screenshot test expects exactly one folder under a relative "ScreenCaptures", so
        // each test starts in its own empty folder.
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
        scene = Scene.Build();
        FrameLoop.RunFrame();
    }

    /// <summary>
    /// The button counts as down only during this frame, since RunFrame clears pressed buttons at
    /// its end.
    /// </summary>
    static void Press(string button)
    {
        Input.PressButton(button);
        FrameLoop.RunFrame();
    }

    /// <summary>
    /// A name Scene never created makes Find return null and the read of text throw.
    /// </summary>
    string Text(string name)
    {
        return scene.texts.Find(t => t.gameObject.name == name).text;
    }

    [Fact]
    public void GameRoundLastsSixtySecondsAndRestartsFromTwoSecondsAfter()
    {
        Assert.EndsWith("Click to start", Text("Splash"));
        // Fire2 starts the round: the splash empties, and score and timer appear.
        Press("Fire2");
        Assert.Equal("", Text("Splash"));
        Assert.Equal("Score: 0", Text("Score"));
        Assert.Equal("Time remaining: 60.00", Text("Timer"));
        scene.game.UpdateScore(5f);
        // Run(60.1) runs 3005 frames of 0.02 s, just past the 60-second round. The end splash
        // shows the 5 added above, and score and timer are blanked.
        FrameLoop.Run(60.1f);
        Assert.Contains("Time up!\n\nYour score is 5. Congratulations!", Text("Splash"));
        Assert.Equal("", Text("Score"));
        Assert.Equal("", Text("Timer"));
        // A press right at the end is ignored. Only after 2 more seconds (100 frames) does Fire2
        // start a new round at score 0.
        Press("Fire2");
        Assert.Contains("Time up!", Text("Splash"));
        FrameLoop.Run(2f);
        Press("Fire2");
        Assert.Equal("", Text("Splash"));
        Assert.Equal("Score: 0", Text("Score"));
    }

    [Fact]
    public void LauncherLoadsChargesAndLaunchesPackages()
    {
        // The package the pool would give out now is the one the launcher is expected to load once
        // the round starts.
        var package = scene.packagePool.GetPooledObject();
        Press("Fire1");
        Assert.False(package.activeSelf);
        Press("Fire2");
        float mass = package.rigidbody2D.mass;
        Assert.Equal("Mass = " + mass + "kg\n", Text("Package Weight"));
        FrameLoop.Run(1f);
        HelperTests.Near(scene.packageLauncher.transform.position, package.transform.position, 2);
        // Fire1 begins a charge, and 9 frames (0.18 s) later a second Fire1 releases it. Output is
        // captured only around that release, since the stub's Debug.Log writes to standard output.
        Press("Fire1");
        FrameLoop.Run(0.18f);
        var next = scene.packagePool.GetPooledObject();
        var output = new StringWriter();
        var standardOutput = Console.Out;
        Console.SetOut(output);
        Press("Fire1");
        Console.SetOut(standardOutput);
        // One more frame lets the launch show: velocity x is 1.5 divided by the mass, and the next
        // package is loaded, with the weight text also showing the previous mass.
        FrameLoop.RunFrame();
        Assert.Contains("Finished, force = ", output.ToString());
        Assert.Equal(1.5f / mass, package.rigidbody2D.velocity.x, 2);
        Assert.True(next.activeSelf);
        Assert.Equal("Mass = " + next.rigidbody2D.mass + "kg\nPrevious mass = " + mass + "kg", Text("Package Weight"));
    }

    [Fact]
    public void BucketFollowsThePointerScoresItsPackagesAndBanksThem()
    {
        // Pointer (600,300) on the 800x600 screen is viewport (0.75,0.5), which the camera maps to
        // world (10/3,0). After a second the bucket is there.
        Input.mousePosition = new Vector3(600f, 300f);
        FrameLoop.Run(1f);
        HelperTests.Near(new Vector2(10f / 3f, 0f), scene.bucket.transform.position, 3);
        // Pointer (0,0) maps to world (-20/3,-5), yet the bucket is expected to stop at
        // (-2.5,-4.5).
        Input.mousePosition = new Vector3(0f, 0f);
        FrameLoop.Run(1f);
        HelperTests.Near(new Vector2(-2.5f, -4.5f), scene.bucket.transform.position, 3);
        Press("Fire2");
        FrameLoop.RunFrame();
        var packages = new List<GameObject>();
        // Two packages, masses 1 and 2 and widths 0.5 and 1, are placed on the bucket's centre one
        // frame apart, so the trigger sees both.
        for (int i = 1; i <= 2; i++)
        {
            var package = scene.packagePool.GetPooledObject();
            package.SetActive(true);
            package.transform.position = scene.bucket.transform.position;
            package.transform.localScale = new Vector3(0.5f * i, 1f);
            package.rigidbody2D.mass = i;
            packages.Add(package);
            FrameLoop.RunFrame();
        }
        Assert.Equal("Bucket score: 4.5 x 2 = 9", Text("Bucket Score"));
        // RunFrame(0.06) runs three fixed steps in one frame. The bucket score must hold through
        // it and through two short frames.
        FrameLoop.RunFrame(0.06f);
        Assert.Equal("Bucket score: 4.5 x 2 = 9", Text("Bucket Score"));
        FrameLoop.RunFrame(0.01f);
        FrameLoop.RunFrame(0.01f);
        Assert.Equal("Bucket score: 4.5 x 2 = 9", Text("Bucket Score"));
        // Fire2 mid-round banks the bucket: the game score takes the 9, and both packages become
        // inactive.
        Press("Fire2");
        FrameLoop.RunFrame(0.06f);
        Assert.Equal("Score: 9", Text("Score"));
        Assert.All(packages, p => Assert.False(p.activeSelf));
    }

    [Fact]
    public void PackageBelowTenIsDeactivatedAndHandedOutAgain()
    {
        var package = scene.packagePool.GetPooledObject();
        package.SetActive(true);
        package.rigidbody2D.isKinematic = false;
        package.transform.position = new Vector3(0f, -9.9f);
        // Falling from -9.9, the package has dropped 0.001962 x n(n+1) after n steps, which passes
        // 0.1 at step 7 of the 25 in Run(0.5). The test then expects it inactive and given out
        // first again.
        FrameLoop.Run(0.5f);
        Assert.False(package.activeSelf);
        Assert.Same(package, scene.packagePool.GetPooledObject());
    }

    [Fact]
    public void PoolGrowsByTwentyUntilItMayNotAndDisablesAtTheEndOfTheFrame()
    {
        var used = new List<GameObject>();
        // Forty requests, each made after the previous object was activated, must all return
        // different objects, so the pool has to grow.
        for (int i = 0; i < 40; i++)
        {
            var package = scene.packagePool.GetPooledObject();
            Assert.DoesNotContain(package, used);
            package.SetActive(true);
            used.Add(package);
        }
        scene.packagePool.willGrow = false;
        // With growth off and every object in use, the pool returns null.
        Assert.Null(scene.packagePool.GetPooledObject());
        // The objects stay active for the rest of the current frame and are inactive only after
        // the next RunFrame.
        scene.packagePool.SafeDisableAll();
        Assert.All(used, p => Assert.True(p.activeSelf));
        FrameLoop.RunFrame();
        Assert.All(used, p => Assert.False(p.activeSelf));
    }

    [Fact]
    public void ScreenCaptureSavesAPngEveryIntervalAndOnScreenshot()
    {
        // 1.6 s is 80 frames; by then one capture folder holds a single file, 0.png.
        FrameLoop.Run(1.6f);
        var folder = Directory.GetDirectories("ScreenCaptures").Single();
        Assert.Equal(new[] { "0.png" }, Directory.GetFiles(folder).Select(Path.GetFileName));
        // A Screenshot press plus 1.5 s more brings the count to three, and 2.png starts with the
        // PNG signature bytes.
        Press("Screenshot");
        FrameLoop.Run(1.5f);
        Assert.Equal(3, Directory.GetFiles(folder).Length);
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(Path.Combine(folder, "2.png")).Take(4));
    }

    [Theory]
    [InlineData(ForceMode.Force, 0.1f)]
    [InlineData(ForceMode.Acceleration, 0.2f)]
    [InlineData(ForceMode.Impulse, 5f)]
    [InlineData(ForceMode.VelocityChange, 10f)]
    public void AddForceInEachModeShowsInTheVelocityAfterOneStep(ForceMode mode, float velocity)
    {
        // With mass 2 and one 0.02 s step, a push of 10 along x gives different velocities by
        // mode: Force gives 10/2 x 0.02 = 0.1, Acceleration 10 x 0.02 = 0.2, Impulse 10/2 = 5 and
        // VelocityChange 10. Gravity acts only on y, so x shows the mode alone.
        var package = scene.packagePool.GetPooledObject();
        package.SetActive(true);
        package.rigidbody2D.isKinematic = false;
        package.rigidbody2D.mass = 2f;
        package.rigidbody2D.AddForce(10f, 0f, mode);
        FrameLoop.RunFrame();
        Assert.Equal(velocity, package.rigidbody2D.velocity.x, 4);
    }
}

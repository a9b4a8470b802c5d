/*
 * Drives scene features through the host and checks what they produce: a path drawn by touch in
 * top-down view, store drags that turn the model and tilt the camera, curve coin spacing,
 * end-of-run text and sprite fades, difficulty path picks, animator calls and singleton survival
 * across scene loads. Touches are given as world points and turned into screen pixels by
 * ScreenPoint, which repeats the camera's projection, so strokes can be laid along the track.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneryTests
{
    static PlayerController P() { return Runner.Player(); }

    /// <summary>The screen pixel where a world point shows through the main camera (the inverse of ScreenToWorldPoint).</summary>
    static Vector2 ScreenPoint(Vector3 world)
    {
        Camera camera = Camera.main;
        // Moving the point into camera space makes z its depth along the view axis, and that depth
        // sets the visible half height.
        Vector3 local = Quaternion.Inverse(camera.transform.rotation) * (world - camera.transform.position);
        // Field of view is the full vertical angle in degrees, so multiplying by PI/360 gives half
        // of it in radians; at 60 degrees and depth 10 the half height is about 5.77.
        float halfHeight = local.z * (float)System.Math.Tan(camera.fieldOfView * System.Math.PI / 360.0);
        float halfWidth = halfHeight * Screen.width / Screen.height;
        // Dividing by the half extents maps the view to -1..1, and (v + 1) / 2 times the screen
        // size turns that into pixels with the origin at the bottom left.
        return new Vector2((local.x / halfWidth + 1f) / 2f * Screen.width, (local.y / halfHeight + 1f) / 2f * Screen.height);
    }

    static void Touch(Host host, Vector3 world, string phase)
    {
        Vector2 p = ScreenPoint(world);
        // The invariant culture keeps the decimal point a dot; under a culture such as the German
        // one SaveTests sets, the numbers would be written with commas.
        host.Execute(string.Format(CultureInfo.InvariantCulture, "touch {0} {1} {2}", p.x, p.y, phase));
    }

    [Theory]
    [InlineData(-3f, 0)]
    [InlineData(-0.5f, 1)]
    [InlineData(2f, 2)]
    public void ADrawnPathIsFollowedAndEndsInTheNearestLane(float endX, int lane)
    {
        Host host = Runner.Start(obstacles: false);
        CameraSmoothFollow follow = Camera.main.GetComponent<CameraSmoothFollow>();
        Assert.True(host.Click("topDownButton"));
        Engine.RunSeconds(1.8f);
        Assert.True(follow.topDown);
        Assert.Equal(90f, Camera.main.transform.eulerAngles.x, 0);
        Vector3 start = P().transform.position;
        Touch(host, start, "began");
        // Six moved points 3 units apart in z slide x evenly toward endX, and the end point lies
        // 18 ahead, so the runner must cover at least 17 of it.
        for (int i = 1; i <= 6; i++) Touch(host, start + new Vector3((endX - start.x) * i / 6f, 0f, 3f * i), "moved");
        Touch(host, start + new Vector3(endX - start.x, 0f, 18f), "ended");
        // Waits up to 120 frames for the drawn trail object to go away before checking where the
        // runner ended.
        for (int frame = 0; frame < 120 && GameObject.Find("trailRenderer(Clone)") != null; frame++) Engine.RunFrame();
        Assert.Equal(lane, P().positionSelector);
        Assert.Equal(Runner.LaneX[lane], P().transform.position.x, 1);
        Assert.True(P().transform.position.z >= start.z + 17f);
        Engine.RunSeconds(2.5f);
        Assert.False(follow.topDown);
        Assert.Equal(30f, Camera.main.transform.eulerAngles.x, 0);
    }

    static float PivotTilt() { return GameObject.Find("cameraPivot").transform.localEulerAngles.x; }

    static float ModelTurn() { return GameObject.Find("playerModel").transform.localEulerAngles.y; }

    [Fact]
    public void TheStoreButtonOpensTheModelThatTurnsWithADragAndEasesToAStop()
    {
        Host host = Play.Menu();
        host.Click("shopButton");
        Assert.True(host.Click("ToStore"));
        Assert.Equal(3, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Engine.RunFrame();
        host.Execute("press touchArea");
        host.Execute("touch 500 960 began");
        for (int x = 520; x <= 600; x += 20) host.Execute("touch " + x + " 960 moved");
        host.Execute("release touchArea");
        // A 100 pixel drag to the right turns the model to a wrapped negative angle, between 180
        // and 359 in localEulerAngles. It keeps turning the same way after release, has settled
        // 3.5 seconds later, and the tilt stays at its resting 10 degrees.
        float turned = ModelTurn();
        Assert.True(turned > 180f && turned < 359f);
        Engine.RunSeconds(0.5f);
        float later = ModelTurn();
        Assert.True(later < turned);
        Engine.RunSeconds(3f);
        float still = ModelTurn();
        Engine.RunSeconds(0.5f);
        Assert.Equal(still, ModelTurn(), 1);
        Assert.Equal(10f, PivotTilt(), 1);
    }

    [Fact]
    public void VerticalDragsTiltTheCameraNoFurtherThanItsLimits()
    {
        Host host = Play.Menu();
        host.Click("shopButton");
        host.Click("ToStore");
        Engine.RunFrame();
        host.Execute("press touchArea");
        host.Execute("touch 540 960 began");
        host.Execute("touch 540 900 moved");
        // A 60 pixel drag down raises the tilt from 10 to 16; dragging on to the bottom stops it
        // at 55, and dragging up past the start stops it at 10.
        Assert.Equal(16f, PivotTilt(), 1);
        for (int y = 800; y >= 0; y -= 100) host.Execute("touch 540 " + y + " moved");
        Assert.Equal(55f, PivotTilt(), 1);
        for (int y = 100; y <= 1900; y += 100) host.Execute("touch 540 " + y + " moved");
        Assert.Equal(10f, PivotTilt(), 1);
        host.Execute("release touchArea");
    }

    /// <summary>The point at a distance along the polyline, worked out here on its own.</summary>
    static Vector3 Along(Vector3[] points, float distance)
    {
        // Subtracts each segment length until the remaining distance falls inside one, then
        // interpolates within it; a distance past the end gives the last point.
        for (int i = 1; i < points.Length; i++)
        {
            float segment = Vector3.Distance(points[i - 1], points[i]);
            if (distance <= segment) return points[i - 1] + (points[i] - points[i - 1]) * (distance / segment);
            distance -= segment;
        }
        return points[points.Length - 1];
    }

    [Fact]
    public void TheCurveCoinsStandEvenlyAlongItAndFollowTheCount()
    {
        Play.Menu();
        curveScript curve = GameObject.Find("CoinCurve").GetComponent<curveScript>();
        // The expected positions treat the scene curve as two straight segments through these
        // points, each sqrt(3*3 + 10*10), about 10.44, long.
        Vector3[] points = { new Vector3(8f, 1f, 20f), new Vector3(8f, 4f, 30f), new Vector3(8f, 1f, 40f) };
        float length = 2f * Vector3.Distance(points[0], points[1]);
        foreach (int count in new[] { 5, 3 })
        {
            curve.count = count;
            Engine.RunFrame();
            Transform coins = curve.parent.transform;
            Assert.Equal(count, coins.childCount);
            for (int i = 0; i < count; i++)
                Assert.True(Vector3.Distance(Along(points, length * (i + 1) / (count + 1)), coins.GetChild(i).position) < 0.01f);
        }
        curve.count = 0;
        Engine.RunFrame();
        Assert.Equal(0, curve.parent.transform.childCount);
    }

    [Fact]
    public void TheTapToContinueTextFadesInThenPulsesAndASpriteFadesOut()
    {
        Host host = Runner.Start(obstacles: false);
        Runner.Crash(host);
        for (int frame = 0; frame < 600 && GameObject.Find("highScorePanel") == null; frame++) Engine.RunFrame();
        Text tap = GameObject.Find("tapToContinueText").GetComponent<Text>();
        Assert.True(tap.color.a < 0.1f);
        Assert.False(tap.raycastTarget);
        Engine.RunSeconds(1.2f);
        Assert.Equal(1f, tap.color.a);
        Assert.True(tap.raycastTarget);
        Engine.RunSeconds(0.5f);
        Assert.True(tap.transform.localScale.x > 1.2f);

        GameObject sprite = GameObject.Find("screenFade");
        // An alpha of 0.5 after 0.25 seconds and 0 after 0.75 fit a fall of 2 per second from
        // opaque, after which the script has turned itself off.
        sprite.GetComponent<FadeInOutScript>().StartFade(0f, 2f);
        Engine.RunSeconds(0.25f);
        Assert.Equal(0.5f, sprite.GetComponent<SpriteRenderer>().color.a, 1);
        Engine.RunSeconds(0.5f);
        Assert.Equal(0f, sprite.GetComponent<SpriteRenderer>().color.a);
        Assert.False(sprite.GetComponent<FadeInOutScript>().enabled);
    }

    [Fact]
    public void EveryPathOfATierCanBePickedAndTheTierStopsAtTheLast()
    {
        Play.Menu();
        DifficultyManager difficulty = GameObject.Find("DifficultyManager").GetComponent<DifficultyManager>();
        for (int tier = 0; tier < 3; tier++)
        {
            HashSet<string> normal = new HashSet<string>(), switching = new HashSet<string>();
            // If each of the three paths were equally likely, the chance of any one missing from
            // 100 draws would be about 3 * (2/3)^100.
            for (int i = 0; i < 100; i++)
            {
                normal.Add(difficulty.GetNormalDiffPath().name);
                switching.Add(difficulty.GetLaneSwitchDiffPath().name);
            }
            Assert.Equal(new HashSet<string> { "NormalTier" + tier + "Path0", "NormalTier" + tier + "Path1", "NormalTier" + tier + "Path2" }, normal);
            Assert.Equal(new HashSet<string> { "LaneSwitchTier" + tier + "Path0", "LaneSwitchTier" + tier + "Path1", "LaneSwitchTier" + tier + "Path2" }, switching);
            difficulty.ChangeDifficulty();
        }
        // This is the fourth ChangeDifficulty call from tier 0, and the level stays at 2.
        difficulty.ChangeDifficulty();
        Assert.Equal(2, difficulty.currentDifficulty);
    }

    [Fact]
    public void TheAnimationManagerDrivesTheRunnersAnimator()
    {
        Play.Menu();
        AnimationManager animations = P().animationScript;
        Animator animator = P().GetComponent<Animator>();
        animations.PlayAnimation(animator, "state", 3, 0.5f);
        Assert.Equal(3, animator.GetInteger("state"));
        Assert.Equal(0.5f, animator.speed);
        animations.SetTrigger(animator, "jump");
        Assert.Equal("jump", animator.lastTrigger);
        animations.PauseAnimation(animator);
        Assert.Equal(0f, animator.speed);
        // Resuming sets the speed to 1, not the earlier 0.5, and leaves the integer parameter as
        // it was.
        animations.ResumeAnimation(animator);
        Assert.True(animator.enabled);
        Assert.Equal(1f, animator.speed);
        Assert.Equal(3, animator.GetInteger("state"));
    }

    [Fact]
    public void PersistentSingletonsKeepTheirFirstInstanceAcrossSceneLoads()
    {
        Play.FreshSave();
        PlayerPrefs.SetInt("ShowComic", 1);
        SoundAndMusic.instance = null;
        Play.Start(0);
        SoundAndMusic first = SoundAndMusic.instance;
        Engine.RunSeconds(2.5f);
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.Same(first, SoundAndMusic.instance);
        // Unity's bool conversion on an Object is false once it is destroyed, so this checks that
        // the kept instance is still alive.
        Assert.True(first);
        Assert.Single(System.Array.FindAll(Engine.RootObjects(), go => go.name == "SoundAndMusic"));
        RateUsController rate = RateUsController.instance;
        // Scene 1 is loaded a second time and two frames pass before the roots are counted, so a
        // second copy of either object would show up as an extra root.
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
        Engine.RunFrame();
        Engine.RunFrame();
        Assert.Same(rate, RateUsController.instance);
        Assert.Single(System.Array.FindAll(Engine.RootObjects(), go => go.name == "RateUsManager"));
        Assert.Single(System.Array.FindAll(Engine.RootObjects(), go => go.name == "SoundAndMusic"));
    }
}

/*
 * Drives each of the example's scripts in the scene SampleScene.Build loads: the debug panel's
 * animator buttons and move targets, panel and button slides, camera fades, the end-game event,
 * the cone's outline and queries, the corner store, the cone texture and the exclamation mark.
 * Tests may add objects inside the Scene.Load callback so they exist when the scripts start. They
 * then advance time with Scene.RunFrames and check the result. GUILayout.Click presses a button
 * under a heading, and its effect is checked one frame later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The scene is global, as in Unity: tests reset it and run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each thing the scripts do, through them in the scene the example loads.
/// </summary>
public class JobTests
{
    public JobTests()
    {
        Scene.Clear();
    }

    /// <summary>
    /// Two vectors count as near when the squared distance is below 0.0001, that is, closer than
    /// 0.01 units; the message shows both.
    /// </summary>
    internal static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).sqrMagnitude < 0.0001f, "expected " + expected + ", got " + actual);
    }

    private static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    [Fact]
    public void DebugPanelSetsAnimatorParameters()
    {
        Scene.Load(SampleScene.Build);
        Animator player = Find<Animator>("Player");
        Animator enemy = Find<Animator>("Troll_Full");
        // Each row gives a heading, a button, an animator, a parameter and the value expected
        // after one frame. The order matters, because each Dont row undoes the row before it.
        var clicks = new[]
        {
            ("Enemy:", "Move", enemy, "move", true),
            ("Enemy:", "Dont Move", enemy, "move", false),
            ("Player:", "Move", player, "move", true),
            ("Player:", "Dont Move", player, "move", false),
            ("Player:", "Down", player, "down", true),
            ("Player:", "Dont down", player, "down", false),
            ("Player:", "Get", player, "get", true),
            ("Player:", "Win", player, "win", true),
            ("Player:", "Lose", player, "lose", true),
            ("Enemy:", "Lose", enemy, "check", true),
        };

        foreach (var (heading, button, animator, parameter, value) in clicks)
        {
            GUILayout.Click(heading, button);
            Scene.RunFrames(1);
            Assert.Equal(value, animator.GetBool(parameter));
            // A Move press must leave the other agent's move flag false.
            if (button == "Move")
                Assert.False((animator == enemy ? player : enemy).GetBool("move"));
        }
        // The enemy's Lose button set check, and its lose flag stays false.
        Assert.False(enemy.GetBool("lose"));

        Scene.Clear();
        // With no object named Player, loading the scene throws, so the example needs that name at
        // load.
        Assert.Throws<NullReferenceException>(() => Scene.Load(() =>
        {
            SampleScene.Build();
            GameObject.Find("Player").name = "Hero";
        }));
    }

    [Fact]
    public void DebugPanelSendsAgentsToItsPoints()
    {
        Scene.Load(SampleScene.Build);
        AnimationTest panel = Find<AnimationTest>("DebugPanel");
        var points = new[]
        {
            ("Player point 1", "Player", panel.playerPoint1),
            ("Player point 2", "Player", panel.playerPoint2),
            ("Enemy point 1", "Troll_Full", panel.enemyPoint1),
            ("Enemy point 2", "Troll_Full", panel.enemyPoint2),
        };

        foreach (var (button, agent, point) in points)
        {
            GUILayout.Click("Go to:", button);
            Scene.RunFrames(1);
            // Each button sets its agent's NavMeshAgent destination to the panel's matching point.
            AssertNear(point, Find<NavMeshAgent>(agent).destination);
        }
    }

    [Fact]
    public void PanelSlidesBackOneSecondAfterStartAndOutAgain()
    {
        Transform lower = null;
        Scene.Load(() =>
        {
            SampleScene.Build();
            // This panel is given a 50-high rect during load. It starts 100 below where it ends,
            // at y -100.
            lower = new GameObject("Lower panel").transform;
            lower.gameObject.AddComponent<RectTransform>().rect = new Rect(0, 0, 200, 50);
            lower.gameObject.AddComponent<AnimationUp>();
        });
        Transform panel = GameObject.Find("Panel").transform;
        // Right after load, both panels sit at their start positions.
        AssertNear(new Vector3(400, 500, 0), panel.position);
        AssertNear(new Vector3(0, -100, 0), lower.position);

        Scene.RunFrames(50);
        // After 50 frames the Panel has not yet moved: the slide waits.
        AssertNear(new Vector3(400, 500, 0), panel.position);
        Scene.RunFrames(32);
        // 32 more frames finish both slides: the Panel comes down to y 300 and the lower panel up
        // to 0.
        AssertNear(new Vector3(400, 300, 0), panel.position);
        AssertNear(new Vector3(), lower.position);

        panel.GetComponent<AnimationUp>().animationOut();
        Scene.RunFrames(32);
        // animationOut takes the Panel back to y 500 within 32 frames.
        AssertNear(new Vector3(400, 500, 0), panel.position);
    }

    [Fact]
    public void ButtonSlidesInAndOutByItsHeight()
    {
        ButtonAnimation right = null;
        Scene.Load(() =>
        {
            SampleScene.Build();
            GameObject other = new GameObject("Right button");
            // The rect is 30 high and 160 wide, and the button starts 30 along x from where it
            // slides to, so the slide distance follows the height.
            other.AddComponent<RectTransform>().rect = new Rect(0, 0, 160, 30);
            right = other.AddComponent<ButtonAnimation>();
        });
        ButtonAnimation left = Find<ButtonAnimation>("Button");
        AssertNear(new Vector3(370, 100, 0), left.transform.position);
        // The two buttons start on opposite sides of their end points, so they slide in opposite
        // directions along x.
        AssertNear(new Vector3(30, 0, 0), right.transform.position);

        left.animationIn();
        right.animationIn();
        Scene.RunFrames(32);
        AssertNear(new Vector3(400, 100, 0), left.transform.position);
        AssertNear(new Vector3(), right.transform.position);

        left.animationOut();
        Scene.RunFrames(32);
        // animationOut returns the button to its start.
        AssertNear(new Vector3(370, 100, 0), left.transform.position);
    }

    [Fact]
    public void CameraFadesInAtStartAndOutTwoSecondsAfterTheEndOfTheGame()
    {
        Scene.Load(SampleScene.Build);
        Scene.RunFrames(1);
        // After one frame the overlay's alpha is 0.5.
        Assert.Equal(0.5f, SampleScene.OverlayAlpha());
        Scene.RunFrames(60);
        // 60 more frames fade it to clear.
        Assert.Equal(0f, SampleScene.OverlayAlpha());

        // At z 3 the player stands in the cone, in front of the wall's face at z 4, which ends the
        // game.
        GameObject.Find("Player").transform.position = new Vector3(0, 0, 3);
        Scene.RunFrames(100);
        // For 100 frames after that the overlay stays clear, as the fade out waits.
        Assert.Equal(0f, SampleScene.OverlayAlpha());
        Scene.RunFrames(60);
        // 60 more frames bring the overlay back to 0.5.
        Assert.Equal(0.5f, SampleScene.OverlayAlpha(), 4);
    }

    [Fact]
    public void DisabledCameraFadeDoesNotReactToTheEndOfTheGame()
    {
        Scene.Load(SampleScene.Build);
        // 61 frames let the opening fade finish, as in the test above.
        Scene.RunFrames(61);
        Find<CameraFadeIn>("Main Camera").enabled = false;

        GameObject.Find("Player").transform.position = new Vector3(0, 0, 3);
        // 200 frames is longer than the 160 the enabled fade needs, yet the overlay stays clear.
        Scene.RunFrames(200);
        Assert.Equal(0f, SampleScene.OverlayAlpha());
    }

    [Fact]
    public void EndGameEventComesOnceWhenThePlayerComesIntoView()
    {
        int raised = 0;
        EventHandler count = (sender, args) => ++raised;
        // The event is static, so the handler is removed in finally, or it would keep counting in
        // later tests.
        DetectSample.EndGameEvent += count;
        try
        {
            Scene.Load(SampleScene.Build);
            Transform player = GameObject.Find("Player").transform;
            Scene.RunFrames(10);
            // At z 8 the player is behind the wall, so no event is raised.
            player.position = new Vector3(0, 0, 8);
            Scene.RunFrames(10);
            Assert.Equal(0, raised);

            player.position = new Vector3(0, 0, 3);
            Scene.RunFrames(10);
            player.position = new Vector3(0, 0, -5);
            Scene.RunFrames(10);
            player.position = new Vector3(0, 0, 3);
            Scene.RunFrames(10);
            // Coming into view, leaving behind the eye and coming back raises the event only once.
            Assert.Equal(1, raised);
        }
        finally
        {
            DetectSample.EndGameEvent -= count;
        }
    }

    [Fact]
    public void ConeIsRebuiltEveryThirdFrameAsAFanCutShortByTheWall()
    {
        Scene.Load(SampleScene.Build);
        FieldOfView fieldOfView = Find<FieldOfView>("FieldOfView");
        // Three frames give the first build of the cone.
        Scene.RunFrames(3);
        Vector3[] outline = SampleScene.Outline(fieldOfView);

        AssertNear(new Vector3(), outline[0]);
        // The cone's edges lie at ±45 degrees at radius 10, and 10·cos 45° = 7.0711; the first and
        // last points are the eye's local origin.
        AssertNear(new Vector3(-7.0711f, 0, 7.0711f), outline[1]);
        AssertNear(new Vector3(7.0711f, 0, 7.0711f), outline[outline.Length - 2]);
        AssertNear(new Vector3(), outline[outline.Length - 1]);
        // Interior points rise strictly in angle from left to right. Those within x ±1 stop at the
        // wall's face at z 4; the rest reach the full radius.
        for (int i = 1; i < outline.Length - 2; ++i)
        {
            Assert.True(Math.Atan2(outline[i].x, outline[i].z) < Math.Atan2(outline[i + 1].x, outline[i + 1].z));
            if (Math.Abs(outline[i].x) <= 1.001f)
                Assert.Equal(4f, outline[i].z, 3);
            else
                Assert.Equal(10f, outline[i].magnitude, 3);
        }
        // Leaving out the origin at both ends, exactly three points lie on the wall: its corners
        // at ±1 and the centre.
        Assert.Equal(new[] { -1f, 0f, 1f }, outline.Where(v => v.z < 5).Skip(1).SkipLast(1).Select(v => (float)Math.Round(v.x, 3)));

        fieldOfView.transform.position = new Vector3(0, 1.9f, 1);
        Scene.RunFrames(2);
        // After two frames the outline still shows the face 4 ahead, as built before the move.
        Assert.Contains(SampleScene.Outline(fieldOfView), v => Math.Abs(v.z - 4) < 0.001f && v.x == 0);
        Scene.RunFrames(1);
        // The third frame rebuilds the outline, and the face is now 3 ahead.
        Assert.Contains(SampleScene.Outline(fieldOfView), v => Math.Abs(v.z - 3) < 0.001f && v.x == 0);
    }

    [Fact]
    public void PointIsInViewInFrontWithinTheConeAndNotBehindTheWall()
    {
        Scene.Load(SampleScene.Build);
        FieldOfView fieldOfView = Find<FieldOfView>("FieldOfView");
        Scene.RunFrames(3);

        // In order: in front of the wall; beside it inside the cone; behind it; in its shadow;
        // beyond the 45-degree edge; past radius 10.
        Assert.True(fieldOfView.IsPositionInFieldOfView(new Vector3(0, 0, 3)));
        Assert.True(fieldOfView.IsPositionInFieldOfView(new Vector3(1.5f, 0, 5)));
        Assert.False(fieldOfView.IsPositionInFieldOfView(new Vector3(0, 0, 8)));
        Assert.False(fieldOfView.IsPositionInFieldOfView(new Vector3(1.3f, 0, 6.5f)));
        Assert.False(fieldOfView.IsPositionInFieldOfView(new Vector3(8, 0, 1)));
        Assert.False(fieldOfView.IsPositionInFieldOfView(new Vector3(0, 0, 11)));

        // Queries between rebuilds leave the outline as it was built.
        List<Vector3> outline = (List<Vector3>)typeof(FieldOfView).GetField("fieldOfViewVertex",
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(fieldOfView);
        int outlineCount = outline.Count;
        fieldOfView.IsPositionInFieldOfView(new Vector3(0, 0, 3));
        Assert.Equal(outlineCount, outline.Count);

        // Without the corner pass the outline cuts across the wall's shadow; the ray still finds the wall.
        fieldOfView.forMobile = true;
        Scene.RunFrames(3);
        Assert.False(fieldOfView.IsPositionInFieldOfView(new Vector3(1.2f, 0.5f, 5.8f)));

        Assert.True(fieldOfView.IsPositionInFieldOfView(new Vector3(0, 0, 3), -2, 0));
        Assert.False(fieldOfView.IsPositionInFieldOfView(new Vector3(0, 0, 3), -1.5f, 0));
        Assert.False(fieldOfView.IsPositionInFieldOfView(new Vector3(0, 0, 3), -3, -2));

        // With radius 10 and a 90-degree angle, (3,5) lies about 31 degrees off forward and (5,3)
        // about 59; (0,11) is out of reach.
        Assert.True(fieldOfView.IsInSector(new Vector3(3, 1.9f, 5), 10, 90));
        Assert.False(fieldOfView.IsInSector(new Vector3(5, 1.9f, 3), 10, 90));
        Assert.False(fieldOfView.IsInSector(new Vector3(0, 1.9f, 11), 10, 90));
    }

    [Fact]
    public void CornerStoreHoldsEveryTaggedObstacle()
    {
        Scene.Load(() =>
        {
            SampleScene.Build();
            SampleScene.Obstacle("Rock", "MapCollisionObject", new Vector3(-20, 1, 0), new Vector3(2, 2, 2));
            // A map obstacle and a dynamic obstacle are added beside the example's wall.
            SampleScene.Obstacle("Crate", "DynamicCollisionObject", new Vector3(20, 1, 0), new Vector3(2, 2, 2));
        });
        Scene.RunFrames(1);
        VertexDBForFieldOfView store = Find<VertexDBForFieldOfView>("VertexDBForFieldOfView");

        // The wall and the rock give the eight corners of 2-unit cubes around their centres.
        Assert.Equal(Corners(new Vector3(0, 1, 5)), Sorted(store.GetPositionListByGameobject(GameObject.Find("Wall"))));
        Assert.Equal(Corners(new Vector3(-20, 1, 0)), Sorted(store.GetPositionListByGameobject(GameObject.Find("Rock"))));
        // The crate's corners sit around the origin, not its place at x 20.
        Assert.Equal(Corners(new Vector3()), Sorted(store.GetPositionListByGameobject(GameObject.Find("Crate"))));

        store.GetPositionListByGameobject(GameObject.Find("Wall")).Clear();
        // Clearing the returned list leaves the store still giving eight corners.
        Assert.Equal(8, store.GetPositionListByGameobject(GameObject.Find("Wall")).Count);
        // An object the store does not hold throws KeyNotFoundException rather than giving an
        // empty list.
        Assert.Throws<KeyNotFoundException>(() => store.GetPositionListByGameobject(GameObject.Find("Player")));
    }

    /// <summary>
    /// The eight corners are the centre plus each combination of ±1 on the three axes.
    /// </summary>
    private static IEnumerable<string> Corners(Vector3 center)
    {
        List<Vector3> corners = new List<Vector3>();
        foreach (int x in new[] { -1, 1 })
            foreach (int y in new[] { -1, 1 })
                foreach (int z in new[] { -1, 1 })
                    corners.Add(center + new Vector3(x, y, z));
        return Sorted(corners);
    }

    private static IEnumerable<string> Sorted(List<Vector3> points)
    {
        // Comparing sorted ToString texts makes the order of the corners not matter.
        return points.Select(v => v.ToString()).OrderBy(s => s).ToArray();
    }

    [Fact]
    public void ConeTextureGoesOnItsMaterial()
    {
        Scene.Load(SampleScene.Build);
        FieldOfView fieldOfView = Find<FieldOfView>("FieldOfView");
        Scene.RunFrames(1);
        Texture texture = new Texture();
        fieldOfView.SetTexture(texture);
        // The material holds the very texture passed in.
        Assert.Same(texture, fieldOfView.renderer.material.mainTexture);
    }

    [Fact]
    public void ExclamationMarkFacesTheCameraAndPopsOnceUntilInitScale()
    {
        Scene.Load(SampleScene.Build);
        ScaleEventForExclamationMark mark = Find<ScaleEventForExclamationMark>("ExclamationMark");
        foreach (Vector3 position in new[] { new Vector3(0, 3, 8), new Vector3(5, 0, 0) })
        {
            mark.transform.position = position;
            Scene.RunFrames(1);
            Vector3 toCamera = (Camera.main.transform.position - position).normalized;
            // At each position, after a frame the mark's forward is the direction to the camera
            // turned -90 degrees about x.
            AssertNear(Quaternion.AngleAxis(-90, Vector3.right) * toCamera, mark.transform.forward);
        }

        mark.ScaleAction();
        // ScaleAction first sets y and z to 0 at once, while x is already 10.
        AssertNear(new Vector3(10, 0, 0), mark.transform.localScale);
        float highest = 0;
        for (int i = 0; i < 300; ++i)
        {
            Scene.RunFrames(1);
            highest = Math.Max(highest, mark.transform.localScale.y);
        }
        Assert.True(highest > 10, "the elastic pop overshoots");
        // Over 300 frames y goes above 10 and then settles at 10, the overshoot of the elastic
        // ease.
        AssertNear(new Vector3(10, 10, 10), mark.transform.localScale);

        mark.ScaleAction();
        Scene.RunFrames(1);
        // A second ScaleAction without InitScale leaves the scale full, with no drop back to
        // (10,0,0).
        AssertNear(new Vector3(10, 10, 10), mark.transform.localScale);

        mark.InitScale();
        mark.ScaleAction();
        Scene.RunFrames(300);
        // After InitScale, ScaleAction runs again and ends at full scale.
        AssertNear(new Vector3(10, 10, 10), mark.transform.localScale);
    }
}

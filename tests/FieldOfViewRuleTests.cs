/*
 * Checks the rules the view cone rests on, using a cone built by ConeWith or the full example
 * scene. Each test starts from an empty scene, advances time with Scene.RunFrames and reads the
 * built outline through SampleScene.Outline. The points it checks are worked out from obstacle
 * sizes: a 2-unit crate or wall centred at z 5 has its near face at z 4.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the view cone rests on: obstacles met where they stand, the mobile and eye settings,
/// the clamps, and the helper's sweep.
/// </summary>
public class FieldOfViewRuleTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so clearing here gives every test an empty global
    /// scene.
    /// </summary>
    public FieldOfViewRuleTests()
    {
        Scene.Clear();
    }

    /// <summary>
    /// The example's cone under a main camera, with setUp's changes and obstacles before Awake.
    /// </summary>
    private static FieldOfView ConeWith(Action<FieldOfView> setUp)
    {
        // This is set inside the callback, which Scene.Load runs before returning, so it is filled
        // in by the time it is returned.
        FieldOfView fieldOfView = null;
        Scene.Load(() =>
        {
            // The camera is tagged MainCamera so that Camera.main finds it.
            new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            fieldOfView = SampleScene.Cone();
            setUp(fieldOfView);
        });
        return fieldOfView;
    }

    [Fact]
    public void MovedDynamicObstacleIsMetWhereItNowStands()
    {
        GameObject crate = null;
        FieldOfView fieldOfView = ConeWith(cone =>
            crate = SampleScene.Obstacle("Crate", "DynamicCollisionObject", new Vector3(0, 1, 5), new Vector3(2, 2, 2)));
        // One frame lets the scene take the crate where it first stands, centred at z 5.
        Scene.RunFrames(1);
        crate.transform.position = new Vector3(0, 1, 7);
        // Two more frames make three, the frame on which the cone is rebuilt.
        Scene.RunFrames(2);

        Vector3[] outline = SampleScene.Outline(fieldOfView);
        // The crate now spans z 6 to 8, so its near face shows as points at x -1, 0 and 1 at z 6;
        // corners left at the old place would put the face at z 4.
        Assert.Equal(new[] { -1f, 0f, 1f }, outline.Where(v => Math.Abs(v.z - 6) < 0.001f).Select(v => (float)Math.Round(v.x, 3)));
    }

    [Fact]
    public void ForMobileSkipsTheCornerPass()
    {
        Scene.Load(SampleScene.Build);
        FieldOfView fieldOfView = GameObject.Find("FieldOfView").GetComponent<FieldOfView>();
        fieldOfView.forMobile = true;
        Scene.RunFrames(3);

        Vector3[] outline = SampleScene.Outline(fieldOfView);
        // Without the corner pass, the point count depends on the detail level alone in this
        // scene.
        Assert.Equal(2 * fieldOfView.fieldOfViewDetailLevel + 5, outline.Length);
        // On the wall's face at z 4, only sweep rays land, at x ±0.527, and none at the corners
        // ±1.
        Assert.Equal(new[] { -0.527f, 0f, 0.527f }, outline.Where(v => Math.Abs(v.z - 4) < 0.001f).Select(v => (float)Math.Round(v.x, 3)));
    }

    [Fact]
    public void EyeIsLoweredUnlessTaggedViewUp()
    {
        foreach (string tag in new[] { "Untagged", "ViewUp" })
        {
            // This is cleared on each pass, or the first pass's cone and kerb would stay in the
            // scene.
            Scene.Clear();
            FieldOfView fieldOfView = ConeWith(cone =>
            {
                cone.gameObject.tag = tag;
                SampleScene.Obstacle("Kerb", "StaticCollisionObject", new Vector3(0, 0, 5), new Vector3(2, 1, 2));
            });
            Scene.RunFrames(3);

            Vector3[] outline = SampleScene.Outline(fieldOfView);
            // This is the middle point, straight ahead. A lowered eye is stopped by the kerb's
            // near face at z 4, while a ViewUp eye passes over it to the radius of 10.
            JobTests.AssertNear(new Vector3(0, 0, tag == "ViewUp" ? 10 : 4), outline[outline.Length / 2]);
        }
    }

    [Fact]
    public void ConeValuesAreClampedAtStartAndOnEachRebuild()
    {
        FieldOfView fieldOfView = ConeWith(cone =>
        {
            cone.angle = -10;
            cone.radius = -1;
            cone.fieldOfViewDetailLevel = -1;
        });
        Scene.RunFrames(1);
        Assert.Equal(0f, fieldOfView.angle);
        Assert.Equal(0f, fieldOfView.radius);
        Assert.Equal(0, fieldOfView.fieldOfViewDetailLevel);

        fieldOfView.angle = 400;
        Scene.RunFrames(3);
        // 400 comes back as 40, so the angle wraps by 360 rather than being capped.
        Assert.Equal(40f, fieldOfView.angle, 3);
        fieldOfView.angle = 360;
        Scene.RunFrames(3);
        // 360 itself stays 360, so a full circle is kept.
        Assert.Equal(360f, fieldOfView.angle);
    }

    [Fact]
    public void SweepStartsAtTheLeftEdgeAndFoldsItsAngles()
    {
        Vector3 forward = new Vector3(0, 0, 1);
        List<Vector3> points = new List<Vector3>
        {
            new Vector3(1, 0, 0), new Vector3(-1, 0, 0), new Vector3(0, 0, 1), new Vector3(-1, 0, 1),
        };
        points.Sort(new FieldOfViewHelper.Vector3Sorter(new Vector3(), forward, 90, Vector3.up));
        // The 90-degree cone's left edge is at -45 degrees, where (-1,0,1) lies, so it comes
        // first, followed by forward and then +x. (-1,0,0) lies left of that edge and sorts last.
        Assert.Equal(new[] { new Vector3(-1, 0, 1), new Vector3(0, 0, 1), new Vector3(1, 0, 0), new Vector3(-1, 0, 0) }, points);

        // ContAngle runs 0 to 360 turning toward +x, so straight left is 270, yet a hair left of
        // forward gives exactly 0.
        Assert.Equal(0f, FieldOfViewHelper.ContAngle(forward, new Vector3(-0.00001f, 0, 1), Vector3.up));
        Assert.Equal(270f, FieldOfViewHelper.ContAngle(forward, new Vector3(-1, 0, 0), Vector3.up), 3);
        // ContAngle180 folds left to -90 and right to 90.
        Assert.Equal(-90f, FieldOfViewHelper.ContAngle180(forward, new Vector3(-1, 0, 0), Vector3.up), 3);
        Assert.Equal(90f, FieldOfViewHelper.ContAngle180(forward, new Vector3(1, 0, 0), Vector3.up), 3);
        // A vector along forward lies on neither side and gives 0.
        Assert.Equal(0, FieldOfViewHelper.AngleDir(forward, forward * 2, Vector3.up));
    }
}

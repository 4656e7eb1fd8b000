/*
 * Unit checks for the helper maths and extension methods, each on small inputs whose answers can
 * be worked out by hand, with no frame run. Near compares only x and y, each rounded to the given
 * number of decimal places, and JobTests reuses it for positions.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class HelperTests
{
    /// <summary>
    /// A Vector3 passed here, such as a transform position, converts implicitly and loses z, so
    /// only x and y are compared.
    /// </summary>
    internal static void Near(Vector2 expected, Vector2 actual, int precision = 4)
    {
        Assert.Equal(expected.x, actual.x, precision);
        Assert.Equal(expected.y, actual.y, precision);
    }

    [Fact]
    public void MathsComputeCircleOrientationPerpendicularCentroidAndClosest()
    {
        // Centre (1,2), radius 2 and angle HALFPI give (1,4), so the angle is expected in radians,
        // counted from +x towards +y.
        Near(new Vector2(1f, 4f), Maths.GetCoordinateOnCircle(new Vector2(1f, 2f), 2f, Maths.HALFPI));
        // The returned rotation must turn +x into the unit direction of the movement (0,3).
        Near(new Vector2(0f, 1f), Maths.GetOrientationInDirectionOfMovement(new Vector2(0f, 3f)) * new Vector3(1f, 0f));
        Near(new Vector2(0f, -1f), Maths.GetClockwisePerpendicular(new Vector2(1f, 0f)));
        // The centroid of the square's four corners is their mean, (1,1).
        Near(new Vector2(1f, 1f), Maths.GetCentroid(new[] { new Vector2(0f, 0f), new Vector2(2f, 0f), new Vector2(2f, 2f), new Vector2(0f, 2f) }));
        // Distances from the origin are about 4.24, 1.41 and 2, so (1,-1) is the closest.
        Near(new Vector2(1f, -1f), Maths.GetClosestPosition(Vector2.zero, new[] { new Vector2(3f, 3f), new Vector2(1f, -1f), new Vector2(-2f, 0f) }));
    }

    [Fact]
    public void MathsAngleIsClockwiseOnBothSidesOf180()
    {
        // The angle is measured clockwise over the full 0 to 360 range. (0,-1) lies a quarter turn
        // clockwise from (1,0) and gives 90, while (0,1) gives 270. Vector2.Angle would give 90
        // for both.
        Assert.Equal(90f, Maths.Angle(new Vector2(1f, 0f), new Vector2(0f, -1f)), 3);
        Assert.Equal(270f, Maths.Angle(new Vector2(1f, 0f), new Vector2(0f, 1f)), 3);
    }

    [Fact]
    public void MathsReorderPointsClockwiseFromTheStartAngle()
    {
        var points = new List<Vector2> { new Vector2(0f, 1f), new Vector2(1f, 0f), new Vector2(-1f, 0f), new Vector2(0f, -1f) };
        var clockwise = new[] { new Vector2(1f, 0f), new Vector2(0f, -1f), new Vector2(-1f, 0f), new Vector2(0f, 1f) };
        var origin = new Vector2(5f, 5f);
        // These GameObjects register with FrameLoop, but no frame runs, so only their positions
        // matter.
        var objects = points.ConvertAll(p => new GameObject("Point"));
        var shifted = new List<Vector3>();
        for (int i = 0; i < points.Count; i++)
        {
            objects[i].transform.position = points[i] + origin;
            shifted.Add(points[i] + origin);
        }
        // The same four points go through three overloads: bare Vector2s around zero, Vector3s
        // shifted by (5,5) and GameObjects at those positions. Each must come back starting at the
        // start direction (1,0) and going clockwise.
        var ordered2 = Maths.ReorderPointsAccordingToAngle(points, Vector2.zero, new Vector2(1f, 0f));
        var ordered3 = Maths.ReorderPointsAccordingToAngle(shifted, origin, new Vector3(1f, 0f));
        var orderedObjects = Maths.ReorderPointsAccordingToAngle(objects, origin, new Vector3(1f, 0f));
        for (int i = 0; i < clockwise.Length; i++)
        {
            Near(clockwise[i], ordered2[i]);
            Near(clockwise[i] + origin, ordered3[i]);
            Near(clockwise[i] + origin, orderedObjects[i].transform.position);
        }
    }

    [Fact]
    public void PopulateFillsArraysListsAndDictionaries()
    {
        var array = new int[3];
        // Populate sets every element of an array, and appends the given count of copies to a
        // list.
        array.Populate(7);
        Assert.Equal(new[] { 7, 7, 7 }, array);
        var list = new List<string> { "a" };
        list.Populate("b", 2);
        Assert.Equal(new[] { "a", "b", "b" }, list);
        var byMode = new Dictionary<ForceMode, int>();
        // On an empty dictionary keyed by an enum, it adds one entry per enum value (ForceMode has
        // four). On a filled one it overwrites each existing value.
        byMode.Populate(1);
        Assert.Equal(4, byMode.Count);
        Assert.All(byMode.Values, v => Assert.Equal(1, v));
        var filled = new Dictionary<string, int> { { "x", 1 }, { "y", 2 } };
        filled.Populate(0);
        Assert.Equal(new Dictionary<string, int> { { "x", 0 }, { "y", 0 } }, filled);
    }

    [Fact]
    public void CameraBoundsOfAnOrthographicCameraAndErrorForAPerspectiveOne()
    {
        var camera = new GameObject("Camera").AddComponent<Camera>();
        // With orthographicSize 5 on the 800x600 screen, half height is 5 and half width is 5 x
        // 800/600 = 20/3. Around (1,2) that gives min (1-20/3, -3) and max (1+20/3, 7).
        camera.transform.position = new Vector3(1f, 2f, -10f);
        camera.orthographic = true;
        Near(new Vector2(20f / 3f, 5f), camera.Extents());
        Near(new Vector2(1f - 20f / 3f, -3f), camera.BoundsMin());
        Near(new Vector2(1f + 20f / 3f, 7f), camera.BoundsMax());
        camera.orthographic = false;
        var error = new StringWriter();
        var standardError = System.Console.Error;
        // The stub's Debug.LogError writes to standard error, so it is captured here and restored
        // before the assert.
        System.Console.SetError(error);
        Near(Vector2.zero, camera.Extents());
        System.Console.SetError(standardError);
        Assert.Contains("Camera is not orthographic!", error.ToString());
    }

    [Fact]
    public void MoveToPositionCapsSpeedBeyondOneUnitAndSlowsNearer()
    {
        var body = new GameObject("Body").AddComponent<Rigidbody2D>();
        // From (0,0), target (3,4) is 5 away, and the velocity is the direction times the speed 5,
        // so (3,4).
        body.MoveToPosition(new Vector3(3f, 4f), 5f);
        Near(new Vector2(3f, 4f), body.velocity);
        // Target (0.3,0.4) is only 0.5 away, and the expected (1.5,2) is half the speed, so speed
        // scales down with distance under one unit.
        body.MoveToPosition(new Vector3(0.3f, 0.4f), 5f);
        Near(new Vector2(1.5f, 2f), body.velocity);
    }

    [Fact]
    public void VectorExtensionsPerpendicularRotationAngleAndConversion()
    {
        Near(new Vector2(1f, -2f), new Vector2(2f, 1f).ClockwisePerpendicular());
        // RotatedBy takes degrees and turns counterclockwise: (1,0) by 90 gives (0,1).
        Near(new Vector2(0f, 1f), new Vector2(1f, 0f).RotatedBy(90f));
        // (2,2) seen from (1,1) lies 45 degrees off (1,0). It passes with 100 and fails with 80,
        // which holds if the limit is a total width split evenly on both sides (45 < 50, 45 > 40).
        Assert.True(new Vector2(2f, 2f).WithinAngle(new Vector2(1f, 1f), new Vector2(1f, 0f), 100f));
        Assert.False(new Vector2(2f, 2f).WithinAngle(new Vector2(1f, 1f), new Vector2(1f, 0f), 80f));
        var v = new Vector3(1f, 2f, 3f).ToVector2();
        Assert.Equal(1f, v.x);
        Assert.Equal(2f, v.y);
    }
}

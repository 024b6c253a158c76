// Tests of SplineMotion, which carries an object along a Spline.
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks that SplineMotion carries an object along a three-node Spline at its speed, reaches the
/// last node and fires onCallback once. MakeSpline builds the spline from child SplineNode objects
/// in the given order; the test then ticks the engine in 0.05-second steps until the callback fires
/// or ten seconds pass.
/// </summary>
public class SplineTests
{
    static Spline MakeSpline(params Vector3[] points)
    {
        GameObject path = new GameObject("CoinsPackagePath_0");
        Spline spline = path.AddComponent<Spline>();
        foreach (Vector3 point in points)
        {
            GameObject node = new GameObject("SplineNode");
            node.transform.parent = path.transform;
            node.transform.position = point;
            spline.splineNodesArray.Add(node.AddComponent<SplineNode>());
        }
        // Called once every node is in, before Length is read below.
        spline.UpdateSpline();
        return spline;
    }

    [Fact]
    public void SplineMotionCarriesAnObjectThroughTheNodesAtItsSpeedToTheEndAndReportsIt()
    {
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(folder);
        EngineLoop.SetDataFolder(folder);
        // The restart gives a clean engine whose Time.time starts at zero, which the loop's cap
        // and the arrival time below rely on.
        EngineLoop.Restart();

        Vector3 corner = new Vector3(0f, 0f, 10f);
        Vector3 end = new Vector3(10f, 0f, 10f);
        Spline spline = MakeSpline(Vector3.zero, corner, end);
        // The curve passes through the corner, so it is at least as long as the two straight legs.
        Assert.InRange(spline.Length, 20f, 24f);

        SplineMotion motion = new GameObject("CoinsPackage").AddComponent<SplineMotion>();
        motion.spline = spline;
        motion.speed = 5f;
        int ends = 0;
        // Stopping the motion inside the callback keeps it from reporting the end again.
        motion.onCallback += (SplineMotion sender) => { ends++; sender.isRun = false; };
        motion.isRun = true;

        float step = 0.05f;
        float nearestToCorner = float.MaxValue;
        Vector3 last = motion.transform.position;
        while (ends == 0 && Time.time < 10f)
        {
            EngineLoop.Tick(step);
            Vector3 now = motion.transform.position;
            nearestToCorner = Mathf.Min(nearestToCorner, (now - corner).magnitude);
            if (ends == 0)
            {
                // Equal shares of the length are equal distances, so the pace stays even on the bend.
                Assert.InRange((now - last).magnitude, 0.8f * 5f * step, 1.05f * 5f * step);
            }
            last = now;
        }

        Assert.Equal(1, ends);
        // For example, a length of 22 at 5 units a second arrives after 4.4 seconds, within one
        // step of 0.05.
        Assert.InRange(Time.time, spline.Length / 5f - step, spline.Length / 5f + step);
        // One step covers 0.25 units, so the path must come at least that close to the corner
        // node.
        Assert.True(nearestToCorner < 5f * step);
        Assert.True((motion.transform.position - end).magnitude < 0.01f);
    }
}

/*
 * Runs sample components from the LORVELOR and TalveRex namespaces on objects made by hand in an
 * empty scene, with no level built. It covers an orbit camera, a wheel's motion amount, a WASD
 * mover, a 2D circle's turning, snapping to a ground layer and a terrain's grass distance. Each
 * test adds the component, sets its public fields, drives input through Hold or the Input tables,
 * then checks transforms, a material float or the console text that Log captures.
 */
using System;
using System.IO;
using LORVELOR;
using TalveRex;
using UnityEngine;
using Xunit;

public class SampleTests : Play {
    [Fact]
    public void OrbitCamera() {
        var target = new GameObject("Target");
        var cam = new GameObject("Camera").AddComponent<CameraMouseRotate>();
        cam.transform.position = new Vector3(0, 0, -10);
        cam.target = target.transform;
        cam.RotationSpeed = 5;
        // With no mouse input the camera still circles the target: after 1 s it is near x −5 and
        // still looks at it.
        Seconds(1);
        Assert.InRange(cam.transform.position.x, -5.1f, -4.5f);
        var toTarget = (target.transform.position - cam.transform.position).normalized;
        Assert.True((toTarget - cam.transform.forward).magnitude < 0.05f);
        // One step of negative Mouse X reverses the circling, so 2 s later it is near x 5.
        Input.axes["Mouse X"] = -1;
        Engine.Step();
        Input.axes.Clear();
        Seconds(2);
        Assert.InRange(cam.transform.position.x, 4.5f, 5.1f);
    }

    [Fact]
    public void SpinningWheel() {
        var wheel = new GameObject("Wheel");
        wheel.AddComponent<Rigidbody>();
        var renderer = wheel.AddComponent<Renderer>();
        renderer.material = new Material();
        var controller = wheel.AddComponent<ExampleWheelController>();
        controller.acceleration = 1;
        controller.motionVectorRenderer = renderer;
        int id = Shader.PropertyToID("_MotionAmount");
        Hold(KeyCode.UpArrow, 0.2f);
        // 0.2 s of UpArrow gives 0.1; the test expects a further second to end at 0.25 and 2 s of
        // DownArrow at −0.25.
        Assert.Equal(0.1f, renderer.material.GetFloat(id), 3);
        Hold(KeyCode.UpArrow, 1);
        Assert.Equal(0.25f, renderer.material.GetFloat(id), 3);
        Hold(KeyCode.DownArrow, 2);
        Assert.Equal(-0.25f, renderer.material.GetFloat(id), 3);
    }

    [Fact]
    public void WasdMover() {
        var mover = new GameObject("Mover").AddComponent<MoveMe>();
        mover.speed = 2;
        Hold(KeyCode.W, 1);
        Hold(KeyCode.A, 0.5f);
        // At speed 2, W for 1 s moves 2 along z and A for 0.5 s moves 1 along −x, giving (−1, 0,
        // 2); S and D for 1 s each then give (1, 0, 0).
        Assert.True((mover.transform.position - new Vector3(-1, 0, 2)).magnitude < 0.001f);
        Hold(KeyCode.S, 1);
        Hold(KeyCode.D, 1);
        Assert.True((mover.transform.position - new Vector3(1, 0, 0)).magnitude < 0.001f);
    }

    [Fact]
    public void CircleTurns() {
        var circle = new GameObject("Circle");
        var body = circle.AddComponent<Rigidbody2D>();
        circle.AddComponent<CircleMoverSample>();
        Input.axes["Horizontal"] = 1;
        Seconds(0.1f);
        // Positive Horizontal spins it with negative angular velocity, so its z angle reads
        // between 180 and 360.
        Assert.True(body.angularVelocity < 0);
        Assert.InRange(circle.transform.localEulerAngles.z, 180, 359.9f);
        Input.axes["Horizontal"] = -1;
        Seconds(0.5f);
        Assert.True(body.angularVelocity > 0);
    }

    [Fact]
    public void GroundSnapping() {
        // Layer 8 is the bit that the 1 << 8 GroundLayer masks below select.
        var ground = new GameObject("Ground") { layer = 8 };
        ground.AddComponent<BoxCollider>().size = new Vector3(10, 1, 10);
        var placed = new GameObject("Placed").AddComponent<PlaceOnSurfaceAtStart>();
        placed.transform.position = new Vector3(0, 5, 0);
        placed.GroundLayer = 1 << 8;
        placed.PivotOffset = 1;
        var kept = new GameObject("Kept").AddComponent<KeepOnSurface>();
        kept.transform.position = new Vector3(2, -3, 0);
        kept.GroundLayer = 1 << 8;
        kept.PivotOffset = 0.5f;
        var log = Log(() => Engine.Step());
        // A box of height 1 at y 0 has its top at 0.5, so pivot offsets 1 and 0.5 give 1.5 and 1;
        // the kept object is pulled up from below the ground as well.
        Assert.Equal(1.5f, placed.transform.position.y, 3);
        Assert.Equal(1, kept.transform.position.y, 3);
        Assert.DoesNotContain("Warning", log);
        ground.transform.position = new Vector3(0, 2, 0);
        Engine.Step();
        // With the ground raised 2, the kept object follows to 3 while the placed one stays at
        // 1.5.
        Assert.Equal(1.5f, placed.transform.position.y, 3);
        Assert.Equal(3, kept.transform.position.y, 3);
        // Each warns when its own object is in the ground layer.
        var again = new GameObject("Again") { layer = 8 }.AddComponent<KeepOnSurface>();
        again.GroundLayer = 1 << 8;
        var other = new GameObject("Other") { layer = 8 }.AddComponent<PlaceOnSurfaceAtStart>();
        other.GroundLayer = 1 << 8;
        // Two new objects on the ground layer, one with each component, give two "same layer"
        // warnings in one step.
        Assert.Equal(2, Log(() => Engine.Step()).Split("same layer").Length - 1);
    }

    [Fact]
    public void GrassDistance() {
        var terrain = new GameObject("Terrain").AddComponent<Terrain>();
        var grass = terrain.gameObject.AddComponent<ForceGrassDistanceInEditor>();
        grass.distance = 300;
        Engine.Step();
        // On a terrain, the component copies its distance to detailObjectDistance.
        Assert.Equal(300, terrain.detailObjectDistance);
        var plain = new GameObject("Plain").AddComponent<ForceGrassDistanceInEditor>();
        // On an object with no terrain it logs an error and disables itself.
        Assert.Contains("Error: This gameobject is not terrain", Log(() => Engine.Step(2)));
        Assert.False(plain.enabled);
    }

    /// <summary>
    /// Sends console output to a StringWriter while act runs, then puts the old writer back and
    /// returns the captured text.
    /// </summary>
    static string Log(Action act) {
        var log = new StringWriter();
        var console = Console.Out;
        Console.SetOut(log);
        act();
        Console.SetOut(console);
        return log.ToString();
    }
}

/*
 * Tests four scripts, each on a fresh scene set up by SceneTest: a scale pulse that runs on
 * unscaled time, a touch drag turned into camera orbit axes, a pool that hands out and takes back
 * items, and the command-line program that plays input steps. Each test builds its objects,
 * advances frames with Host.Frame, then checks transforms, virtual input axes, pool identity or
 * captured console output.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.CrossPlatformInput;
using WelbeVel.Pool.Api;
using WelbeVel.Pool.Impl;
using Xunit;

public class ScriptTests : SceneTest
{
    [Fact]
    public void ScaleWobblePulsesAroundItsStartScaleWhileTimeIsStopped()
    {
        ScaleWobble wobble = new GameObject("Icon").AddComponent<ScaleWobble>();
        wobble.startScale = new Vector3(1, 2, 3);
        wobble.pulseScale = 0.5f;
        wobble.speed = 2;
        // With timeScale at zero only unscaled time advances, so the pulse is expected to keep
        // moving anyway.
        Time.timeScale = 0;
        Host.Frame();
        Vector3 first = wobble.transform.localScale;
        Host.Frame();
        // Expected offset is cos(unscaledTime × speed) × pulseScale, added to every axis; at
        // unscaled time 0 that is 0.5, giving (1.5, 2.5, 3.5).
        float pulse = (float)Math.Cos(Time.unscaledTime * 2) * 0.5f;
        AssertNear(new Vector3(1 + pulse, 2 + pulse, 3 + pulse), wobble.transform.localScale);
        // Comparing two frames shows the scale is not frozen while time is stopped.
        Assert.NotEqual(first, wobble.transform.localScale);
    }

    [Fact]
    public void CameraOrbitFollowsTheDrag()
    {
        UITouchCameraOrbit orbit = new GameObject("Touch").AddComponent<UITouchCameraOrbit>();
        // A drag starting at the screen centre is expected to set both orbit axes to 0.25 and
        // raise CameraTouchBegin on the next frame.
        orbit.OnBeginDrag(new PointerEventData { position = new Vector2(Screen.width / 2, Screen.height / 2) });
        Host.Frame();
        Assert.True(CrossPlatformInputManager.GetButtonDown("CameraTouchBegin"));
        Assert.Equal(0.25f, CrossPlatformInputManager.GetAxis("CameraOrbitX"));
        Assert.Equal(0.25f, CrossPlatformInputManager.GetAxis("CameraOrbitY"));
        orbit.OnDrag(new PointerEventData { position = new Vector2(Screen.width, 0) });
        Assert.Equal(1, CrossPlatformInputManager.GetAxis("CameraOrbitX"));
        Assert.Equal(0, CrossPlatformInputManager.GetAxis("CameraOrbitY"));

        // Begin and end in the same frame must leave CameraTouchBegin not down after the frame.
        orbit.OnBeginDrag(new PointerEventData());
        orbit.OnEndDrag(new PointerEventData());
        Host.Frame();
        Assert.False(CrossPlatformInputManager.GetButtonDown("CameraTouchBegin"));
    }

    [Fact]
    public void PoolHandsOutAndTakesBackReadyItems()
    {
        GameObject prefab = new GameObject("Item");
        Host.Prefab(prefab);
        Pool pool = new Pool(prefab.AddComponent<PoolableItem>());
        IPoolableItem item = pool.Pop();
        Assert.True(item.IsEnabled && item.IsAutomatic && item.GameObject.activeSelf);
        Assert.Same(pool, item.Pool);

        int ready = 0;
        bool inPool = false;
        // Records how often OnReady fires and whether the item was already inactive when it fired.
        item.OnReady += () => { ready++; inPool = !item.GameObject.activeSelf; };
        item.Ready();
        Assert.True(ready == 1 && inPool);
        Assert.Same(item, pool.Pop());

        // After ResetState, Ready still fires OnReady but the item stays active and is not
        // returned, so the next Pop gives a different item.
        item.ResetState();
        item.Ready();
        Assert.True(ready == 2 && !inPool);
        Assert.NotSame(item, pool.Pop());
    }

    [Fact]
    public void TheStartPlaysTheStepsAndPrintsTheScene()
    {
        // Console output is captured and restored before the asserts, so a failing assert does not
        // leave it redirected.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        int hooked = Program.Main(new[] { "crane", "HookDown=1", "120", "HookDown=0", "VehicleAction", "1" });
        // An unknown vehicle name is expected to return exit code 1, against 0 for the crane run.
        int unknown = Program.Main(new[] { "tractor" });
        Console.SetOut(console);
        Assert.Equal((0, 1), (hooked, unknown));
        Assert.Contains("hooked True", output.ToString());
    }
}

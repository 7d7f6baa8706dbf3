using System;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene with every control released and active.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.Clear();
        foreach (string name in Enum.GetNames(typeof(VehicleInputs)))
        {
            CrossPlatformInputManager.SetAxis(name, 0);
            CrossPlatformInputManager.SetActive(name, true);
        }
    }

    protected static void Hold(VehicleInputs input, float value)
    {
        CrossPlatformInputManager.SetAxis(input.ToString(), value);
    }

    /// <summary>
    /// Taps the button for one frame.
    /// </summary>
    protected static void Press(VehicleInputs button)
    {
        CrossPlatformInputManager.SetButtonDown(button.ToString());
        Host.Frame();
        CrossPlatformInputManager.SetButtonUp(button.ToString());
    }

    protected static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.SqrMagnitude(expected - actual) < 1e-6f, expected + " expected, not " + actual);
    }
}

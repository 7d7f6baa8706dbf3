/*
 * Drives vehicle scenes through virtual inputs and checks their animation slots, dump events and
 * self-righting forces. Each test builds a VehicleScene by name, holds or presses VehicleInputs
 * through the SceneTest helpers, runs frames with Host.Frame, then reads scene.Slot values or the
 * rigidbody's force and torque. Input state is static and shared, so these tests rely on the base
 * constructor's reset and on test parallelization being disabled.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static VehicleInputs;

public class VehicleTests : SceneTest
{
    [Theory]
    [InlineData("excavator")]
    [InlineData("loader")]
    public void EachInputPairMovesOnlyItsOwnSlot(string vehicle)
    {
        VehicleScene scene = new VehicleScene(vehicle);
        // Reflection gathers every public field of the controller that holds AnimationInputData;
        // each is one input pair driving one slot index.
        AnimationInputData[] parts = scene.Vehicle.GetType().GetFields().Select(f => f.GetValue(scene.Vehicle)).OfType<AnimationInputData>().ToArray();
        foreach (AnimationInputData part in parts)
        {
            float[] before = parts.Select(p => scene.Slot(p.Index)).ToArray();
            // Ten frames up then five frames down should leave this part's slot 0.05 higher, e.g.
            // 0.30 becomes 0.35, and every other slot unchanged to four decimal places.
            Hold(part.PositiveInput, 1);
            Host.Frame(10);
            Hold(part.PositiveInput, 0);
            Hold(part.NegativeInput, -1);
            Host.Frame(5);
            Hold(part.NegativeInput, 0);
            for (int i = 0; i < parts.Length; i++)
            {
                Assert.Equal(before[i] + (parts[i] == part ? 0.05f : 0), scene.Slot(parts[i].Index), 4);
            }
        }
    }

    [Fact]
    public void ForkliftRaisesPart1ThenPart2AndLowersPart1OnlyOncePart2IsDown()
    {
        VehicleScene scene = new VehicleScene("forklift");
        Hold(LiftUp, 1);
        // While slot 0 is still below 0.99, slot 1 must stay at 0; the 200-frame cap stops the
        // loop if the lift stalls.
        for (int i = 0; i < 200 && scene.Slot(0) < 0.99f; i++)
        {
            Assert.Equal(0, scene.Slot(1));
            Host.Frame();
        }
        Host.Frame(60);
        Assert.Equal(1, scene.Slot(0));
        // Sixty frames after slot 0 tops out, slot 1 is expected to be partway up, between 0.6 and
        // 0.7.
        Assert.InRange(scene.Slot(1), 0.6f, 0.7f);

        Hold(LiftUp, 0);
        Hold(LiftDown, -1);
        // Lowering reverses the order: slot 0 must stay at 1 until slot 1 falls below 0.01.
        for (int i = 0; i < 200 && scene.Slot(1) >= 0.01f; i++)
        {
            Assert.Equal(1, scene.Slot(0));
            Host.Frame();
        }
        Host.Frame(20);
        Assert.Equal(0, scene.Slot(1), 4);
        Assert.InRange(scene.Slot(0), 0.6f, 0.8f);
    }

    [Fact]
    public void DumpTruckButtonTogglesTheDumpAndItsEvents()
    {
        VehicleScene scene = new VehicleScene("dumptruck");
        DumpTruckController truck = (DumpTruckController)scene.Vehicle;
        GameObject modifier = scene.Modifier;
        int starts = 0, ends = 0;
        truck.DumpingStart.AddListener(() => starts++);
        truck.DumpingEnd.AddListener(() => ends++);
        Host.Frame(10);
        Assert.False(modifier.activeSelf);
        Assert.Equal(0, scene.Slot(0));

        Press(Dump);
        // DumpingStart is expected between frames 46 and 55 after the press, not earlier.
        Host.Frame(45);
        Assert.Equal(0, starts);
        Host.Frame(10);
        Assert.Equal(1, starts);
        Assert.True(modifier.activeSelf && truck.SandFX.activeSelf);
        Host.Frame(100);
        // The raised dump settles with slot 0 at 0.98 and slot 1 at 1, and DumpingStart has not
        // fired again.
        Assert.Equal(0.98f, scene.Slot(0));
        Assert.Equal(1, scene.Slot(1));
        Assert.Equal(1, starts);

        Press(Dump);
        Host.Frame(100);
        Assert.Equal(0, scene.Slot(0));
        Assert.Equal(1, ends);
        Assert.False(modifier.activeSelf || truck.SandFX.activeSelf);

        // A progress of 0.25 is expected to leave the sand mesh at a z scale of 0.75.
        truck.OnDumpTruckProgress(0.25f);
        Assert.Equal(0.75f, truck.SandMesh.localScale.z);
        // After dumping is complete, a new press still raises DumpingStart but the modifier and
        // sand effect stay off.
        truck.OnDumpingComplete();
        Press(Dump);
        Host.Frame(60);
        Assert.Equal(2, starts);
        Assert.False(modifier.activeSelf || truck.SandFX.activeSelf);
    }

    [Theory]
    [InlineData(0, 0, 0, 0)]
    [InlineData(0, 65, 0, 2.5f)]
    [InlineData(0, 295, 0, 2.5f)]
    [InlineData(65, 0, 0, 2.5f)]
    [InlineData(295, 0, 0, 2.5f)]
    [InlineData(0, 180, 5, 0)]
    public void SelfRightingPushesATiltedVehicleBack(float pitch, float roll, float forceRight, float forceUp)
    {
        VehicleScene scene = new VehicleScene("excavator");
        Rigidbody body = scene.Vehicle.GetComponent<Rigidbody>();
        scene.Vehicle.transform.rotation = Quaternion.Euler(pitch, 0, roll);
        Host.Frame();
        AssertNear(new Vector3(forceRight, forceUp, 0), body.force);
        // The lever runs from the vehicle's position to its local up point, and the torque is
        // expected to equal lever × force.
        Vector3 lever = scene.Vehicle.transform.TransformPoint(Vector3.up) - scene.Vehicle.transform.position;
        AssertNear(Vector3.Cross(lever, body.force), body.torque);
    }
}

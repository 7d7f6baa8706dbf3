/*
 * Drives the crane vehicle through held and pressed VehicleInputs and whole frames. It checks the
 * arm, turret and extension slots with their sounds, and how far the hook's rope can go given the
 * ground, the pickup and the cable length. It also checks hooking and releasing the pickup with
 * the action button, and the cross icons shown below the hook and aim. Each test builds a new
 * crane scene. The asserts show a control at full input moving a slot by 0.01 and the hook by 0.08
 * per frame.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using static VehicleInputs;

public class CraneTests : SceneTest
{
    private readonly VehicleScene scene;

    public CraneTests()
    {
        scene = new VehicleScene("crane");
    }

    private CraneController Crane { get { return (CraneController)scene.Vehicle; } }

    /// <summary>
    /// Holds the control for the frames, then lets the hook settle for one more.
    /// </summary>
    private static void HoldFor(VehicleInputs input, float value, int frames)
    {
        // Distances in the tests count only the held frames: 25 frames of HookUp raise the pickup
        // by 2, that is 0.08 per frame.
        Hold(input, value);
        Host.Frame(frames);
        Hold(input, 0);
        Host.Frame();
    }

    [Fact]
    public void ArmAndTurretMoveTheirSlotsAndPlayTheirSounds()
    {
        Host.Frame();
        AudioSource arm = Crane.AudioSourceArmAnge.AudioSource, extent = Crane.AudioSourceArmExtent.AudioSource, turret = Crane.AudioSourceTurret.AudioSource;
        Hold(ArmUp, 0.75f);
        Hold(TurretRight, -0.25f);
        Hold(ExtendIn, -1);
        Host.Frame(10);
        // 0.75 × 10 frames × 0.01 gives 0.075 on slot 0; slot 2 moves down by 0.25 × 10 × 0.01 =
        // 0.025, to 0.975.
        Assert.Equal(0.075f, scene.Slot(0), 4);
        Assert.Equal(0.975f, scene.Slot(2), 4);
        Assert.True(arm.isPlaying && turret.isPlaying);
        // Pitch is lerped by the input's magnitude: 0.75 within the arm's down range, and 0.25
        // within the turret's up range, though the turret input is negative.
        Assert.Equal(Mathf.Lerp(Crane.AudioSourceArmAnge.MinPitchDown, Crane.AudioSourceArmAnge.MaxPitchDown, 0.75f), arm.pitch);
        Assert.Equal(Mathf.Lerp(Crane.AudioSourceTurret.MinPitchUp, Crane.AudioSourceTurret.MaxPitchUp, 0.25f), turret.pitch);
        // ExtendIn at -1 leaves the extension silent and unmoved, since slot 1 reads exactly 0.1
        // after 10 frames of ExtendOut below.
        Assert.False(extent.isPlaying);
        AssertNear(Crane.transform.position, arm.transform.position);

        Hold(TurretRight, 0);
        Hold(ExtendIn, 0);
        Hold(ExtendOut, 1);
        Host.Frame(10);
        Assert.Equal(0.1f, scene.Slot(1), 4);
        Assert.True(extent.isPlaying);
        Assert.False(turret.isPlaying);
        Host.Frame(200);
        // After 200 more frames, slot 0 would reach 0.075 + 200 × 0.0075 = 1.575 but stays at 1,
        // and the arm and extension sounds have both stopped.
        Assert.Equal(1, scene.Slot(0));
        Assert.False(arm.isPlaying || extent.isPlaying);
    }

    [Fact]
    public void RopeFollowsHookInputWithinTheGroundAndItsLength()
    {
        Vector3 start = Crane.CablesStartLocation.position;
        scene.Pickup.gameObject.SetActive(false);
        HoldFor(HookDown, 1, 10);
        // 10 frames at full HookDown lower the hook 0.8 below the cable start.
        AssertNear(start - new Vector3(0, 0.8f, 0), scene.Hook.transform.position);
        HoldFor(HookDown, 1, 200);
        // 200 frames would lower it by 16, yet with the pickup hidden it stops 8.5 below the
        // start.
        Assert.Equal(start.y - 8.5f, scene.Hook.transform.position.y, 4);
        Crane.MaxcableLength = 5;
        Host.Frame(2);
        // Shortening the cable to 5 pulls the hook up to the new length within 2 frames, with no
        // input held.
        Assert.Equal(start.y - 5, scene.Hook.transform.position.y, 4);
        HoldFor(HookUp, -1, 200);
        Assert.Equal(start.y, scene.Hook.transform.position.y, 4);

        Crane.MaxcableLength = 12;
        scene.Pickup.gameObject.SetActive(true);
        HoldFor(HookDown, 1, 200);
        // With the pickup active and a cable of 12, the hook rests at 1, less the crane's
        // CableOffset and the pickup's CraneRopeOffset.
        Assert.Equal(1 - Crane.CableOffset - scene.Pickup.CraneRopeOffset, scene.Hook.transform.position.y, 4);
    }

    [Fact]
    public void ActionButtonHooksAndReleasesTheTouchedPickup()
    {
        string action = VehicleAction.ToString();
        Transform pickup = scene.Pickup.transform;
        CrossPlatformInputManager.SetActive(action, false);
        HoldFor(HookDown, 1, 150);
        // After 150 frames the hook reaches the pickup, and the action button turns on even though
        // the test switched it off.
        Assert.True(CrossPlatformInputManager.IsActive(action));

        Press(VehicleAction);
        Assert.True(scene.Hook.Hooked);
        Assert.Equal("DETATCH", CrossPlatformInputManager.GetName(action));
        Vector3 hooked = pickup.position;
        HoldFor(HookUp, -1, 25);
        // 25 frames at 0.08 raise the hooked pickup by 2.
        AssertNear(hooked + new Vector3(0, 2, 0), pickup.position);

        Press(VehicleAction);
        Assert.False(scene.Hook.Hooked);
        Assert.Equal("ATTATCH", CrossPlatformInputManager.GetName(action));
        HoldFor(HookUp, -1, 25);
        // Once released, the pickup stays where it was lifted, and with the hook moved away the
        // button turns off.
        AssertNear(hooked + new Vector3(0, 2, 0), pickup.position);
        Assert.False(CrossPlatformInputManager.IsActive(action));

        Press(VehicleAction);
        // Pressing the inactive button neither hooks nor relabels.
        Assert.False(scene.Hook.Hooked);
        Assert.Equal("ATTATCH", CrossPlatformInputManager.GetName(action));
    }

    [Fact]
    public void CrossIconsMarkWhatLiesBelow()
    {
        SpriteRenderer hookCross = Crane.HookCrossIcon, aimCross = Crane.AimCrossIcon;
        Vector3 start = Crane.CablesStartLocation.position;
        scene.Pickup.transform.position = new Vector3(start.x, 0.5f, start.z);
        Host.Frame(2);
        // The pickup sits under the cable start at y 0.5. Both crosses mark it at height 1 plus
        // CrossHeightOffset, and green shows the hook can take it.
        AssertNear(new Vector3(start.x, 1 + Crane.CrossHeightOffset, start.z), hookCross.transform.position);
        Assert.Equal(Color.green, hookCross.color);
        AssertNear(new Vector3(start.x, 1 + Crane.CrossHeightOffset, start.z), aimCross.transform.position);

        scene.Pickup.PickupState = PickupObject.StatePickup.Complete;
        Host.Frame();
        // A pickup in the Complete state turns the hook cross red.
        Assert.Equal(Color.red, hookCross.color);

        scene.Pickup.gameObject.SetActive(false);
        Host.Frame();
        Assert.Equal(Color.red, hookCross.color);
        // With the pickup hidden, the cross drops to the ground at height 0 plus the offset, and
        // stays red.
        AssertNear(new Vector3(start.x, Crane.CrossHeightOffset, start.z), hookCross.transform.position);

        scene.Ground.SetActive(false);
        Host.Frame();
        // With the ground hidden too, nothing lies below and both crosses are switched off.
        Assert.False(hookCross.gameObject.activeSelf || aimCross.gameObject.activeSelf);
    }
}

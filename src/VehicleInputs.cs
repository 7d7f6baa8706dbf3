/// <summary>
/// The names of the on-screen controls; each is a CrossPlatformInput axis or button.
/// </summary>
public enum VehicleInputs
{
    VehicleAction,
    ArmUp,
    ArmDown,
    Arm2Up,
    Arm2Down,
    BucketUp,
    BucketDown,
    TurretLeft,
    TurretRight,
    ExtendOut,
    ExtendIn,
    HookDown,
    HookUp,
    LiftUp,
    LiftDown,
    Dump
}

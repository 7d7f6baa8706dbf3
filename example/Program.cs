/*
 * Runs one vehicle's scene from the command line. Main builds a VehicleScene for the vehicle named
 * by the first argument and then takes each later argument as a step. A number plays that many
 * frames through Host and prints the scene, NAME=VALUE sets a CrossPlatformInput axis, and any
 * other word presses that button for one frame. VehicleScene makes each object through Build
 * inactive, fills in its components and only then activates it. Print reads back four slot times,
 * plus hook, pickup, icon and sound state for the crane or sand and terrain state for the dump
 * truck.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using static VehicleInputs;

/// <summary>
/// The start: does the host's part for one vehicle's scene, playing the steps given on the command
/// line and printing the scene after each run of frames.
/// </summary>
public static class Program
{
    /// <summary>
    /// With no first argument the vehicle name is null, which reaches the switch's default case, so
    /// Main also returns 1 with the usage line.
    /// </summary>
    public static int Main(string[] args)
    {
        VehicleScene scene;
        try
        {
            scene = new VehicleScene(args.FirstOrDefault());
        }
        catch (ArgumentException e)
        {
            Console.WriteLine(e.Message + "\nusage: <crane|dumptruck|excavator|forklift|loader> [NAME=VALUE | NAME | FRAMES] ...");
            return 1;
        }
        // Steps run in the given order, so an axis set before a number is set before those frames
        // play: "crane ArmUp=1 50" sets ArmUp to 1, then plays 50 frames and prints once.
        foreach (string step in args.Skip(1))
        {
            int frames;
            string[] axis = step.Split('=');
            // The number test comes first, so "5" plays frames even though Split also returns it
            // as one part; "0" or a negative count plays no frame but still prints.
            if (int.TryParse(step, out frames))
            {
                Host.Frame(frames);
                Print(scene);
            }
            else if (axis.Length == 2)
            {
                // Only a step with exactly one '=' lands here, so "ArmUp=0.5" splits into "ArmUp"
                // and "0.5". The invariant culture makes the dot the decimal mark; a value that
                // does not parse, such as "ArmUp=", throws FormatException out of Main.
                CrossPlatformInputManager.SetAxis(axis[0], float.Parse(axis[1], CultureInfo.InvariantCulture));
            }
            else
            {
                // Any other step, including one with two or more '=', is taken as a button name,
                // held down for exactly one frame and then released, and it prints nothing.
                CrossPlatformInputManager.SetButtonDown(step);
                Host.Frame();
                CrossPlatformInputManager.SetButtonUp(step);
            }
        }
        return 0;
    }

    private static void Print(VehicleScene scene)
    {
        // Slots 0 to 3 are printed for every vehicle, so for the forklift, whose only part is slot
        // 0, the other three show whatever the Animator reports for those layers.
        Console.WriteLine("frame " + Time.frameCount + ": slots " + string.Join(" ", Enumerable.Range(0, 4).Select(i => scene.Slot(i).ToString("F2", CultureInfo.InvariantCulture))));
        CraneController crane = scene.Vehicle as CraneController;
        if (crane != null)
        {
            string action = VehicleAction.ToString();
            Console.WriteLine("  hook " + scene.Hook.transform.position + " hooked " + scene.Hook.Hooked + "; pickup " + scene.Pickup.transform.position
                + "; " + action + " \"" + CrossPlatformInputManager.GetName(action) + "\" active " + CrossPlatformInputManager.IsActive(action));
            // Reflection lists every public field of CraneController whose type is AudioSettings
            // and whose AudioSource is playing, in the order GetFields returns them.
            Console.WriteLine("  hook cross " + Icon(crane.HookCrossIcon) + "; aim cross " + Icon(crane.AimCrossIcon) + "; sounds playing:"
                + string.Concat(typeof(CraneController).GetFields().Where(f => f.FieldType == typeof(CraneController.AudioSettings) && ((CraneController.AudioSettings)f.GetValue(crane)).AudioSource.isPlaying).Select(f => " " + f.Name)));
        }
        DumpTruckController truck = scene.Vehicle as DumpTruckController;
        if (truck != null)
        {
            Console.WriteLine("  terrain modifier on " + scene.Modifier.activeSelf + "; SandFX on " + truck.SandFX.activeSelf + "; sand mesh scale " + truck.SandMesh.localScale);
        }
    }

    private static string Icon(SpriteRenderer icon)
    {
        // An inactive icon prints "hidden". An active one prints its position and then "green"
        // only for exactly (0, 1, 0, 1); any other colour reads as "red".
        return icon.gameObject.activeSelf ? icon.transform.position + (icon.color.Equals(Color.green) ? " green" : " red") : "hidden";
    }
}

/// <summary>
/// A vehicle's scene as a Unity scene would hold it: each object is set up while inactive, then
/// activated, and the ads start as the game starts them.
/// </summary>
public class VehicleScene
{
    /// <summary>
    /// The ground and the crane's pickup both go on this layer, and the crane's two masks are 1
    /// &lt;&lt; 8 = 256, the bit for this layer alone.
    /// </summary>
    public const int GroundLayer = 8;

    public readonly GameObject Ground;
    public readonly VehicleAnimationController Vehicle;
    public readonly CranePickupObject Pickup;
    public readonly CraneHook Hook;
    public readonly HeyzapHandler Ads;
    /// <summary>
    /// Not readonly because the dump truck's setup lambda assigns it, and C# forbids assigning a
    /// readonly field inside a lambda. It stays null for other vehicles.
    /// </summary>
    public GameObject Modifier;

    public VehicleScene(string vehicle)
    {
        // Centred at y = -0.5 with a height of 1, the ground's top face lies at y = 0.
        Ground = Build("Ground", new Vector3(0, -0.5f, 0), go =>
        {
            go.layer = GroundLayer;
            go.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
        });
        switch (vehicle)
        {
            case "crane":
                Pickup = Build("Pickup", new Vector3(2, 0.5f, 8), go =>
                {
                    go.layer = GroundLayer;
                    go.AddComponent<BoxCollider>();
                    CranePickupObject pickup = go.AddComponent<CranePickupObject>();
                    pickup.CraneRopeOffset = 0.25f;
                    pickup.HookLocation = Child("HookLocation", go, new Vector3(0, 0.5f, 0)).transform;
                }).GetComponent<CranePickupObject>();
                Vehicle = BuildVehicle<CraneController>(crane =>
                {
                    crane.transform.position = new Vector3(2, 0, 0);
                    // The pickup stands at (2, 0.5, 8), so its HookLocation is at (2, 1, 8). With
                    // the crane unrotated at (2, 0, 0), the cable starts at (2, 8, 8), straight
                    // above that point, 7 units over it and inside the MaxcableLength of 12.
                    crane.CablesStartLocation = Child("CableStart", crane.gameObject, new Vector3(0, 8, 8)).transform;
                    crane.HookBone = Child("HookBone", crane.gameObject, Vector3.zero).transform;
                    crane.MaxcableLength = 12;
                    crane.CableMask = crane.AimCrossMask = 1 << GroundLayer;
                    crane.CrossHeightOffset = 0.1f;
                    crane.HookCrossIcon = Build("HookCross", Vector3.zero, go => go.AddComponent<SpriteRenderer>()).GetComponent<SpriteRenderer>();
                    crane.AimCrossIcon = Build("AimCross", Vector3.zero, go => go.AddComponent<SpriteRenderer>()).GetComponent<SpriteRenderer>();
                    foreach (CraneController.AudioSettings audio in new[] { crane.AudioSourceArmAnge, crane.AudioSourceArmExtent, crane.AudioSourceTurret, crane.AudioSourceRope })
                    {
                        audio.clip = new AudioClip();
                        audio.MinPitchUp = audio.MinPitchDown = 0.8f;
                        audio.MaxPitchUp = audio.MaxPitchDown = 1.2f;
                    }
                    GameObject hook = new GameObject("Hook");
                    // Marked as a prefab before its components are added, so the hook and its
                    // trigger stay out of play; only copies made by Instantiate take part.
                    Host.Prefab(hook);
                    hook.AddComponent<CraneHook>();
                    hook.AddComponent<Rigidbody>();
                    BoxCollider trigger = hook.AddComponent<BoxCollider>();
                    trigger.isTrigger = true;
                    trigger.size = new Vector3(0.5f, 0.5f, 0.5f);
                    crane.CraneHookPrefab = hook;
                    crane.ArmAngle = Part(0, ArmUp, ArmDown);
                    crane.ArmExtent = Part(1, ExtendOut, ExtendIn);
                    // Looping wraps time with Mathf.Repeat instead of clamping, so 0.95 + 0.1
                    // gives 1.05, which becomes 0.05.
                    crane.TurretRotation = Part(2, TurretLeft, TurretRight, true);
                    crane.HookExtent = Part(3, HookDown, HookUp, false, 4);
                });
                // Requires the crane to carry a ConfigurableJoint whose connectedBody has a
                // CraneHook by the time BuildVehicle returns; otherwise this lookup throws.
                Hook = Vehicle.GetComponent<ConfigurableJoint>().connectedBody.GetComponent<CraneHook>();
                break;
            case "dumptruck":
                Vehicle = BuildVehicle<DumpTruckController>(truck =>
                {
                    // Dump drives both directions, and PollAnimationInput adds the positive and
                    // negative axes, so a Dump axis of 1 reads as 2. That gives 2 × 0.5 ×
                    // deltaTime for slot 0 and 2 × 1 × deltaTime for the hatch.
                    truck.InputDataDump = Part(0, Dump, Dump);
                    truck.InputDataHatch = Part(1, Dump, Dump, false, 1);
                    truck.SandMesh = Child("SandMesh", truck.gameObject, new Vector3(0, 1, -1)).transform;
                    truck.SandFX = Child("SandFX", truck.gameObject, new Vector3(0, 0, -3));
                    truck.SandFX.SetActive(false);
                    Modifier = Child("TerrainModifier", truck.gameObject, new Vector3(0, 0, -3));
                    Modifier.AddComponent<TerrainModifier>();
                    truck.DumpingStart.AddListener(() => Console.WriteLine("DumpingStart"));
                    truck.DumpingEnd.AddListener(() => Console.WriteLine("DumpingEnd"));
                });
                break;
            case "excavator":
                Vehicle = BuildVehicle<ExcavatorController>(excavator =>
                {
                    excavator.Arm1 = Part(0, ArmUp, ArmDown);
                    excavator.Arm2 = Part(1, Arm2Up, Arm2Down);
                    excavator.Bucket = Part(2, BucketUp, BucketDown);
                    excavator.TurretRotation = Part(3, TurretLeft, TurretRight, true);
                });
                break;
            case "forklift":
                Vehicle = BuildVehicle<ForkliftController>(forklift => forklift.InputData = Part(0, LiftUp, LiftDown));
                break;
            case "loader":
                Vehicle = BuildVehicle<LoaderController>(loader =>
                {
                    loader.Arm = Part(0, ArmUp, ArmDown);
                    loader.Bucket = Part(1, BucketUp, BucketDown);
                    loader.LoaderMovement = Part(2, Arm2Up, Arm2Down);
                });
                break;
            default:
                throw new ArgumentException("unknown vehicle: " + vehicle);
        }
        Ads = Build("Ads", Vector3.zero, go => go.AddComponent<HeyzapHandler>().IsDebugging = true).GetComponent<HeyzapHandler>();
        Ads.Init();
    }

    /// <summary>
    /// The vehicle's animation slot as its Animator plays it.
    /// </summary>
    public float Slot(int index)
    {
        // The slot index is also the Animator layer, the same index on which AnimatorPlayData
        // plays its time.
        return Vehicle.GetComponent<Animator>().GetCurrentAnimatorStateInfo(index).normalizedTime;
    }

    private static GameObject Build(string name, Vector3 position, Action<GameObject> setup)
    {
        GameObject go = new GameObject(name);
        // Components added in setup run Awake only at SetActive(true), so their fields are already
        // filled when it runs.
        go.SetActive(false);
        go.transform.position = position;
        setup(go);
        go.SetActive(true);
        return go;
    }

    private static T BuildVehicle<T>(Action<T> setup) where T : VehicleAnimationController, new()
    {
        return Build(typeof(T).Name, Vector3.zero, go =>
        {
            // The Animator is added before T so that VehicleAnimationController.Awake, run when
            // Build activates the object, finds it with GetComponentInChildren.
            go.AddComponent<Animator>();
            go.AddComponent<Rigidbody>();
            go.AddComponent<SelfRighting>();
            setup(go.AddComponent<T>());
        }).GetComponent<T>();
    }

    /// <summary>
    /// The child itself is not deactivated. When it is made inside a setup, its still-inactive
    /// parent keeps it out of play until Build activates the parent.
    /// </summary>
    private static GameObject Child(string name, GameObject parent, Vector3 localPosition)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>
    /// Unless told otherwise, a part clamps rather than loops and has speed 0.5.
    /// </summary>
    private static AnimationInputData Part(int index, VehicleInputs positive, VehicleInputs negative, bool looping = false, float speed = 0.5f)
    {
        return new AnimationInputData { Index = index, Speed = speed, Looping = looping, PositiveInput = positive, NegativeInput = negative };
    }
}

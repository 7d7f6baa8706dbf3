/*
 * Excavator whose two arm sections, bucket and turret each read their own input every poll. Each
 * input drives the animation at that control's index. The last values are kept in public fields
 * for inspection.
 */
using System;
using System.Linq;
using UnityEngine;

public class ExcavatorController : VehicleAnimationController
{

    public AnimationInputData Arm1;
    public AnimationInputData Arm2;
    public AnimationInputData Bucket;
    public AnimationInputData TurretRotation;

    public float arm1Input;
    public float arm2Input;
    public float bucketInput;
    public float turretRotationInput;

    protected override void PollOpperateInputs()
    {
        arm1Input = PollAnimationInput(Arm1);
        arm2Input = PollAnimationInput(Arm2);
        bucketInput = PollAnimationInput(Bucket);
        turretRotationInput = PollAnimationInput(TurretRotation);

        _vehicleAnimations.UpdateNormalizedTime(Arm1.Index, arm1Input, Arm1.Looping);
        _vehicleAnimations.UpdateNormalizedTime(Arm2.Index, arm2Input, Arm2.Looping);
        _vehicleAnimations.UpdateNormalizedTime(Bucket.Index, bucketInput, Bucket.Looping);
        _vehicleAnimations.UpdateNormalizedTime(TurretRotation.Index, turretRotationInput, TurretRotation.Looping);
    }
}

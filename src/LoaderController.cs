/*
 * Loader that polls arm, bucket and movement inputs each frame. Each drives the animation at that
 * control's index with its looping flag.
 */
using System;
using System.Linq;
using UnityEngine;

public class LoaderController : VehicleAnimationController
{
    public AnimationInputData Arm;
    public AnimationInputData Bucket;
    public AnimationInputData LoaderMovement;



    protected override void PollOpperateInputs()
    {
        float armAngle = PollAnimationInput(Arm);
        float bucket = PollAnimationInput(Bucket);
        float loaderMovement = PollAnimationInput(LoaderMovement);

        _vehicleAnimations.UpdateNormalizedTime(Arm.Index, armAngle, Arm.Looping);
        _vehicleAnimations.UpdateNormalizedTime(Bucket.Index, bucket, Bucket.Looping);
        _vehicleAnimations.UpdateNormalizedTime(LoaderMovement.Index, loaderMovement, LoaderMovement.Looping);
    }
}

/*
 * Two-stage forklift lift driven by one input. Part 1 advances until it nears its end, then part 2
 * takes over. Part 1 can move again only once part 2 is back near its start.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityStandardAssets.CrossPlatformInput;

public class ForkliftController : VehicleAnimationController
{
    public AnimationInputData InputData;

    public const float ZERO = 0.0f;
    public const float ONE = 1.0f;
    public const float MAX = 2.0f;

    private AnimatorPlayData _part1;
    private AnimatorPlayData _part2;


    protected override void PollOpperateInputs()
    {
        if (_part1 == null)
        {
            _part1 = _vehicleAnimations.GetPlayData(0);
        }

        if (_part2 == null)
        {
            _part2 = _vehicleAnimations.GetPlayData(1);
        }

        float input = PollAnimationInput(InputData);

        // Part 1 moves only while below full time, so it stops at 1 on the way up.
        if (_part1.NormalizedTime < ONE)
        {
            _vehicleAnimations.UpdateNormalizedTime(0, input, InputData.Looping);
        }

        // Past 0.99, the input drives part 2 instead.
        if (_part1.NormalizedTime > 0.99f)
        {
            _vehicleAnimations.UpdateNormalizedTime(1, input, InputData.Looping);

            // With part 2 lowered to near zero and part 1 at its end, part 1 also gets the input
            // and can lower again.
            if (_part2.NormalizedTime < 0.01f && _part1.NormalizedTime >= ONE)
            {
                _vehicleAnimations.UpdateNormalizedTime(0, input, InputData.Looping);
            }
        }

    }

}

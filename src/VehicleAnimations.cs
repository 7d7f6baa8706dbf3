using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The animation slots of one vehicle's Animator.
/// </summary>
public class VehicleAnimations
{
    private readonly Animator _animator;
    private readonly Dictionary<int, AnimatorPlayData> _playData = new Dictionary<int, AnimatorPlayData>();

    public VehicleAnimations(Animator animator)
    {
        _animator = animator;
    }

    public AnimatorPlayData GetPlayData(int index)
    {
        AnimatorPlayData playData;
        if (!_playData.TryGetValue(index, out playData))
        {
            playData = new AnimatorPlayData(_animator, index);
            _playData[index] = playData;
        }
        return playData;
    }

    /// <summary>
    /// Moves the slot's time by delta, wrapped into 0..1 when looping, else clamped to 0..1.
    /// </summary>
    public void UpdateNormalizedTime(int index, float delta, bool looping)
    {
        AnimatorPlayData playData = GetPlayData(index);
        float time = playData.NormalizedTime + delta;
        playData.SetNormalizedTime(looping ? Mathf.Repeat(time, 1) : Mathf.Clamp01(time));
    }
}

using UnityEngine;

/// <summary>
/// One animation slot, played on the Animator layer of the same index.
/// </summary>
public class AnimatorPlayData
{
    private readonly Animator _animator;
    private readonly int _layer;

    public AnimatorPlayData(Animator animator, int layer)
    {
        _animator = animator;
        _layer = layer;
    }

    public float NormalizedTime { get; private set; }

    /// <summary>
    /// Plays the layer's current state at the given time.
    /// </summary>
    public void SetNormalizedTime(float normalizedTime)
    {
        NormalizedTime = normalizedTime;
        _animator.Play(0, _layer, normalizedTime);
    }
}

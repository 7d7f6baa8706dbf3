using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Base of the vehicles: their parts are animations whose time the controls move, so the Animator
/// does not play on its own.
/// </summary>
public abstract class VehicleAnimationController : MonoBehaviour
{
    public const float INPUT_UP_VALUE = 1;
    public const float INPUT_DOWN_VALUE = -1;

    protected VehicleAnimations _vehicleAnimations;
    private Animator _animator;

    protected virtual void Awake()
    {
        _animator = GetComponentInChildren<Animator>();
        _vehicleAnimations = new VehicleAnimations(_animator);
    }

    protected virtual void Start()
    {
        _animator.speed = 0;
    }

    protected virtual void Update()
    {
        PollOpperateInputs();
    }

    protected abstract void PollOpperateInputs();

    /// <summary>
    /// A negative control's axis carries negative values, so the two axes are summed.
    /// </summary>
    protected float PollAnimationInput(AnimationInputData data)
    {
        float input = CrossPlatformInputManager.GetAxis(data.PositiveInput.ToString()) + CrossPlatformInputManager.GetAxis(data.NegativeInput.ToString());
        return input * data.Speed * Time.deltaTime;
    }
}

using UnityEngine;

/// <summary>
/// An object that a vehicle picks up; the objective logic sets its state.
/// </summary>
public class PickupObject : MonoBehaviour
{
    public enum StatePickup
    {
        Waiting,
        Complete
    }

    public StatePickup PickupState;
}

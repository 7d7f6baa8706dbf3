using System;
using UnityEngine;

/// <summary>
/// The hook at the end of the crane's rope. Its trigger finds the pickup it touches, which Hook
/// then carries by parenting it to the hook.
/// </summary>
public class CraneHook : MonoBehaviour
{
    public Action<CranePickupObject> OnCraneObjectiveHit;
    public CranePickupObject currentObjective;

    public bool Hooked { get; private set; }

    public Rigidbody Rigidbody
    {
        get { return GetComponent<Rigidbody>(); }
    }

    /// <summary>
    /// With nothing touched, nothing changes.
    /// </summary>
    public void Hook()
    {
        if (currentObjective == null)
        {
            return;
        }
        currentObjective.transform.parent = transform;
        Hooked = true;
    }

    /// <summary>
    /// Releases the pickup where it is.
    /// </summary>
    public void UnHook()
    {
        if (Hooked)
        {
            currentObjective.transform.parent = null;
            Hooked = false;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        CranePickupObject pickup = other.GetComponent<CranePickupObject>();
        if (pickup != null && !Hooked)
        {
            SetObjective(pickup);
        }
    }

    /// <summary>
    /// The carried pickup stays the objective while hooked.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (!Hooked && currentObjective != null && other.gameObject == currentObjective.gameObject)
        {
            SetObjective(null);
        }
    }

    private void SetObjective(CranePickupObject pickup)
    {
        currentObjective = pickup;
        if (OnCraneObjectiveHit != null)
        {
            OnCraneObjectiveHit(pickup);
        }
    }
}

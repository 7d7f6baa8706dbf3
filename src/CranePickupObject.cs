using UnityEngine;

/// <summary>
/// A pickup for the crane's hook: the rope may play out CraneRopeOffset further while it is
/// carried, and the hook bone points at HookLocation.
/// </summary>
public class CranePickupObject : PickupObject
{
    public float CraneRopeOffset;
    public Transform HookLocation;
}

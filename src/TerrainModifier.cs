using UnityEngine;

/// <summary>
/// Shapes the terrain where the dump truck's load falls while it is on.
/// </summary>
public class TerrainModifier : MonoBehaviour
{
}

using System;

/// <summary>
/// One animated part: its animation slot, speed, and the pair of controls that drive it.
/// </summary>
[Serializable]
public class AnimationInputData
{
    public int Index;
    public float Speed;
    public bool Looping;
    public VehicleInputs PositiveInput;
    public VehicleInputs NegativeInput;
}

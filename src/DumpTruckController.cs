/*
 * Runs a dump truck's bed and hatch animations from a single button. Each press flips the
 * direction, and from then on both animations keep moving at their set speeds. The dump
 * animation's normalized time is capped at 0.98. When it rises past dumpingStartValue,
 * DumpingStart fires and the child TerrainModifier and sand effect are switched on. When it falls
 * back below, DumpingEnd fires and they are switched off. OnDumpingComplete and
 * OnDumpTruckProgress are public entry points that end terrain modification and shrink the sand
 * mesh.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityStandardAssets.CrossPlatformInput;

public class DumpTruckController : VehicleAnimationController
{
    public AnimationInputData InputDataDump;
    public AnimationInputData InputDataHatch;

    [Serializable]
    public class DumpingStartEvent : UnityEvent { }
    [Serializable]
    public class DumpingEndEvent : UnityEvent { }

    [Space(15)]
    public DumpingStartEvent DumpingStart;

    [Space(15)]
    public DumpingEndEvent DumpingEnd;

    /// <summary>
    /// Per-frame inputs last passed to UpdateNormalizedTime, exposed for inspection.
    /// </summary>
    public float _inputDump;
    public float _inputHatch;

    /// <summary>
    /// Nothing here clears _isAnimating, so after the first press the animations keep moving in the
    /// _forward direction.
    /// </summary>
    public bool _isAnimating;
    public bool _forward;

    public Transform SandMesh;

    public GameObject SandFX;

    //at what point of the animation the "event" takes place
    public float dumpingStartValue = 0.5f;

    /// <summary>
    /// Cached on the first poll from animation slots 0 and 1.
    /// </summary>
    private AnimatorPlayData _playDataDump;
    private AnimatorPlayData _playDataHatch;

    private GameObject terrainModifier;
    /// <summary>
    /// Once set, this stops a later upward crossing from re-enabling the terrain modifier.
    /// </summary>
    private bool finishedDumping;

    /// <summary>
    /// The modifier starts inactive and is enabled only when the dump crosses its threshold.
    /// </summary>
    protected override void Start()
    {
       
        base.Start();
        TerrainModifier modifier = GetComponentInChildren<TerrainModifier>();
        terrainModifier = modifier != null ? modifier.gameObject : null;

        if( terrainModifier != null )
        {
            terrainModifier.SetActive(false);
        }

        finishedDumping = false;
    }

    /// <summary>
    /// Latches finishedDumping; nothing in this class clears it.
    /// </summary>
    public void OnDumpingComplete()
    {
        if (terrainModifier != null)
        {
            terrainModifier.SetActive(false);
        }

        finishedDumping = true;
    }

    public void OnDumpTruckProgress( float progress )
    {
        // Progress from 0 to 1 shrinks the z scale from 1 to 0; for example, 0.25 gives 0.75.
        SandMesh.localScale = new Vector3(SandMesh.localScale.x, SandMesh.localScale.y, 1.0f - progress);
    }


    protected override void PollOpperateInputs()
    {
        if (_playDataDump == null)
        {
            _playDataDump = _vehicleAnimations.GetPlayData(0);
            _playDataHatch = _vehicleAnimations.GetPlayData(1);
        }
        PollButtonAction();

        if (_isAnimating)
        {
            if (_forward)
            {
                _inputDump = INPUT_UP_VALUE * InputDataDump.Speed * Time.deltaTime;
                _inputHatch =  INPUT_UP_VALUE * InputDataHatch.Speed * Time.deltaTime;

            }
            else
            {
                _inputDump = INPUT_DOWN_VALUE * InputDataDump.Speed * Time.deltaTime;
                _inputHatch = INPUT_DOWN_VALUE * InputDataHatch.Speed * Time.deltaTime;

            }
        }
        else
        {
            _inputDump = 0;
            _inputHatch = 0;
        }

       

        // Read before the update so threshold crossings in both directions can be detected.
        float prevDumpValue = _playDataDump.NormalizedTime;

        _vehicleAnimations.UpdateNormalizedTime(InputDataDump.Index, _inputDump, InputDataDump.Looping);
        _vehicleAnimations.UpdateNormalizedTime(InputDataHatch.Index, _inputHatch, InputDataHatch.Looping);


        if( _playDataDump.NormalizedTime > 0.98f)
        {
            _playDataDump.SetNormalizedTime(0.98f);
        }


        // Edge detection fires once per crossing; with a threshold of 0.5, a step from 0.49 to
        // 0.51 triggers it. SandFX is switched only when a terrain modifier exists and dumping has
        // not finished.
        if (prevDumpValue < dumpingStartValue && _playDataDump.NormalizedTime >= dumpingStartValue && DumpingStart != null)
        {
            DumpingStart.Invoke();

            if (terrainModifier != null && !finishedDumping)
            {
                terrainModifier.SetActive(true);
                SandFX.SetActive(true);
            }
        }

        // The downward crossing disables the modifier and effect even after dumping has finished.
        if (prevDumpValue >= dumpingStartValue && _playDataDump.NormalizedTime < dumpingStartValue && DumpingEnd != null)
        {
            DumpingEnd.Invoke();
            if (terrainModifier != null)
            {
                terrainModifier.SetActive(false);
                SandFX.SetActive(false);
            }
        }


    }

    /// <summary>
    /// Since _forward starts false, the first press moves both animations forward and later presses
    /// alternate.
    /// </summary>
    void PollButtonAction()
    {
        bool button = CrossPlatformInputManager.GetButtonDown(InputDataDump.PositiveInput.ToString());

        if (button)
        {
            _isAnimating = true;
            _forward = !_forward;
        }

    }


}

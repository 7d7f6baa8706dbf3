/*
 * Runs a crane vehicle. On Awake it spawns a hook from a prefab, joins it to the crane with a
 * ConfigurableJoint whose linear axes are locked, and creates a looping 3D audio source for each
 * configured clip. Update plays the arm and turret sounds, and PollOpperateInputs drives the arm
 * and turret animations. LateUpdate first runs RopeControll, which reels the hook by moving the
 * joint's connected anchor inside a length limited by raycasts against CableMask. It then places
 * two sprite markers by raycast. The vehicle action button toggles hooking, and the hook's
 * objective-hit event turns that button on or off.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class CraneController : VehicleAnimationController
{
    /// <summary>
    /// Pairs an optional source with a clip and two pitch ranges. PlayAudio uses the "Up" range
    /// when the summed input is negative and the "Down" range when it is positive.
    /// </summary>
    [Serializable]
    public class AudioSettings
    {
        public AudioSource AudioSource;
        public AudioClip clip;
        
        public float MaxPitchUp = 1.0f;
        public float MinPitchUp = 1.0f;
        public float MaxPitchDown = 1.0f;
        public float MinPitchDown = 1.0f;
    }

    [Header("Crane Info")]
    public Transform CablesStartLocation;
    public Transform HookBone;
    /// <summary>
    /// Local Euler rotation the hook bone eases back toward while nothing is hooked.
    /// </summary>
    public Vector3 HookBoneDefaultRotation = new Vector3(-90, -90, 0);
    /// <summary>
    /// Applied after the hook bone is aimed relative to the hooked objective's HookLocation.
    /// </summary>
    public Vector3 HookBoneRotationOffset;
    /// <summary>
    /// Upper bound for hookLoc, and the distance limit of both rope-length raycasts.
    /// </summary>
    public float MaxcableLength;
    /// <summary>
    /// Added to the measured drop, so the rope may reach this far past the surface hit before the
    /// MaxcableLength clamp.
    /// </summary>
    public float CableOffset = 0.5f;
    public bool ShowDebug;
    /// <summary>
    /// Layers hit by the rope-length raycasts, and by the hook cross raycast while nothing is
    /// hooked.
    /// </summary>
    public LayerMask CableMask;

    [Header("Icon")]
    public SpriteRenderer HookCrossIcon;
    public SpriteRenderer AimCrossIcon;
    public Vector3 CrossRotationOffset;
    public Color HitColor = Color.green;
    public Color DefaultColor = Color.red;
    /// <summary>
    /// Layers for the straight-down aim raycast, and for the hook cross raycast while hooked.
    /// </summary>
    public LayerMask AimCrossMask;
    /// <summary>
    /// Lifts the aim cross above its hit point and pulls the hook cross back along its ray.
    /// </summary>
    public float CrossHeightOffset;

    [Header("Audio")]
    public AudioSettings AudioSourceArmAnge;
    public AudioSettings AudioSourceArmExtent;
    public AudioSettings AudioSourceTurret;
    public AudioSettings AudioSourceRope;

    [Header("Prefab")]
    public GameObject CraneHookPrefab;

    [Header("Animation Input")]

    public AnimationInputData ArmAngle;
    public AnimationInputData ArmExtent;
    public AnimationInputData HookExtent;
    public AnimationInputData TurretRotation;

    /// <summary>
    /// Added to this object in CreateJoint; its connectedAnchor carries the rope length.
    /// </summary>
    protected ConfigurableJoint joint;
    /// <summary>
    /// Current rope length in the hook's local y, kept between 0 and the computed maximum in
    /// RopeControll.
    /// </summary>
    protected float hookLoc = 0;
    protected CraneHook craneHook;

    /// <summary>
    /// Order matters: the hook must exist before its event is subscribed and before CreateJoint
    /// reads its Rigidbody.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        craneHook = CreateHook();
        craneHook.OnCraneObjectiveHit += OnCraneObjectiveHit;
        CreateJoint();
        CreateAudio();
    }

    protected void CreateAudio()
    {
        CreateAudioSource(AudioSourceArmExtent, "AudioSourceArmExtent");
        CreateAudioSource(AudioSourceArmAnge, "AudioSourceArmAnge");
        CreateAudioSource(AudioSourceTurret, "AudioSourceTurret");
        CreateAudioSource(AudioSourceRope, "AudioSourceRope");
    }

    /// <summary>
    /// With no clip, nothing is created or assigned, so the source can stay null and both PlayAudio
    /// overloads skip it.
    /// </summary>
    protected void CreateAudioSource(AudioSettings audioSettings, string name)
    {
        if (audioSettings.clip == null)
        {
            return;
        }

        // With no source assigned, a child object is made at the crane's origin with a fully 3D
        // spatial blend.
        if (audioSettings.AudioSource == null)
        {
            GameObject soundObject = new GameObject(name);
            soundObject.transform.parent = this.transform;
            soundObject.transform.localPosition = Vector3.zero;
            audioSettings.AudioSource = soundObject.AddComponent<AudioSource>();
            audioSettings.AudioSource.spatialBlend = 1;
            audioSettings.AudioSource.spread = 8;
        }

        audioSettings.AudioSource.clip = audioSettings.clip;
        // Assigning the clip does not start it; PlayAudio starts it once input arrives.
        audioSettings.AudioSource.Stop();      
    }


    /// <summary>
    /// Locked linear motion keeps the hook's connected anchor on the crane's anchor, so changing
    /// connectedAnchor alone changes the rope length. Only angular X is locked, so the hook can
    /// still swing about the other two axes.
    /// </summary>
    protected void CreateJoint()
    {
        joint = gameObject.AddComponent<ConfigurableJoint>();
        joint.connectedBody = craneHook.Rigidbody;
        joint.connectedAnchor = new Vector3(0, 2, 0);
        joint.xMotion = ConfigurableJointMotion.Locked;
        joint.yMotion = ConfigurableJointMotion.Locked;
        joint.zMotion = ConfigurableJointMotion.Locked;
        joint.angularXMotion = ConfigurableJointMotion.Locked;
        // Turned off so the anchor set by hand in RopeControll is not recomputed by the physics
        // engine.
        joint.autoConfigureConnectedAnchor = false;

    }

    /// <summary>
    /// The hook reports the pickup object it is over, or null; the action button is enabled only
    /// when there is one.
    /// </summary>
    protected void OnCraneObjectiveHit(CranePickupObject craneObj)
    {
        CrossPlatformInputManager.SetActive(VehicleInputs.VehicleAction.ToString(), craneObj != null);
    }

    protected CraneHook CreateHook()
    {
        // Spawned 2 units above the cable start, which matches the connected anchor's initial y of
        // 2.
        GameObject hook = (GameObject)GameObject.Instantiate(CraneHookPrefab, CablesStartLocation.transform.position + new Vector3(0, 2, 0), Quaternion.identity);
        hook.transform.position = CablesStartLocation.transform.position + new Vector3(0, 2, 0);
        return hook.GetComponent<CraneHook>();
    }

    protected void LateUpdate()
    {
        RopeControll();
        ShowCrossIcon();
    }

    /// <summary>
    /// Moves the hook cross to where a ray from the cable start toward the hook hits. Moves the aim
    /// cross to the ground straight below the cable start.
    /// </summary>
    protected void ShowCrossIcon()
    {
        RaycastHit hit;

        Vector3 dir = Vector3.Normalize(craneHook.transform.position - CablesStartLocation.position);


        // This is the squared distance. The Lerp weight Mathf.Clamp01(dist - 2) points the ray
        // straight down at a squared distance of 2 or less and follows the rope at 3 or more. For
        // example, 2.5 blends the two directions halfway.
        float dist = Vector3.SqrMagnitude(craneHook.transform.position - CablesStartLocation.position);
        dir = Vector3.Lerp(Vector3.down, dir, Mathf.Clamp01(dist - 2));
        dir.Normalize();

        LayerMask mask = craneHook.Hooked ? AimCrossMask : CableMask;


        if (HookCrossIcon != null)
        {
            if (Physics.Raycast(CablesStartLocation.position, dir, out hit, float.MaxValue, mask.value))
            {
                HookCrossIcon.gameObject.SetActive(true);

                // Placed CrossHeightOffset short of the hit along the ray, facing along the
                // surface normal.
                HookCrossIcon.transform.position = CablesStartLocation.position + dir * (hit.distance - CrossHeightOffset);
                HookCrossIcon.transform.rotation = Quaternion.LookRotation(hit.normal);

                CranePickupObject pickupObject = hit.transform.GetComponent<CranePickupObject>();
                // The hit color shows only for a pickup object whose state is not Complete; every
                // other hit uses the default color.
                if (pickupObject != null && pickupObject.PickupState != PickupObject.StatePickup.Complete)
                {
                    HookCrossIcon.color = HitColor;
                }
                else
                {
                    HookCrossIcon.color = DefaultColor;
                }

            }
            else
            {
                HookCrossIcon.gameObject.SetActive(false);
            }
        }


        if (AimCrossIcon != null)
        {
            // This ray ignores the rope direction and always points straight down from the cable
            // start.
            if (Physics.Raycast(CablesStartLocation.position, Vector3.down, out hit, float.MaxValue, AimCrossMask.value))
            {
                AimCrossIcon.gameObject.SetActive(true);
                AimCrossIcon.transform.position = hit.point + new Vector3(0, CrossHeightOffset, 0);
                AimCrossIcon.transform.rotation = Quaternion.LookRotation(hit.normal);
            }
            else
            {
                AimCrossIcon.gameObject.SetActive(false);
            }
        }


    }


    /// <summary>
    /// The matrix has the cable start as translation, no rotation, and the hook's localScale as
    /// scale. Mapping a hit through its inverse and negating y gives the vertical drop below the
    /// cable start, divided by that scale. For example, a hit 6 units below at scale 1 gives
    /// maxLength 6. The first ray follows the rope and the fallback points straight down. If both
    /// miss, maxLength stays MaxcableLength.
    /// </summary>
    protected virtual void RopeControll()
    {
        Matrix4x4 cableStartMatrix = Matrix4x4.identity;
        cableStartMatrix.SetTRS(CablesStartLocation.position, Quaternion.identity, craneHook.transform.localScale);

        RaycastHit hit;
        float maxLength = MaxcableLength;

        Vector3 dir = Vector3.Normalize(craneHook.transform.position - CablesStartLocation.position);

        if (Physics.Raycast(CablesStartLocation.position, dir, out hit, MaxcableLength, CableMask.value))
        {
            maxLength = -cableStartMatrix.inverse.MultiplyPoint(hit.point).y;
            if (ShowDebug)
            {
                Debug.DrawLine(CablesStartLocation.position, hit.point);
            }
        }
        else if (Physics.Raycast(CablesStartLocation.position, Vector3.down, out hit, MaxcableLength, CableMask.value))
        {
            maxLength = -cableStartMatrix.inverse.MultiplyPoint(hit.point).y;
            if (ShowDebug)
            {
                Debug.DrawLine(CablesStartLocation.position, hit.point);
            }
        }


        // Added straight to hookLoc, so the sign of the input sets the reel direction.
        float input = PollAnimationInput(HookExtent);

        // While the hook has an objective, that objective's CraneRopeOffset lengthens the allowed
        // rope.
        float objOffset = craneHook.currentObjective != null ? craneHook.currentObjective.CraneRopeOffset : 0;

        hookLoc += input;

        // Example: maxLength 6, CableOffset 0.5, objOffset 0 and MaxcableLength 10 give 6.5, so
        // hookLoc stays within 0 to 6.5.
        float maxCableCalc = Mathf.Clamp(maxLength + CableOffset + objOffset, 0, MaxcableLength);
        hookLoc = Mathf.Clamp(hookLoc, 0, maxCableCalc);

        // The rope sound plays only while hookLoc is between 5% and 95% of the current maximum.
        PlayAudio(AudioSourceRope, HookExtent.PositiveInput.ToString(), HookExtent.NegativeInput.ToString(), hookLoc / maxCableCalc);

        // The point hookLoc units up the hook's local y is held on the crane anchor. The anchor is
        // recomputed every frame because the cable start moves with the arm.
        joint.connectedAnchor = new Vector3(0, hookLoc, 0);
        joint.anchor = transform.InverseTransformPoint(CablesStartLocation.position);

        HookBone.position = craneHook.transform.position;

        if (craneHook.Hooked)
        {
            // While hooked, the bone faces away from the objective's HookLocation and then takes
            // the offset.
            HookBone.rotation = Quaternion.LookRotation(HookBone.position - craneHook.currentObjective.HookLocation.position) * Quaternion.Euler(HookBoneRotationOffset);
        }
        else
        {
            // The Slerp factor is 0.6 times deltaTime, so the bone eases toward its rest rotation
            // a little more each frame.
            HookBone.localRotation = Quaternion.Slerp(HookBone.localRotation, Quaternion.Euler(HookBoneDefaultRotation), 0.6f * Time.deltaTime);
        }


        // Each press toggles the hook, and the button label is renamed to the action a further
        // press will perform.
        if (CrossPlatformInputManager.GetButtonDown(VehicleInputs.VehicleAction.ToString()))
        {
            if (craneHook.Hooked)
            {
                CrossPlatformInputManager.SetName(VehicleInputs.VehicleAction.ToString(), "ATTATCH");
                craneHook.UnHook();
                return;
            }
            else
            {
                CrossPlatformInputManager.SetName(VehicleInputs.VehicleAction.ToString(), "DETATCH");
                craneHook.Hook();
                return;
            }
        }
    }


    /// <summary>
    /// Sums both named axes. Negative totals map -input onto the Up range and positive totals map
    /// onto the Down range; Lerp clamps, so magnitudes above 1 give the range's maximum. A zero
    /// total stops the sound. Otherwise the sound starts only if it is not already playing, so the
    /// clip is not restarted every frame.
    /// </summary>
    protected void PlayAudio(AudioSettings audioSettings, string PositiveInput, string NegativeInput)
    {
        if (audioSettings.AudioSource == null)
        {
            return;
        }

        float input = CrossPlatformInputManager.GetAxis(PositiveInput);
        input += CrossPlatformInputManager.GetAxis(NegativeInput);

        if (input < 0)
        {
            audioSettings.AudioSource.pitch = Mathf.Lerp(audioSettings.MinPitchUp, audioSettings.MaxPitchUp, -input);
        }

        if (input > 0)
        {
            audioSettings.AudioSource.pitch = Mathf.Lerp(audioSettings.MinPitchDown, audioSettings.MaxPitchDown, input);
        }


        if (input == 0)
        {
            audioSettings.AudioSource.Stop();
        }
        else
        {
            if (!audioSettings.AudioSource.isPlaying)
            {
                audioSettings.AudioSource.Play();
            }

        }
        audioSettings.AudioSource.loop = true;
    }
    /// <summary>
    /// Uses the normalized time of the animation at animationIndex as the gate value for the
    /// four-argument PlayAudio.
    /// </summary>
    protected void PlayAudioAnimation(AudioSettings audioSettings, string PositiveInput, string NegativeInput, int animationIndex)
    {
        AnimatorPlayData animatorPlay = _vehicleAnimations.GetPlayData(animationIndex);
        float value = animatorPlay.NormalizedTime;
   
        PlayAudio(audioSettings, PositiveInput, NegativeInput, value);

    }

    /// <summary>
    /// Outside 0.05 to 0.95 the sound is stopped, so it cuts out near both ends of travel whatever
    /// the input.
    /// </summary>
    protected void PlayAudio(AudioSettings audioSettings, string PositiveInput, string NegativeInput, float value)
    {
        if (audioSettings.AudioSource == null)
        {
            return;
        }

        if (value <= 0.95f && value >= 0.05f)
        {
            PlayAudio(audioSettings, PositiveInput, NegativeInput);
        }
        else
        {
            audioSettings.AudioSource.Stop();
        }

    }

    /// <summary>
    /// The arm sounds are gated by their animation positions; the turret sound depends only on
    /// input.
    /// </summary>
    protected override void Update()
    {
        base.Update();
        PlayAudioAnimation(AudioSourceArmAnge, ArmAngle.PositiveInput.ToString(), ArmAngle.NegativeInput.ToString(), ArmAngle.Index);
        PlayAudioAnimation(AudioSourceArmExtent, ArmExtent.PositiveInput.ToString(), ArmExtent.NegativeInput.ToString(), ArmExtent.Index);
        PlayAudio(AudioSourceTurret, TurretRotation.PositiveInput.ToString(), TurretRotation.NegativeInput.ToString());
    }

    /// <summary>
    /// Each control's polled input goes to the animation at that control's index, along with its
    /// looping flag.
    /// </summary>
    protected override void PollOpperateInputs()
    {
        float armAngle = PollAnimationInput(ArmAngle);
        float armExtend = PollAnimationInput(ArmExtent);
        float turretRotation = PollAnimationInput(TurretRotation);

        _vehicleAnimations.UpdateNormalizedTime(ArmAngle.Index, armAngle, ArmAngle.Looping);
        _vehicleAnimations.UpdateNormalizedTime(ArmExtent.Index, armExtend, ArmExtent.Looping);
        _vehicleAnimations.UpdateNormalizedTime(TurretRotation.Index, turretRotation, TurretRotation.Looping);
    }
}

/*
 * Pulses the object's scale every frame on all three axes. Each axis moves between startScale
 * minus pulseScale and startScale plus pulseScale.
 */
using UnityEngine;

public class ScaleWobble : MonoBehaviour {
    public float pulseScale;
    public Vector3 startScale;
    public float speed = 1;

    void Update()
    {
        Vector3 scale = Vector3.one;
        // Uses unscaled time, so the pulse keeps moving while Time.timeScale is 0. With speed 1,
        // one cycle takes about 6.28 seconds.
        scale.x = startScale.x + (float)(System.Math.Cos(Time.unscaledTime * speed) * pulseScale);
        scale.y = startScale.y + (float)(System.Math.Cos(Time.unscaledTime * speed) * pulseScale);
        scale.z = startScale.z + (float)(System.Math.Cos(Time.unscaledTime * speed) * pulseScale);
        transform.localScale = scale;
    }
}

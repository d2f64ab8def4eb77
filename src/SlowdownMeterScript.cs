/*
 * Moves and scales a meter between two poses according to a 0–1 value.
 */
using UnityEngine;

public class SlowdownMeterScript : MonoBehaviour
{
    // variables representing starting loc/scale, through to meter's end;
    public Transform meterTransform;
    public Vector3 startLoc;
    public Vector3 startScale;
    public Vector3 endLoc;
    public Vector3 endScale;

    public void setSlowdownMeter(float normalizedSlowdownValue)
    {
        // The order is reversed: 1 gives the start pose, 0 the end pose, 0.5 the midpoint.
        // Vector3.Lerp clamps values outside 0–1.
        Vector3 locationOffset = Vector3.Lerp(endLoc, startLoc, normalizedSlowdownValue);
        Vector3 sizeOffset = Vector3.Lerp(endScale, startScale, normalizedSlowdownValue);

        meterTransform.localPosition = locationOffset;
        meterTransform.localScale = sizeOffset;
    }
}

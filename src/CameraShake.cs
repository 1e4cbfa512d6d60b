using UnityEngine;

/// <summary>
/// Shakes the object around its local position by random offsets, then puts it back.
/// </summary>
public class CameraShake : MonoBehaviour
{
    // Largest offset in units for a power of 1.
    private const float SHAKE_AMOUNT = 0.1f;

    private Vector3 originalPosition;
    private float shakePower;
    private float shakeTimeLeft;
    private bool shaking;

    public void startShaking(float power, float seconds)
    {
        // A shake started during another one keeps the first resting position, not a shaken one.
        if (!shaking)
        {
            originalPosition = transform.localPosition;
        }
        shakePower = power;
        shakeTimeLeft = seconds;
        shaking = true;
    }

    void Update()
    {
        if (!shaking)
        {
            return;
        }

        shakeTimeLeft -= Time.deltaTime;
        if (shakeTimeLeft > 0f)
        {
            float range = shakePower * SHAKE_AMOUNT;
            transform.localPosition = originalPosition + new Vector3(Random.Range(-range, range), Random.Range(-range, range), 0f);
        }
        else
        {
            transform.localPosition = originalPosition;
            shaking = false;
        }
    }
}

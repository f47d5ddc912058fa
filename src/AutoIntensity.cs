using UnityEngine;

/// <summary>
/// Turns the sun about X at skySpeed degrees a second and sets its light from the sun's height.
/// </summary>
[RequireComponent(typeof(Light))]
public class AutoIntensity : MonoBehaviour
{
    // KnobController keeps this within 0..100.
    public float skySpeed;

    Light sun;

    void Start()
    {
        sun = GetComponent<Light>();
    }

    void Update()
    {
        transform.Rotate(skySpeed * Time.deltaTime, 0, 0);

        // The light shines along forward: 1 with the sun straight overhead, 0 at or below the
        // horizon.
        sun.intensity = Mathf.Clamp01(Vector3.Dot(transform.forward, Vector3.down));
    }
}

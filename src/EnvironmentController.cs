/*
 * Moves an environment transform vertically, mapping currentValue between minHeight and maxHeight.
 */
using UnityEngine;

public class EnvironmentController : MonoBehaviour
{
    public float minHeight = 0f;
    public float maxHeight;
    float currentHeight;

    float lastValue;

    public float currentValue = 0;

    public Transform environment;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Repositions only on frames where currentValue changed; Mathf.Lerp clamps values outside
        // 0 to 1.
        if (lastValue != currentValue)
        {
            currentHeight = Mathf.Lerp(minHeight, maxHeight, currentValue);

            environment.position = new Vector3(0, currentHeight, 0);
        }

        lastValue = currentValue;
    }

}

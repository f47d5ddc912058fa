/*
 * Makes a UI element breathe: Update scales its RectTransform up and down around the size it had
 * at Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Breathe2D : MonoBehaviour
{
    public float amplitude;
    public float frequency;
    public float ratio;
    public float rate;

    private float offset;
    private bool breathing;

    private RectTransform rect;
    private Vector3 initialScale;
    private Vector2 scale;

    void Awake()
    {
        rect = GetComponent<RectTransform>();
        initialScale = rect.localScale;

        // A random offset in 0 to 1 shifts both phase and speed, so copies fall out of step.
        offset = Random.value;
    }

    void Start()
    {
        breathing = true;
    }

    void Update()
    {
        if (breathing)
        {
            // The sine runs from -1 to 1, so with ratio 1.1 the scale swings between initial ÷ 1.1
            // and initial × 1.1.
            scale.x = initialScale.x * Mathf.Pow(ratio, Mathf.Sin((Time.time + offset) * (rate + offset)));
            scale.y = initialScale.y * Mathf.Pow(ratio, Mathf.Sin((Time.time + offset) * (rate + offset)));
            rect.localScale = scale;
        }
    }

    IEnumerator Breathe()
    {
        yield return null;
    }
}

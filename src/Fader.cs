/*
 * Fades a UI Image's alpha between transparent and opaque over fadeTime seconds, changing one step
 * per frame. Awake caches the Image, and both fade coroutines need it, so start them with
 * StartCoroutine only after Awake has run.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class Fader : MonoBehaviour
{
    Image image;

    /// <summary>
    /// Duration in seconds; at zero or below, the loops never run and alpha stays unchanged.
    /// </summary>
    public float fadeTime = 1;

    public void Awake()
    {
        image = GetComponent<Image>();
    }

    public IEnumerator FadeToBlack()
    {
        // Keeps the current RGB, but the fade always starts at alpha 0 whatever the current alpha
        // is.
        var imageColor = image.color;

        float startAlpha = 0f;
        float endAlpha = 1f;

        float curLerpTime = 0;
        float lerpTimeTotal = fadeTime;

        while (curLerpTime < lerpTimeTotal)
        {
            curLerpTime += Time.deltaTime;
            // Clamping makes the last frame land exactly on endAlpha: with fadeTime 1 and 0.3 s
            // frames, time goes 0.3, 0.6, 0.9, then 1.2, which is clamped to 1, giving alpha 1.
            if (curLerpTime > lerpTimeTotal)
            {
                curLerpTime = lerpTimeTotal;
            }
            float perc = curLerpTime / lerpTimeTotal;
            imageColor.a = Mathf.Lerp(startAlpha, endAlpha, perc);
            image.color = imageColor;

            yield return null;
        }
    }

    public IEnumerator FadeFromBlack()
    {
        // Jumps to full opacity first, then fades to transparent.
        var imageColor = image.color;

        float startAlpha = 1f;
        float endAlpha = 0f;

        float curLerpTime = 0;
        float lerpTimeTotal = fadeTime;

        while (curLerpTime < lerpTimeTotal)
        {
            curLerpTime += Time.deltaTime;
            if (curLerpTime > lerpTimeTotal)
            {
                curLerpTime = lerpTimeTotal;
            }
            float perc = curLerpTime / lerpTimeTotal;
            imageColor.a = Mathf.Lerp(startAlpha, endAlpha, perc);
            image.color = imageColor;

            yield return null;
        }
    }
}

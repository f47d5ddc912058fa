/*
 * Routes MIDI knob drags to scene objects. knobs[0] changes the sky speed, knobs[1] spins the
 * whole blind, and knobs[2] turns its bottom rail; knobs needs at least three entries.
 */
using UnityEngine;

public class KnobController : MonoBehaviour
{
    public MidiKnob[] knobs;

    public Blinds blinds;
    
    public AutoIntensity autoIntensity;

    // Use this for initialization
    void Start()
    {

        if (blinds == null)
        {
            blinds = FindObjectOfType<Blinds>();

        }
    }

    // Update is called once per frame
    void Update()
    {

        if (Mathf.Abs(knobs[0].deltaX) > 0)
        {
            // Each unit of mouse movement adds 0.05, and the result is clamped to 0 to 100.
            autoIntensity.skySpeed += (knobs[0].deltaX * .05f);
              
            if(autoIntensity.skySpeed  < 0)
            {
                autoIntensity.skySpeed  = 0;

            }
            else if(autoIntensity.skySpeed  > 100)
            {
                autoIntensity.skySpeed   = 100;

            }
  
        }

        if (Mathf.Abs(knobs[1].deltaX) > 0)
        {
            blinds.SpinBlinds(knobs[1].deltaX);

        }

        if (Mathf.Abs(knobs[2].deltaX) > 0)
        {
            blinds.SpinBottomBlind(knobs[2].deltaX);

        }
    }
}

/*
 * Pushes MIDI slider values into the scene while any slider is being adjusted: sliders 0 and 1
 * pick the blinds' gradient end colours from blindsColorGradient, slider 2 sets the environment
 * value and slider 3 sets the blinds' compression.
 */
using UnityEngine;

public class SlidersController : MonoBehaviour {

	public MidiSlider[] sliders;
	public DeskLamp deskLamp;
	public Blinds blinds;
	public EnvironmentController environment;
	public Gradient blindsColorGradient;

	void Start()
	{
		if(blinds == null)
		{
			blinds = FindObjectOfType<Blinds>();
		}
	}

	void Update()
	{
		for(int i = 0; i < sliders.Length; i++)
		{
			if(sliders[i].IsBeingAdjusted())
			{
				SetBlindsColours();
			}
		}
	}	

	void SetBlindsColours()
	{
		if(sliders[0].valueChanged)
		{
			blinds.gradientFrom = blindsColorGradient.Evaluate(sliders[0].sliderValue);
		}
		if(sliders[1].valueChanged)
		{
			blinds.gradientTo = blindsColorGradient.Evaluate(sliders[1].sliderValue);
		}
		if(sliders[2].valueChanged)
		{
			environment.currentValue = sliders[2].sliderValue;
		}
		if(sliders[3].valueChanged)
		{
			// Lerp clamps its factor, so compression stays within 0 to 10; a slider value of 0.25
			// gives 2.5.
			blinds.compressionSize = Mathf.Lerp(0, 10, sliders[3].sliderValue);
		}
	}
}

/*
 * Bundles one weather icon with description, high, low and day text fields.
 */
using UnityEngine;

public class WeatherPanel : MonoBehaviour {

	public WeatherIcon weatherIcon;
	public UnityEngine.UI.Text descrText;
	public UnityEngine.UI.Text hiText;
	public UnityEngine.UI.Text loText;
	public UnityEngine.UI.Text dayText;
}

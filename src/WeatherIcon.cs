/*
 * Holds eight UI Image references for one weather symbol: big and small cloud, rain and bolt, plus
 * sun and moon.
 */
using UnityEngine;

public class WeatherIcon : MonoBehaviour {

	public UnityEngine.UI.Image cloudBig;
	public UnityEngine.UI.Image cloudSmall;
	public UnityEngine.UI.Image sun;
	public UnityEngine.UI.Image moon;
	public UnityEngine.UI.Image rainBig;
	public UnityEngine.UI.Image rainSmall;
	public UnityEngine.UI.Image boltBig;
	public UnityEngine.UI.Image boltSmall;
}

/*
 * Component whose Start and Update hooks are empty, so it adds no behaviour.
 */
using UnityEngine;

public class SelectionHighlight : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}

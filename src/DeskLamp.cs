using UnityEngine;

/// <summary>
/// SlidersController holds the lamp; nothing is called on it yet.
/// </summary>
public class DeskLamp : MonoBehaviour
{

}

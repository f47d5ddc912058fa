using UnityEngine;

/// <summary>
/// Blinds and VenetianBlinds lay these out as their slats.
/// </summary>
public class Slat : MonoBehaviour
{

}

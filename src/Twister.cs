using UnityEngine;

/// <summary>
/// Blinds starts a tilt drag when this collider is clicked; VenetianBlinds turns it as the slats
/// angle.
/// </summary>
public class Twister : MonoBehaviour
{

}

/*
 * Empty marker; Blinds starts a draw drag when a raycast hits it.
 */
using UnityEngine;

public class DrawKnob : MonoBehaviour
{

}

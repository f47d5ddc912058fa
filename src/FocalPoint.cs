/*
 * Holds the transform the camera zooms to when this collider is picked.
 */
using UnityEngine;

public class FocalPoint : MonoBehaviour
{

    public Transform focus;

    public Transform GetFocus()
    {
        return focus;
    }

}

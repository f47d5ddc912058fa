using UnityEngine;

/// <summary>
/// Blinds takes the first of these among its children and scales it as the draw cord.
/// </summary>
public class DrawString : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

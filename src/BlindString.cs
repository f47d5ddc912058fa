using UnityEngine;

/// <summary>
/// Blinds collects these from its children and stretches them as mount strings.
/// </summary>
public class BlindString : MonoBehaviour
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

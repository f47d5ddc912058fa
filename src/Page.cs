using UnityEngine;

/// <summary>
/// Holds a texture; Book only allocates an array of this type and reads its length.
/// </summary>
public class Page : MonoBehaviour
{
    public Texture content;

    int pageID;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}

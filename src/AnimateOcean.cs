using UnityEngine;

public class AnimateOcean : MonoBehaviour
{
    public Renderer water;

    // Use this for initialization
    void Start()
    {
        water = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // The main texture scrolls along U one unit per 100 seconds. The detail map scrolls along
        // V one unit per 80 seconds.
        water.material.mainTextureOffset = new Vector2(Time.time / 100, 0);

        water.material.SetTextureOffset("_DetailAlbedoMap", new Vector2(0, Time.time / 80));



    }

}

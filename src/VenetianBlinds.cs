/*
 * Animates a venetian blind from the arrow keys: up and down lengthen or shorten the draw string,
 * which raises or lowers the bottom bar by the same amount, and left and right tilt the slats and
 * spin the twister. Each frame DrawBlinds moves the bar first, ParentSlats then moves at most one
 * slat each way between mount and bar, and AngleBlinds applies tilt last.
 */
using UnityEngine;
using System.Collections.Generic;

public class VenetianBlinds : MonoBehaviour
{
	public GameObject 		mount;	
    public GameObject       baseBlind;
    public GameObject       draw;

    private GameObject      twister;
    private GameObject      drawString;

    private MountString[]   mountStrings;
    private Slat[]			slats;

    /// <summary>
    /// Clamped each frame to 1..totalLength-1, so with the default 13 the bar's depth stays between
    /// 1 and 12.
    /// </summary>
    private float           drawLength = 1;
    private float           baseLength;
    private float           slatSpacing;

    public float  			totalLength = 13;
    public float 			drawSpeed = 5;
    public float 			rotationSpeed = 10;

    /// <summary>
    /// Slats hanging from the mount, top first, so the last entry is the lowest; baseSlats is a
    /// stack whose last entry is the slat the bar picked up most recently.
    /// </summary>
    private List<Slat> 		mountSlats = new List<Slat>();
    private List<Slat> 		baseSlats = new List<Slat>();

    /// <summary>
    /// Margin used both when the bar picks up a slat and when it lets one go.
    /// </summary>
    private float           collapsedSpacing = 0.25f;

    void Start()
    {
        twister         = GetComponentInChildren<Twister>().gameObject;
        mountStrings    = GetComponentsInChildren<MountString>();
        drawString      = GetComponentInChildren<DrawString>().gameObject;

        baseLength      = totalLength - drawLength;

        draw.transform.localPosition        = new Vector3(0, -drawLength, 0);
        baseBlind.transform.localPosition   = new Vector3(0, -baseLength, 0);

        slats           = GetComponentsInChildren<Slat>();
        // Spreads the slats evenly over the bar's starting depth; with 12 slats and baseLength 12
        // they sit at -1 through -12.
        slatSpacing     = baseLength / slats.Length;

        for (int i = 0; i < slats.Length; i++)
        {
            slats[i].transform.localPosition = new Vector3(0, -(slatSpacing * (i+1)), 0);
            mountSlats.Add(slats[i]);
        }
    }
    
    void Update()
    {
        DrawBlinds();
        ParentSlats();
        AngleBlinds();
    }

    void ParentSlats()
    {
        if (mountSlats.Count > 0)
        {
            // The bar takes the lowest hanging slat once it rises to within collapsedSpacing of
            // it, e.g. bar at -5.0 and slat at -4.8 gives -4.75 > -4.8. Setting parent keeps the
            // slat's world position, after which it rides with the bar.
            if(baseBlind.transform.position.y + collapsedSpacing > mountSlats[mountSlats.Count - 1].transform.position.y)
            {
            	mountSlats[mountSlats.Count - 1].transform.parent = baseBlind.transform;
                baseSlats.Add(mountSlats[mountSlats.Count - 1]);
                mountSlats.RemoveAt(mountSlats.Count-1);
            };   
            
            // The first check may just have handed the last hanging slat to the bar.
            if(baseSlats.Count != 0 && mountSlats.Count != 0)
            {
                // Releases the top stacked slat once the bar drops a spacing below the lowest
                // hanging one, less the margin; with spacing 1 and that slat at -4, the bar must
                // fall below -4.75.
                if(
                    baseBlind.transform.position.y < mountSlats[mountSlats.Count-1].transform.position.y - slatSpacing + collapsedSpacing
                ){
                	baseSlats[baseSlats.Count - 1].transform.parent = mount.transform;
                    // The released slat is placed one spacing beneath the lowest hanging slat,
                    // restoring even spacing.
                    baseSlats[baseSlats.Count - 1].transform.localPosition = new Vector3(mountSlats[mountSlats.Count-1].transform.localPosition.x, mountSlats[mountSlats.Count-1].transform.localPosition.y - slatSpacing, mountSlats[mountSlats.Count-1].transform.localPosition.z);
                    mountSlats.Add(baseSlats[baseSlats.Count - 1]);
                    baseSlats.RemoveAt(baseSlats.Count - 1);
                };               
            }
        }
        else if(mountSlats.Count == 0)
        {
        	// With every slat on the bar, the release rule is measured from the mount itself.
        	if(baseBlind.transform.position.y < mount.transform.position.y - slatSpacing + collapsedSpacing)
        	{
                baseSlats[baseSlats.Count - 1].transform.parent = mount.transform;
                baseSlats[baseSlats.Count - 1].transform.localPosition = new Vector3(mount.transform.localPosition.x, mount.transform.localPosition.y - slatSpacing, mount.transform.localPosition.z);
                mountSlats.Add(baseSlats[baseSlats.Count - 1]);
                baseSlats.RemoveAt(baseSlats.Count - 1);
        	}
        }
    }

    void AngleBlinds()
    {
        // Holding both arrows applies equal and opposite turns, so slat tilt and twister cancel
        // out.
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            for (int i = 0; i < slats.Length; i++)
            {
                slats[i].transform.Rotate(rotationSpeed * Time.deltaTime, 0, 0);
            }
            // The twister turns at twice the slat rate either way.
            twister.transform.Rotate(rotationSpeed * 2 * Vector3.up * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            for (int i = 0; i < slats.Length; i++)
            {
                slats[i].transform.Rotate(-rotationSpeed * Time.deltaTime, 0, 0);
            }
            twister.transform.Rotate(rotationSpeed * 2 * Vector3.down * Time.deltaTime);
        }
    }

    void DrawBlinds()
    {
        // Up wins when both vertical arrows are held; the change scales with frame time, so the
        // default moves 5 units per second.
        if (Input.GetKey(KeyCode.UpArrow))
        {
            drawLength += drawSpeed * Time.deltaTime;
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            drawLength -= drawSpeed * Time.deltaTime;
        }

        if (drawLength < 1)
        {
            drawLength = 1;
        }
        else if (drawLength > totalLength - 1)
        {
            drawLength = totalLength - 1;
        }
        // Half-length scale with a centre at half the handle's depth stretches the string from the
        // pivot toward the handle.
        drawString.transform.localScale = new Vector3(drawString.transform.localScale.x, drawLength * 0.5f, drawString.transform.localScale.z);
        drawString.transform.localPosition = new Vector3(drawString.transform.localPosition.x, draw.transform.localPosition.y * 0.5f, drawString.transform.localPosition.z);

        draw.transform.localPosition = new Vector3(0, -drawLength, 0);

        foreach(MountString mountString in mountStrings)
        {
            // Each mount string is sized and centred the same way, spanning from the mount toward
            // the bar.
            mountString.transform.localScale = new Vector3(mountString.transform.localScale.x, baseLength * 0.5f, mountString.transform.localScale.z);
            mountString.transform.localPosition = new Vector3(mountString.transform.localPosition.x, baseBlind.transform.localPosition.y * 0.5f, mountString.transform.localPosition.z);
        }
        baseLength = totalLength - drawLength;

        baseBlind.transform.localPosition = new Vector3(0, -baseLength, 0);
    }
}

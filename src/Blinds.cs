/*
 * Simulates a venetian blind. Each frame it turns keyboard and mouse input into a draw amount,
 * curDraw, and a tilt amount, curRot. DoPositioning then places the bottom rail low, every slat,
 * the mount strings and the draw cord from those two values. The bottom rail sits at local height
 * -curDraw times maxLength. Slats above its reach hang at even spacing, and the rest stack against
 * it. Stacked slats within compressionSize of the rail blend their tilt into the rail's rotation.
 * SpinBlinds and SpinBottomBlind are public so KnobController can also turn the blind.
 */
using UnityEngine;

public class Blinds : MonoBehaviour
{
    float maxLength;

    public float minRot;
    public float maxRot;

    public float rotSpeed;
    public float drawSpeed;

    public Color gradientFrom;
    public Color gradientTo;

    [Range(0, 100)]
    public float compressionSize = 1;

    [Range(0, 1)]
    public float curDraw;
    [Range(0, 1)]
    public float curRot;

    public Transform top;
    public Transform low;

    /// <summary>
    /// Slat order sets both height and colour: index i gets the fraction i / slats.Length, so the
    /// first slat gets fraction 0.
    /// </summary>
    public Slat[] slats;

    BlindString[] blindStrings;

    DrawKnob drawKnob;
    DrawString drawString;

    public float drawSlack;

    float distBetween;

    float slatPercent;
    public float topOffset;
    /// <summary>
    /// Degrees per SpinBottomBlind call. The call repeats every frame a key is held.
    /// </summary>
    float spinIncrement = 20f;

    bool grabbingDraw;
    float deltaY;

    bool grabbingTwister;
    float deltaX;

    // Use this for initialization
    void Start()
    {
        blindStrings = GetComponentsInChildren<BlindString>();
        drawString = GetComponentInChildren<DrawString>();
        drawKnob = GetComponentInChildren<DrawKnob>();

        // Starts fully lowered, with the bottom rail a whole maxLength down.
        curDraw = 1;

        // Measured once from world positions, so later moves of top do not change the blind's
        // length.
        maxLength = top.position.y - low.position.y;

        // Even spacing per slat. slats must be non-empty or this divides by zero.
        distBetween = maxLength / slats.Length;
    }

    // Update is called once per frame
    void Update()
    {
        CheckInput();

        DragDrawBlinds();

        // Runs after both input steps, so changes made this frame show at once.
        DoPositioning();
    }

    public void CheckInput()
    {
        if (Input.GetKey(KeyCode.DownArrow))
        {

            // Steps toward the bound while the key is held; a step that passes the bound is pulled
            // back onto it on the next frame the key is still down.
            if (curDraw > 0)
            {
                curDraw -= drawSpeed * Time.deltaTime;

            }
            else if (curDraw < 0)
            {
                curDraw = 0;

            }

        }
        else if (Input.GetKey(KeyCode.UpArrow))
        {

            if (curDraw < 1)
            {
                curDraw += drawSpeed * Time.deltaTime;

            }
            else if (curDraw > 1)
            {
                curDraw = 1;

            }

        }

        if (Input.GetKey(KeyCode.LeftArrow))
        {

            if (curRot < 1)
            {
                curRot += rotSpeed * Time.deltaTime;

            }
            else if (curRot > 1)
            {
                curRot = 1;

            }

        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            if (curRot > 0)
            {
                curRot -= rotSpeed * Time.deltaTime;

            }
            else if (curRot < 0)
            {
                curRot = 0;

            }
        }

        if (Input.GetKey(KeyCode.KeypadPlus))
        {

            if (compressionSize < 20)
            {
                compressionSize += rotSpeed * Time.deltaTime;

            }
            else if (compressionSize > 20)
            {
                compressionSize = 20;

            }

        }
        else if (Input.GetKey(KeyCode.KeypadMinus))
        {

            if (compressionSize > .5f)
            {
                compressionSize -= rotSpeed * Time.deltaTime;

            }
            else if (compressionSize < .5f)
            {
                compressionSize = .5f;

            }
        }

        if (Input.GetKey(KeyCode.Keypad4))
        {
            SpinBottomBlind(1);
        }

        if (Input.GetKey(KeyCode.Keypad6))
        {
            SpinBottomBlind(-1);

        }

        if (Input.GetKey(KeyCode.Keypad5))
        {
            SpinBlinds(1);

        }


    }

    void DoPositioning()
    {
        low.localPosition = new Vector3(low.localPosition.x, -curDraw * maxLength, low.localPosition.z);

        for (int i = 0; i < slats.Length; i++)
        {
            // Stored in a field because ArrangeBlind reads it for the slat being placed.
            slatPercent = (float)i / slats.Length;

            ArrangeBlind(slats[i].gameObject);

            // The colour fraction tops out at (n-1)/n, so the last slat stops just short of
            // gradientTo.
            slats[i].gameObject.GetComponent<Renderer>().material.color = Color.Lerp(gradientFrom, gradientTo, slatPercent);
        }

        ArrangeMountStrings();

        ArrangeDrawString();
    }

    public void SpinBlinds(float spinAmount)
    {
        transform.localRotation *= Quaternion.Euler(Vector3.up * spinAmount);
    }

    public void SpinBottomBlind(float spinAmount)
    {
        // Turns the bottom rail about its own forward axis by 20 degrees times spinAmount.
        low.Rotate(Vector3.forward, spinIncrement * spinAmount);

    }

    public void ArrangeBlind(GameObject thisBlind)
    {
        Transform slat = thisBlind.transform;

        Quaternion newRotation = Quaternion.Euler(Mathf.Lerp(minRot, maxRot, curRot), slat.localRotation.y, slat.localRotation.z);

        // Height above the rail where slats begin blending into its rotation.
        Vector3 targetPos = low.position + new Vector3(0, compressionSize, 0);

        // A slat hangs free while its fraction is under curDraw minus a small margin; otherwise it
        // is stacked. Example: 10 slats, curDraw 0.5. Slat 3 (0.3 < 0.43) hangs, slat 5 (0.5 ≥
        // 0.45) stacks.
        if (slatPercent < curDraw - ((1 - slatPercent) * 1 / slats.Length))
        {
            slat.localPosition = new Vector3(slat.localPosition.x, -slatPercent * maxLength, slat.localPosition.z);

        }
        else
        {
            // Stacks slats above the rail, earlier slats higher. With maxLength 2 and 10 slats,
            // slat 5 lands at -1 + 0.5 × 0.2 = -0.9.
            slat.localPosition = new Vector3(slat.localPosition.x, -(curDraw * maxLength) + ((1 - slatPercent) * distBetween), slat.localPosition.z);

        }

        if (slat.position.y < targetPos.y)
        {
            // Blend weight is 0 at targetPos and 1 at the rail. Quaternion.Lerp clamps it, so a
            // slat 0.25 below targetPos with compressionSize 1 takes 25% of the rail's rotation.
            newRotation = Quaternion.Lerp(newRotation, low.localRotation, GetPercentageAlong(targetPos, low.position, slat.position));

        }

        slat.localRotation = newRotation;
    }

    public void ArrangeMountStrings()
    {
        for (int i = 0; i < blindStrings.Length; i++)
        {
            Transform mountString = blindStrings[i].transform;

            // Length follows the gap between top and the rail, plus topOffset, at half scale.
            mountString.localScale = new Vector3(mountString.localScale.x, (top.position.y + topOffset - low.position.y) * .5f, mountString.localScale.z);
            mountString.localPosition = new Vector3(mountString.localPosition.x, (top.position.y - low.position.y - topOffset) * -.5f, mountString.localPosition.z);
        }
    }

    void ArrangeDrawString()
    {
        // Cord length is full when curDraw is 0 and zero when curDraw is 1. For example, maxLength
        // 2 and curDraw 0.25 gives 1.5.
        float currentDrawLength = Mathf.Lerp(maxLength, 0, curDraw);

        // The knob hangs below the offset by the slack plus the current cord length.
        drawKnob.transform.localPosition = new Vector3(drawKnob.transform.localPosition.x, topOffset - drawSlack - currentDrawLength, drawKnob.transform.localPosition.z);

        drawString.transform.localScale = new Vector3(.02f, (currentDrawLength + drawSlack) * .5f, .02f);
        // Placed from the scale just set, so this line must follow the scale assignment.
        drawString.transform.localPosition = new Vector3(drawString.transform.localPosition.x, .5f - drawString.transform.localScale.y, drawString.transform.localPosition.z);

    }

    void DrawBlinds()
    {
    }

    void DragDrawBlinds()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            // Only a hit within 100 units starts a drag. The knob hides the cursor; the twister
            // also locks it.
            if (Physics.Raycast(ray, out hit, 100))
            {
                if (hit.transform.GetComponent<DrawKnob>() != null)
                {
                    grabbingDraw = true;

                    Cursor.visible = false;
                }

                if (hit.transform.GetComponent<Twister>() != null)
                {
                    grabbingTwister = true;

                    Cursor.visible = false;
                    Cursor.lockState = CursorLockMode.Locked;

                }
            }
        }
        else if (Input.GetMouseButton(0))
        {

            if (grabbingDraw)
            {
                deltaY = Input.GetAxis("Mouse Y");

                // Mouse movement is not scaled by frame time, unlike the arrow keys.
                curDraw += deltaY * drawSpeed;

                if (curDraw > 1)
                {
                    curDraw = 1;

                }
                else if (curDraw < 0)
                {
                    curDraw = 0;

                }
            }
            else if (grabbingTwister)
            {
                deltaX = Input.GetAxis("Mouse X");

                // The extra 0.01 factor makes twisting far finer than drawing.
                curRot += deltaX * rotSpeed *.01f;

                if (curRot > 1)
                {
                    curRot = 1;

                }
                else if (curRot < 0)
                {
                    curRot = 0;

                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (grabbingDraw)
            {
                grabbingDraw = false;

                Cursor.visible = true;
            }
            else if (grabbingTwister)
            {
                grabbingTwister = false;

                Cursor.visible = true;
                Cursor.lockState = CursorLockMode.None;

            }
        }
    }

    /// <summary>
    /// Projects c onto the line from a to b and returns its fraction: 0 at a, 1 at b, and outside 0
    /// to 1 beyond them. a and b must differ, or the division is zero by zero.
    /// </summary>
    public static float GetPercentageAlong(Vector3 a, Vector3 b, Vector3 c)
    {
        Vector3 ab = b - a;
        Vector3 ac = c - a;
        return Vector3.Dot(ac, ab) / ab.sqrMagnitude;
    }

}

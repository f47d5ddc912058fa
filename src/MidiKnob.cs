/*
 * Makes a knob draggable. Pressing on its own collider starts a drag, horizontal mouse motion
 * turns it about z, and release ends the drag. deltaX exposes this frame's motion to
 * KnobController.
 */
using UnityEngine;

public class MidiKnob : MonoBehaviour
{
    public static event System.Action knobUp;

    public static event System.Action knobDown;

    public int rotationSpeed = 20;

    bool grabbingKnob;

    public float deltaX;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        HandleInput();
    }

    void RotateKnob(float rotationAmount)
    {
        // Turns by rotationSpeed degrees per unit of mouse motion, 20 by default.
        transform.Rotate(0, 0, rotationAmount * rotationSpeed);
    }

    void HandleInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit, 100))
            {
                if (hit.transform == transform)
                {
                    grabbingKnob = true;

                    Cursor.visible = false;
                }
            }
        }
        else if (Input.GetMouseButton(0) && grabbingKnob)
        {

            deltaX = Input.GetAxis("Mouse X");

            RotateKnob(deltaX);
        }
        else if (Input.GetMouseButtonUp(0) && grabbingKnob)
        {
            // Zeroing on release stops KnobController acting on a stale drag value.
            deltaX = 0;

            grabbingKnob = false;

            Cursor.visible = true;
        }
    }

    public bool IsBeingAdjusted()
    {
        return grabbingKnob;
    }
}

/*
 * Makes a slider draggable between its start position and maxTransform. Vertical mouse motion
 * changes sliderValue within 0 to 1 and moves the slider to match. valueChanged reports whether
 * the value moved this frame.
 */
using UnityEngine;

public class MidiSlider : MonoBehaviour
{
    public float sliderValue;

    float lastSliderValue;

    public bool valueChanged;

    Vector3 minPos;

    public Transform maxTransform;

    bool grabbingSlider;
    // Use this for initialization
    void Start()
    {
        // The start position is the slider's 0 end.
        minPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        HandleInput();

        // Checked after input, so valueChanged is true only on frames where a drag changed the
        // value.
        if (sliderValue != lastSliderValue)
        {
            valueChanged = true;

        }
        else
        {
            valueChanged = false;
        }

        lastSliderValue = sliderValue;
    }

    void PositionSlider()
    {
        transform.position = Vector3.Lerp(minPos, maxTransform.position, sliderValue);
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
                    grabbingSlider = true;

                    Cursor.visible = false;
                }
            }
        }
        else if (Input.GetMouseButton(0) && grabbingSlider)
        {

            float deltaY = Input.GetAxis("Mouse Y");

            // Each unit of mouse motion moves a tenth of the range, clamped to 0 to 1.
            sliderValue += deltaY * .1f;

            if (sliderValue > 1)
            {
                sliderValue = 1;

            }
            else if (sliderValue < 0)
            {
                sliderValue = 0;
            }

            PositionSlider();
        }
        else if (Input.GetMouseButtonUp(0) && grabbingSlider)
        {
            grabbingSlider = false;

            Cursor.visible = true;

        }
    }

    public bool IsBeingAdjusted()
    {
        return grabbingSlider;
    }

}

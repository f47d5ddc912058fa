/*
 * Moves the main camera between viewpoints. When no zoom is running, the camera snaps to
 * currentFocus each frame. Scrolling up zooms to the FocalPoint under the cursor, and scrolling
 * down returns to the start view. The Zoom coroutine sets a flag that blocks new zooms and
 * snapping until it finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraController : MonoBehaviour
{

    public LayerMask objectLayer;

    private bool followCurrentFocus = true;
    private Transform currentFocus;
    private Transform initialFocus;

    public Transform[] positions;
    public Transform inspectionPoint;

    private Camera cam;

    private bool zooming;

    // Use this for initialization
    void Start()
    {
        cam = Camera.main;

        // An empty object stores the starting pose as the home view.
        initialFocus = new GameObject().transform;
        initialFocus.position = cam.transform.position;
        initialFocus.rotation = cam.transform.rotation;

        currentFocus = initialFocus;
    }

    // Update is called once per frame
    void Update()
    {
        if (!zooming)
        {
            if (followCurrentFocus)
            {
                cam.transform.position = currentFocus.position;
                cam.transform.rotation = currentFocus.rotation;
            }

            if (Input.mouseScrollDelta.y > 0)
            {
                Transform focus = GetFocalPointAtCursor();

                if (focus)
                {
                    StartCoroutine(Zoom(focus, 1.5f));
                }
            }
            else if (Input.mouseScrollDelta.y < 0)
            {
                StartCoroutine(Zoom(initialFocus, 1.5f));
            }
        }

    }

    void FixedUpdate()
    {

    }

    Transform GetFocalPointAtCursor()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        Physics.Raycast(ray, out hit, 30, objectLayer);

        // Raycast leaves hit empty on a miss, so the collider check handles no hit.
        if(hit.collider != null)
        {
            FocalPoint focPoint = hit.collider.GetComponent<FocalPoint>();

            // Returns null when the hit's target is already the current focus, so scrolling does
            // not restart a zoom in place.
            if (focPoint != null && focPoint.GetFocus() != currentFocus)
            {
                return focPoint.GetFocus();
            }
        }

        return null;
    }

    IEnumerator Zoom(Transform to, float duration)
    {
        zooming = true;

        float currentTime = 0;

        while(currentTime < duration)
        {
            currentTime += Time.deltaTime;

            if(currentTime > duration)
            {
                // Clamping makes the final frame land exactly on the target pose.
                currentTime = duration;
            }

            float progress = currentTime / duration;
            // Smootherstep 6t⁵ − 15t⁴ + 10t³ eases in and out: t 0.5 stays 0.5 and t 0.25 becomes
            // about 0.10.
            progress = progress*progress*progress*(progress*(6.0f*progress-15.0f)+10.0f);


            // Interpolates from the unchanged starting focus, since currentFocus updates only
            // after the loop.
            Vector3 newPosition = Vector3.Lerp(currentFocus.position, to.position, progress);
            Quaternion newRotation = Quaternion.Slerp(currentFocus.rotation, to.rotation, progress);

            cam.transform.position = newPosition;
            cam.transform.rotation = newRotation;

            yield return new WaitForEndOfFrame();
        }

        currentFocus = to;
        zooming = false;

        yield return null;
    }
    
}

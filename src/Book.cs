/*
 * Shows a book as two page stacks whose heights follow the current page. The arrow keys move
 * currentPageID two pages at a time; ScalePages resizes the stacks and PositionPages lifts each
 * stack onto its cover.
 */
using UnityEngine;

public class Book : MonoBehaviour
{
    public Page[] pages;

    public float pageThickness;
    public GameObject leftPageObj;
    public GameObject rightPageObj;

    public Transform frontCover;
    public Transform backCover;

    int currentPageID;

    bool isOpen;

    Vector3 vec;

    // Use this for initialization
    void Start()
    {
        currentPageID = 0;

        // Replaced by 20 empty slots at start, so only the array's length drives the stack sizes.
        pages = new Page[20];

        vec = rightPageObj.transform.localScale;
        vec.y = (pages.Length - 1) * pageThickness;
        rightPageObj.transform.localScale = vec;

        vec = leftPageObj.transform.localScale;
        vec.y = pageThickness;
        leftPageObj.transform.localScale = vec;

        PositionPages();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            NextPage();
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            PrevPage();
        }
    }

    public void Open()
    {

    }

    public void Close()
    {

    }

    public void NextPage()
    {
        if (currentPageID < pages.Length)
        {
            // Moves one spread; from 18 it reaches 20, after which the check stops further turns.
            currentPageID += 2;

            ScalePages();
            PositionPages();
        }
    }

    public void PrevPage()
    {
        if (currentPageID > 0)
        {
            currentPageID -= 2;

            ScalePages();
            PositionPages();
        }
    }

    void ScalePages()
    {
        vec = rightPageObj.transform.localScale;
        // Page 4 with thickness 0.01 gives a right stack of 0.16 and a left stack of 0.04.
        vec.y = (pages.Length - currentPageID) * pageThickness;
        rightPageObj.transform.localScale = vec;

        vec = leftPageObj.transform.localScale;
        vec.y = pageThickness * currentPageID;
        leftPageObj.transform.localScale = vec;
    }

    void PositionPages()
    {
        vec = rightPageObj.transform.position;
        // Lifts the stack by half its y scale plus its cover's y scale.
        vec.y = rightPageObj.transform.localScale.y * .5f + backCover.localScale.y;
        rightPageObj.transform.position = vec;

        vec = leftPageObj.transform.position;
        vec.y = leftPageObj.transform.localScale.y * .5f + frontCover.localScale.y;
        leftPageObj.transform.position = vec;
    }


}

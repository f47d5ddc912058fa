/*
 * Drives a TV guide display. While the component is enabled, a coroutine refreshes a clock text
 * every 0.2 seconds. It also fills three up-next labels with the current half-hour slot and the
 * two after it, in 12-hour form. upNext must hold at least three Text entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuideChannel : MonoBehaviour
{
    public Text timeDisplay;

    public Text[] upNext;

    IEnumerator updateTimes;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        // Kept in a field because StopCoroutine needs this same instance.
        updateTimes = UpdateTimes();
        StartCoroutine(updateTimes);
    }
    void OnDisable()
    {
        StopCoroutine(updateTimes);
    }


    IEnumerator UpdateTimes()
    {
        while (true)
        {
            // Update the time
            System.DateTime today = System.DateTime.Now;

            // A 12-hour clock without a period marker, so 14:05:09 reads 2:05:09.
            timeDisplay.text = today.ToString("h:mm:ss");


            // Set the up next times

            int currentHour = today.Hour;
            int currentMinute = today.Minute;

            int nextHour = currentHour;
            string timePeriod;

            // Hour 12 stays 12, and hour 0 becomes 12 in the check below.
            if (currentHour >= 12)
            {
                nextHour -= 12;
                timePeriod = "PM";
            }
            else
            {
                timePeriod = "AM";
            }

            if (nextHour == 0)
            {
                nextHour = 12;
            }

            string nextHourString = "" + nextHour;

            // Rounds down to the start of the running half hour, so 14:40 gives 2:30PM.
            int nextMinute = currentMinute >= 30 ? 30 : 0;

            string nextMinuteString = nextMinute == 0 ? "00" : "30";

            string upNextTimeString = nextHourString + ":" + nextMinuteString + timePeriod;

            upNext[0].text = upNextTimeString;

            // Now get 30 minutes after the past value
            if (nextMinute == 30)
            {
                // From 14:40 the 2:30 slot rolls to 3:00, and hour 15 is PM, giving 3:00PM. From
                // 23:40, hour 11 rolls to 12 and (23 + 1) % 24 is 0, giving 12:00AM.
                nextMinute = 0;
                nextHour++;
                if (nextHour > 12)
                {
                    nextHour -= 12;
                }

                // This slot's period is judged from currentHour + 1; hour 24 is midnight.
                if ((currentHour + 1) % 24 >= 12)
                {
                    timePeriod = "PM";
                }
                else
                {
                    timePeriod = "AM";

                }
            }
            else
            {
                // A slot on the hour keeps its hour and period, so 14:10 gives 2:30PM here.
                nextMinute = 30;
            }

            if (nextHour == 0)
            {
                nextHour = 12;
            }

            nextHourString = "" + nextHour;

            nextMinuteString = nextMinute == 0 ? "00" : "30";

            upNextTimeString = nextHourString + ":" + nextMinuteString + timePeriod;

            upNext[1].text = upNextTimeString;

            // Now get 30 minutes after the past value
            if (nextMinute == 30)
            {
                // Repeats the step for the third label. From 14:40 this gives 3:30PM; from 14:10
                // the 2:30 slot rolls to 3:00PM.
                nextMinute = 0;
                nextHour++;
                if (nextHour > 12)
                {
                    nextHour -= 12;
                }

                // This slot starts in the hour after currentHour too.
                if ((currentHour + 1) % 24 >= 12)
                {
                    timePeriod = "PM";
                }
                else
                {
                    timePeriod = "AM";

                }
            }
            else
            {
                nextMinute = 30;
            }

            if (nextHour == 0)
            {
                nextHour = 12;
            }

            nextHourString = "" + nextHour;

            nextMinuteString = nextMinute == 0 ? "00" : "30";

            upNextTimeString = nextHourString + ":" + nextMinuteString + timePeriod;

            upNext[2].text = upNextTimeString;

            // Five refreshes a second keep the seconds display close to the system clock.
            yield return new WaitForSeconds(.2f);
        }
    }
}

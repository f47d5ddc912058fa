/*
 * Builds one room part at a time (book, camera, knobs, sliders, ocean, fader, badge or TV guide)
 * and drives it through Do commands or bare Loop steps, checking the transforms, materials,
 * colours and texts that result. The TV test steps through 24 TZ settings. It rebuilds the scene
 * for each setting and restores the variable in a finally block. Guide builds the text the TV is
 * expected to show at a given moment.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoomTests : SceneTest
{
    [Fact]
    public void BookTurnsTwoPagesAPressAndRestsTheStacksOnTheCovers()
    {
        Book book = Room.Book();
        Loop.Step();

        Do("key RightArrow");
        Do("key RightArrow");
        // After two presses the stacks are .04 and .16 thick, adding to .2 as they do at every
        // check here. Each stack's centre is expected at half its thickness plus .05: .07 and .13.
        Near(.04f, book.leftPageObj.transform.localScale.y);
        Near(.16f, book.rightPageObj.transform.localScale.y);
        Near(.02f + .05f, book.leftPageObj.transform.position.y);
        Near(.08f + .05f, book.rightPageObj.transform.position.y);

        // The last turn empties the right stack; no turn goes past either cover.
        for (int i = 0; i < 10; i++)
        {
            Do("key RightArrow");
        }
        Near(.2f, book.leftPageObj.transform.localScale.y);
        Near(0, book.rightPageObj.transform.localScale.y);
        for (int i = 0; i < 12; i++)
        {
            Do("key LeftArrow");
        }
        Near(0, book.leftPageObj.transform.localScale.y);
        Near(.2f, book.rightPageObj.transform.localScale.y);
    }

    [Fact]
    public void ScrollGlidesTheCameraToAFocalPointAndBack()
    {
        Transform view = Room.Camera().transform;
        Loop.Step();

        // The point (50, 198) is over a focal point. Forty-three frames after the scroll the
        // camera is halfway along x, at -2 of -4. By ninety-three frames it rests at (-4, 1.5, 4).
        Do("mouse 50 198");
        Do("scroll 1");
        Do("wait 43");
        Near(-2, view.position.x);
        Do("wait 50");
        Near(-4, view.position.x);
        Near(1.5f, view.position.y);
        Near(4, view.position.z);

        // Scrolling back glides the camera to x 0, z 0 within 95 frames.
        Do("scroll -1");
        Do("wait 95");
        Near(0, view.position.x);
        Near(0, view.position.z);
    }

    [Fact]
    public void ScrollOverNothingOrDuringAGlideIsIgnored()
    {
        Transform view = Room.Camera().transform;
        Loop.Step();

        // The point (320, 420) meets no focal point, so this scroll leaves x at 0.
        Do("mouse 320 420");
        Do("scroll 1");
        Do("wait 100");
        Near(0, view.position.x);

        Do("mouse 261 255");
        // The second scroll arrives while the first glide runs and is dropped, so the camera ends
        // at the first target: (-2, 2), turned 45 degrees about x.
        Do("scroll 1");
        Do("scroll -1");
        Do("wait 100");
        Near(-2, view.position.x);
        Near(2, view.position.y);
        Same(Quaternion.Euler(45, 0, 0), view.rotation);
    }

    [Fact]
    public void KnobsTurnAndSetTheSkySpeedTheBlindsSpinAndTheirRail()
    {
        Room.Camera();
        Blinds blinds = Room.Blinds();
        KnobController knobs = Room.Knobs(blinds);
        Loop.Step();

        Do("mouse 362 198");
        // The expected values read the drag as 2 units for 10 frames. The sky speed gains .05 per
        // unit per frame, 1 + 2 × .05 × 10 = 2. The first knob turns 20 degrees per unit per
        // frame, 400 in all.
        Do("drag 2 0 10");
        Near(1 + 2 * .05f * 10, knobs.autoIntensity.skySpeed);
        Same(Quaternion.Euler(0, 0, 2 * 20 * 10), knobs.knobs[0].transform.rotation);
        Do("mouse 403 198");
        // 1.5 units over 10 frames turn the blinds 15 degrees about y, and one frame of 1 on the
        // third knob sets the rail to 20 degrees about z.
        Do("drag 1.5 0 10");
        Same(Quaternion.Euler(0, 15, 0), blinds.transform.localRotation);
        Do("mouse 445 198");
        Do("drag 1 0 1");
        Same(Quaternion.Euler(0, 0, 20), blinds.low.localRotation);
    }

    [Fact]
    public void SkySpeedStaysInItsRangeAndTheSunsHeightSetsItsLight()
    {
        Room.Camera();
        AutoIntensity sky = Room.Knobs(Room.Blinds()).autoIntensity;
        Light light = sky.GetComponent<Light>();
        Loop.Step();

        Do("mouse 362 198");
        // Exact equality: an oversized drag must stop the sky speed at 100 and at 0, with no
        // overshoot.
        Do("drag 1000 0 2");
        Assert.Equal(100, sky.skySpeed);
        Do("drag -1000 0 2");
        Assert.Equal(0, sky.skySpeed);

        // The expected intensities follow the sine of the sun's x angle: sin 90° = 1 and sin 30° =
        // .5. A sun below the horizon at -10° must give exactly 0.
        sky.transform.rotation = Quaternion.Euler(90, 0, 0);
        Loop.Step();
        Near(1, light.intensity);
        sky.transform.rotation = Quaternion.Euler(30, 0, 0);
        Loop.Step();
        Near(.5f, light.intensity);
        sky.transform.rotation = Quaternion.Euler(-10, 0, 0);
        Loop.Step();
        Assert.Equal(0, light.intensity);

        // Thirty frames at speed 60 carry the sun from -10 to 20 degrees, 30 degrees in all.
        sky.skySpeed = 60;
        Loop.Step(30);
        Same(Quaternion.Euler(20, 0, 0), sky.transform.rotation);
    }

    [Fact]
    public void SlidersMoveBetweenTheirEndsAndSetColoursEnvironmentAndCompression()
    {
        Room.Camera();
        Blinds blinds = Room.Blinds();
        SlidersController sliders = Room.Sliders(blinds);
        Loop.Step();

        Do("mouse 486 115");
        // A drag of 1 over 5 frames puts slider 3 at .5, at world y -2.5, and sets the compression
        // to 5.
        Do("drag 0 1 5");
        Near(.5f, sliders.sliders[3].sliderValue);
        Near(-2.5f, sliders.sliders[3].transform.position.y);
        Near(5, blinds.compressionSize);

        Do("mouse 362 115");
        // Fifteen frames overrun slider 0's end, so its value stops at exactly 1 and
        // gradientFrom's red is .9.
        Do("drag 0 1 15");
        Assert.Equal(1, sliders.sliders[0].sliderValue);
        Near(.9f, blinds.gradientFrom.r);
        Do("mouse 403 115");
        Do("drag 0 .5 5");
        // Half a unit over 5 frames gives .25, and Lerp(.2, .9, .25) = .375 is the expected red.
        Near(Mathf.Lerp(.2f, .9f, .25f), blinds.gradientTo.r);
        Do("mouse 445 115");
        Do("drag 0 1 5");
        Near(1, sliders.environment.environment.position.y);
    }

    [Fact]
    public void OceanScrollsItsTextureAlongUAndItsDetailAlongV()
    {
        Material water = Room.Ocean().GetComponent<Renderer>().material;
        Do("wait 120");
        // Over the same 120-frame wait the main texture reaches 2/100 along u and the detail map
        // 2/80 along v, each leaving its other coordinate at 0.
        Near(2f / 100, water.mainTextureOffset.x);
        Near(0, water.mainTextureOffset.y);
        Near(0, water.GetTextureOffset("_DetailAlbedoMap").x);
        Near(2f / 80, water.GetTextureOffset("_DetailAlbedoMap").y);
    }

    [Fact]
    public void FaderTakesTheAlphaToOneAndBackOverFadeTime()
    {
        Fader fader = Room.Fader();
        Image image = fader.GetComponent<Image>();
        Loop.Step();

        fader.StartCoroutine(fader.FadeToBlack());
        // Twenty-nine frames bring the alpha to .5. Another 40 frames must hold it at exactly 1,
        // not past it, and 70 frames of FadeFromBlack must bring it to exactly 0.
        Do("wait 29");
        Near(.5f, image.color.a);
        Do("wait 40");
        Assert.Equal(1, image.color.a);
        fader.StartCoroutine(fader.FadeFromBlack());
        Do("wait 70");
        Assert.Equal(0, image.color.a);
    }

    [Fact]
    public void BadgeScalePulsesBetweenInitialOverRatioAndInitialTimesRatio()
    {
        Transform badge = Room.Badge().transform;
        float smallest = float.MaxValue;
        float largest = 0;
        for (int i = 0; i < 300; i++)
        {
            Loop.Step();
            Assert.Equal(badge.localScale.x, badge.localScale.y);
            smallest = Math.Min(smallest, badge.localScale.x);
            largest = Math.Max(largest, badge.localScale.x);
        }
        // Sampled frames can fall just short of a peak, so each bound allows 2e-3 inside the
        // extreme but only 1e-4 beyond it.
        Assert.InRange(smallest, 1 / 1.1f - 1e-4f, 1 / 1.1f + 2e-3f);
        Assert.InRange(largest, 1.1f - 2e-3f, 1.1f + 1e-4f);
    }

    [Fact]
    public void TvGuideShowsTheClockAndTheNextThreeHalfHoursAtEveryHour()
    {
        string zone = Environment.GetEnvironmentVariable("TZ");
        try
        {
            // Etc/GMT-N is N hours east of UTC, so these 24 zones bring every hour of the day.
            for (int east = -11; east <= 12; east++)
            {
                // With east = 3 the setting is Etc/GMT-3; with east = -5 it is Etc/GMT+5; east = 0
                // gives Etc/GMT+0.
                Environment.SetEnvironmentVariable("TZ", "Etc/GMT" + (east > 0 ? "-" : "+") + Math.Abs(east));
                // TimeZoneInfo caches the local zone, so without this DateTime.Now would stay in
                // the first zone read.
                TimeZoneInfo.ClearCachedData();
                // The base constructor resets the loop only once per test, so each zone clears it
                // again before building a new TV.
                Loop.Reset();
                GuideChannel tv = Room.Tv();
                DateTime before = DateTime.Now;
                Loop.Step();
                // Reading the clock on both sides of the step lets the check pass when the second
                // ticks over during it.
                DateTime after = DateTime.Now;
                string shown = string.Join(" ", new[] { tv.timeDisplay }.Concat(tv.upNext).Select(text => text.text));
                Assert.Contains(shown, new[] { Guide(before), Guide(after) });
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("TZ", zone);
            TimeZoneInfo.ClearCachedData();
        }
    }

    static string Guide(DateTime now)
    {
        // The slot rounds down to the half hour. At 14:47:05 the slot is 14:30, giving "2:47:05
        // 2:30PM 3:00PM 3:30PM".
        DateTime slot = now.Date.AddHours(now.Hour).AddMinutes(now.Minute / 30 * 30);
        return now.ToString("h:mm:ss") + " " + string.Join(" ", new[] { 0, 30, 60 }.Select(m => slot.AddMinutes(m).ToString("h:mmtt", CultureInfo.InvariantCulture)));
    }
}

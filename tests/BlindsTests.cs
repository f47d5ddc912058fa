/*
 * Drives the blinds from Room.Blinds and Room.VenetianBlinds with typed key and mouse commands,
 * then reads back the draw, tilt, compression and turn values and the slat, rail and string
 * transforms that follow from them. Each test builds its scene and steps the loop once before its
 * first command. It then issues commands through Do, or sets Input directly, and checks the fields
 * afterwards. The mouse test's screen points depend on the camera that Room.Camera places.
 */
using UnityEngine;
using Xunit;

public class BlindsTests : SceneTest
{
    [Fact]
    public void KeysDrawTiltCompressAndTurnTheBlindsAndEveryFrameLaysThemOut()
    {
        Blinds blinds = Room.Blinds();
        Loop.Step();

        Do("key DownArrow 30");
        Near(.5f, blinds.curDraw);
        // With curDraw at .5 the rail sits at -1.5. The expected string scales follow from that:
        // .75 is (3 - 1.5) × .5 for the blind string, and 1.25 is (1.5 + 1) × .5 for the draw
        // cord.
        Near(-1.5f, blinds.low.localPosition.y);
        // Upper slats keep their spacing; the lower ones stack on the rail, the last nearest it.
        Near(-.3f, blinds.slats[1].transform.localPosition.y);
        // Slat 9 is expected at -1.5 + .03 = -1.47, just above the rail, while slat 1 keeps its
        // -.3.
        Near(-1.5f + .1f * .3f, blinds.slats[9].transform.localPosition.y);
        // Lerp(.9, .5, .9) is .9 + (.5 - .9) × .9 = .54, so slat 9's red is expected at .54.
        Near(Mathf.Lerp(.9f, .5f, .9f), blinds.slats[9].GetComponent<Renderer>().material.color.r);
        Near((3 - 1.5f) * .5f, blinds.GetComponentInChildren<BlindString>().transform.localScale.y);
        Near((1.5f + 1) * .5f, blinds.GetComponentInChildren<DrawString>().transform.localScale.y);

        Do("key LeftArrow 15");
        Near(.25f, blinds.curRot);
        // Fifteen frames of LeftArrow take curRot to .25, which the slats show as a -40 degree
        // tilt about x.
        Same(Quaternion.Euler(-40, 0, 0), blinds.slats[1].transform.localRotation);

        Do("key KeypadPlus 30");
        Near(1.5f, blinds.compressionSize);
        // One Keypad4 press turns the lower rail 20 degrees about z, and one Keypad5 press turns
        // the whole blinds 1 degree about y.
        Do("key Keypad4");
        Same(Quaternion.Euler(0, 0, 20), blinds.low.localRotation);
        Do("key Keypad5");
        Same(Quaternion.Euler(0, 1, 0), blinds.transform.localRotation);
    }

    [Fact]
    public void HeldKeysStopDrawAndTiltAtTheirEnds()
    {
        Blinds blinds = Room.Blinds();
        Loop.Step();

        // These use Assert.Equal rather than Near: held well past either end, the value must land
        // exactly on 0 or 1 and not beyond.
        Do("key DownArrow 100");
        Assert.Equal(0, blinds.curDraw);
        Do("key UpArrow 100");
        Assert.Equal(1, blinds.curDraw);
        Do("key LeftArrow 100");
        Assert.Equal(1, blinds.curRot);
        Do("key RightArrow 100");
        Assert.Equal(0, blinds.curRot);
    }

    [Fact]
    public void MouseDragsTheDrawKnobAndTheTwister()
    {
        Room.Camera();
        Blinds blinds = Room.Blinds();
        Loop.Step();

        // The point (200, 323) is over the draw knob. With button 0 down and Mouse Y at -.05, five
        // frames bring curDraw to .8 and hide the cursor until the button is released.
        Do("mouse 200 323");
        Input.SetMouseButton(0, true);
        Input.SetAxis("Mouse Y", -.05f);
        Loop.Step(5);
        Near(.8f, blinds.curDraw);
        Assert.False(Cursor.visible);
        Input.SetMouseButton(0, false);
        Loop.Step();
        Assert.True(Cursor.visible);

        // The point (108, 344) is over the twister. Mouse X of 10 for six frames brings curRot to
        // .5, leaves curDraw at .8, and keeps the cursor locked only while the button is held.
        Do("mouse 108 344");
        Input.SetAxis("Mouse Y", 0);
        Input.SetAxis("Mouse X", 10);
        Input.SetMouseButton(0, true);
        Loop.Step(6);
        Near(.5f, blinds.curRot);
        Near(.8f, blinds.curDraw);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Input.SetMouseButton(0, false);
        Loop.Step();
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void VenetianSlatsStackWhenRaisedAndHangAgainWhenLowered()
    {
        VenetianBlinds blinds = Room.VenetianBlinds();
        Slat[] slats = blinds.GetComponentsInChildren<Slat>();
        Transform twister = blinds.GetComponentInChildren<Twister>().transform;
        Loop.Step();

        Do("key UpArrow 150");
        float bar = blinds.baseBlind.transform.position.y;
        // After 150 frames of UpArrow the bottom bar is expected at world y 5, written as 6 - 1.
        Near(6 - 1, bar);
        // Each rides on the bar, picked up within collapsedSpacing and a frame's draw below it.
        Assert.All(slats, slat => Assert.InRange(slat.transform.position.y, bar - .25f - 5f / 60, bar + .001f));

        Do("key DownArrow 150");
        // Lowered, the bar is expected at 6 - 12 = -6. Each slat is checked to be back under the
        // mount, with slat i hanging i + 1 below it: slat 0 at -1 and slat 11 at -12.
        Near(6 - 12, blinds.baseBlind.transform.position.y);
        for (int i = 0; i < slats.Length; i++)
        {
            Assert.Equal(blinds.mount.transform, slats[i].transform.parent);
            Near(-(i + 1), slats[i].transform.localPosition.y);
        }

        Do("key LeftArrow 30");
        // Thirty frames of LeftArrow tilt the slats 5 degrees about x and turn the twister 10
        // degrees about y.
        Same(Quaternion.Euler(5, 0, 0), slats[0].transform.localRotation);
        Same(Quaternion.Euler(0, 10, 0), twister.localRotation);
        // The other way as long brings the slats and the twister back together.
        Do("key RightArrow 30");
        Same(Quaternion.identity, slats[11].transform.localRotation);
        Same(Quaternion.identity, twister.localRotation);
    }
}

// Plays the host's part: builds the room, then runs frames of the engine stand-in's loop from
// commands typed on standard input, and prints what came of them.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Each part is built once in Main and read by Run and Print; knobs and sliders get the same
    /// Blinds object, so the blinds line of Print shows what they change.
    /// </summary>
    static CameraController cameraController;
    static Blinds blinds;
    static VenetianBlinds venetian;
    static Book book;
    static KnobController knobs;
    static SlidersController sliders;
    static AnimateOcean ocean;
    static GuideChannel tv;
    static WeatherManager weather;
    static Fader fader;
    static Breathe2D badge;

    static void Main()
    {
        cameraController = Room.Camera();
        blinds = Room.Blinds();
        venetian = Room.VenetianBlinds();
        book = Room.Book();
        knobs = Room.Knobs(blinds);
        sliders = Room.Sliders(blinds);
        ocean = Room.Ocean();
        tv = Room.Tv();
        weather = Room.Weather("GB");
        fader = Room.Fader();
        badge = Room.Badge();

        // The first frame loads the room.
        Loop.Step();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Text after a # is dropped and runs of spaces give no empty words, so "drag 2 0 10  #
            // pan" yields drag, 2, 0 and 10, and a line holding only a comment yields nothing.
            string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A missing word throws IndexOutOfRangeException, a bad number FormatException, and an
            // unknown key name or fade direction ArgumentException; each is reported and reading
            // goes on with the next line.
            try
            {
                // Empty lines are passed over silently; only a line whose first word Run does not
                // know is reported.
                if (words.Length > 0 && !Run(words))
                {
                    Console.WriteLine("unknown command: " + line);
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("bad command: " + line);
            }
        }
    }

    // One typed command; false when it is none of the commands above.
    public static bool Run(string[] words)
    {
        switch (words[0])
        {
            case "key":
                // Enum.Parse matches the KeyCode name case-sensitively; "key UpArrow 3" holds the
                // arrow for three frames, with GetKeyDown true only in the first, because the end
                // of each frame records what was held.
                KeyCode key = Enum.Parse<KeyCode>(words[1]);
                Input.SetKey(key, true);
                Loop.Step(Count(words, 2));
                // The release takes a frame, so that a second press is seen as one.
                Input.SetKey(key, false);
                Loop.Step();
                return true;
            case "mouse":
                // This only moves the pointer; no frame runs, so the next command that steps
                // frames is the first to see the new position.
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                return true;
            case "drag":
                float dx = Number(words[1]);
                float dy = Number(words[2]);
                int frames = Count(words, 3);
                // The button goes down alone for one frame, so the press is seen before any
                // motion; then "drag 2 0 10" gives ten frames with Mouse X at 2.
                Input.SetMouseButton(0, true);
                Loop.Step();
                Input.SetAxis("Mouse X", dx);
                Input.SetAxis("Mouse Y", dy);
                Loop.Step(frames);
                // The axes are zeroed before the release frame, so that frame sees the button come
                // up with no motion.
                Input.SetAxis("Mouse X", 0);
                Input.SetAxis("Mouse Y", 0);
                Input.SetMouseButton(0, false);
                Loop.Step();
                return true;
            case "scroll":
                // The delta lasts exactly one frame and is cleared afterwards, so later frames do
                // not apply it again.
                Input.mouseScrollDelta = new Vector2(0, Number(words[1]));
                Loop.Step();
                Input.mouseScrollDelta = new Vector2(0, 0);
                return true;
            case "wait":
                Loop.Step(Count(words, 1));
                return true;
            case "fade":
                // "fade out" starts FadeToBlack and "fade in" FadeFromBlack, and any other word
                // throws ArgumentException; no frame is stepped here, so the fade moves on only as
                // later commands step frames.
                fader.StartCoroutine(words[1] == "out" ? fader.FadeToBlack() : words[1] == "in" ? fader.FadeFromBlack() : throw new ArgumentException());
                return true;
            case "print":
                Print();
                return true;
        }
        return false;
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same whatever the machine's locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// Gives the optional count at index, or 1 when that word is absent: "wait" steps one frame,
    /// and "wait 60" steps one second at 1/60 s per frame.
    /// </summary>
    static int Count(string[] words, int index) => words.Length > index ? int.Parse(words[index]) : 1;

    /// <summary>
    /// Prints at most three decimals with no trailing zeros, separated by spaces: 0.5 and 2 print
    /// as "0.5 2", and 1.23456 prints as "1.235".
    /// </summary>
    static string F(params float[] values) => string.Join(" ", values.Select(v => v.ToString("0.###", CultureInfo.InvariantCulture)));

    static string F(Vector2 v) => F(v.x, v.y);

    static string F(Vector3 v) => F(v.x, v.y, v.z);

    static string F(Quaternion q) => F(q.x, q.y, q.z, q.w);

    static string F(Color c) => F(c.r, c.g, c.b, c.a);

    static void Print()
    {
        Console.WriteLine($"blinds: draw {F(blinds.curDraw)} tilt {F(blinds.curRot)} compression {F(blinds.compressionSize)} low rail y {F(blinds.low.position.y)} rotation {F(blinds.transform.rotation)} low rail rotation {F(blinds.low.localRotation)}");
        Console.WriteLine("  slats y: " + string.Join(", ", blinds.slats.Select(s => F(s.transform.position.y))));
        Console.WriteLine("  slat colours: " + string.Join(", ", blinds.slats.Select(s => F(s.GetComponent<Renderer>().material.color))));
        Slat[] slats = venetian.GetComponentsInChildren<Slat>();
        // A venetian slat counts as hanging while its parent is the mount and as stacked while its
        // parent is the bottom bar; slats[0] needs at least one slat, and Room puts twelve under
        // the mount.
        Console.WriteLine($"venetian: draw handle y {F(venetian.draw.transform.position.y)} bar y {F(venetian.baseBlind.transform.position.y)} hanging {slats.Count(s => s.transform.parent == venetian.mount.transform)} stacked {slats.Count(s => s.transform.parent == venetian.baseBlind.transform)} slat rotation {F(slats[0].transform.rotation)}");
        Console.WriteLine($"book: left stack {F(book.leftPageObj.transform.localScale.y)} at y {F(book.leftPageObj.transform.position.y)}, right stack {F(book.rightPageObj.transform.localScale.y)} at y {F(book.rightPageObj.transform.position.y)}");
        Transform view = cameraController.transform;
        Console.WriteLine($"camera: position {F(view.position)} rotation {F(view.rotation)}");
        Console.WriteLine("knobs: " + string.Join(", ", knobs.knobs.Select(k => F(k.transform.rotation))) + $"; sky speed {F(knobs.autoIntensity.skySpeed)} sun {F(knobs.autoIntensity.transform.rotation)} light {F(knobs.autoIntensity.GetComponent<Light>().intensity)}");
        Console.WriteLine($"sliders: {F(sliders.sliders.Select(s => s.sliderValue).ToArray())}; gradient from {F(blinds.gradientFrom)} to {F(blinds.gradientTo)}; environment y {F(sliders.environment.environment.position.y)}");
        Material water = ocean.GetComponent<Renderer>().material;
        Console.WriteLine($"ocean: main offset {F(water.mainTextureOffset)} detail offset {F(water.GetTextureOffset("_DetailAlbedoMap"))}");
        Console.WriteLine($"tv: {tv.timeDisplay.text} next {string.Join(" ", tv.upNext.Select(t => t.text))}");
        Console.WriteLine($"weather: {weather.cityText.text}");
        foreach (WeatherPanel panel in weather.foreUI)
        {
            // The brackets list the names of the icon's Image fields that are enabled, and are
            // empty when none is.
            Console.WriteLine($"  {panel.dayText.text}: high {panel.hiText.text} low {panel.loText.text} {panel.descrText.text} [{Room.ShownLayers(panel.weatherIcon)}]");
        }
        Console.WriteLine($"fader alpha {F(fader.GetComponent<Image>().color.a)}; badge scale {F(badge.transform.localScale)}; cursor visible {Cursor.visible} lock {Cursor.lockState}");
    }
}

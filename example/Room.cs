/*
 * Builds each part of the room as GameObjects with children, components and the field values its
 * scripts read, then hands the main script of each part back to Program. Make places and scales
 * one GameObject under a parent, Add puts a single component on a fresh one, and Clickable also
 * gives it a Collider; most builders are made from these. The Blinds built first is passed to
 * Knobs and Sliders, so all three work on the same object.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the room's parts as its scene would: objects, children, components and inspector fields.
/// The camera sits at the origin looking along +Z; most clickable things stand 10 units ahead.
/// </summary>
public static class Room
{
    /// <summary>
    /// Shared by the focal point objects and the camera's mask: 1 &lt;&lt; 8 is 256, so the mask
    /// selects only this layer.
    /// </summary>
    public const int focalLayer = 8;

    /// <summary>
    /// Every public field of WeatherIcon typed Image; Weather fills each with a new Image and
    /// ShownLayers reads them back, so an added Image field is built and printed with no change
    /// here.
    /// </summary>
    public static readonly FieldInfo[] iconLayers = typeof(WeatherIcon).GetFields().Where(f => f.FieldType == typeof(Image)).ToArray();

    /// <summary>
    /// Names of the enabled layers joined by spaces, or an empty string when none is enabled.
    /// </summary>
    public static string ShownLayers(WeatherIcon icon)
    {
        return string.Join(" ", iconLayers.Where(layer => ((Image)layer.GetValue(icon)).enabled).Select(layer => layer.Name));
    }

    /// <summary>
    /// Position, rotation and scale are set after parenting, so they are relative to the parent, or
    /// world values when parent is null; width, height and depth become the scale.
    /// </summary>
    static GameObject Make(string name, Transform parent, float x, float y, float z, float width = 1, float height = 1, float depth = 1)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent;
        made.transform.localPosition = new Vector3(x, y, z);
        made.transform.localRotation = Quaternion.identity;
        made.transform.localScale = new Vector3(width, height, depth);
        return made;
    }

    static T Add<T>(string name, Transform parent, float x = 0, float y = 0, float z = 0, float size = 1) where T : Component, new()
    {
        return Make(name, parent, x, y, z, size, size, size).AddComponent<T>();
    }

    static T Clickable<T>(string name, Transform parent, float x, float y, float z, float size) where T : Component, new()
    {
        T clicked = Add<T>(name, parent, x, y, z, size);
        // The Collider is the only thing that sets a clickable part apart from one made by Add.
        clicked.gameObject.AddComponent<Collider>();
        return clicked;
    }

    public static CameraController Camera()
    {
        CameraController controller = Add<UnityEngine.Camera>("Camera", null).gameObject.AddComponent<CameraController>();
        controller.objectLayer = 1 << focalLayer;
        // Each focal point gets a Focus transform with a world position and a pitch about X: 0
        // degrees for the first, 45 for the second.
        FocalPoint(-6.5f, -1, 10, 1, new Vector3(-4, 1.5f, 4), 0);
        FocalPoint(-2, .5f, 14, 2, new Vector3(-2, 2, 10), 45);
        return controller;
    }

    static void FocalPoint(float x, float y, float z, float size, Vector3 focusPosition, float focusPitch)
    {
        FocalPoint point = Clickable<FocalPoint>("Focal point", null, x, y, z, size);
        point.gameObject.layer = focalLayer;
        point.focus = new GameObject("Focus").transform;
        point.focus.position = focusPosition;
        point.focus.rotation = Quaternion.Euler(focusPitch, 0, 0);
    }

    public static Blinds Blinds()
    {
        // Root at y 3: the low rail sits 3 below it, at world y 0, and the ten slats step down 0.3
        // from 0 to -2.7, so in world y they run from 3 down to 0.3.
        Blinds blinds = Add<Blinds>("Blinds", null, -4, 3, 10);
        Transform root = blinds.transform;
        blinds.top = Make("Top rail", root, 0, 0, 0, 2.2f, .1f, .3f).transform;
        blinds.low = Make("Low rail", root, 0, -3, 0, 2.2f, .1f, .3f).transform;
        blinds.slats = new Slat[10];
        for (int i = 0; i < blinds.slats.Length; i++)
        {
            blinds.slats[i] = Make("Slat", root, 0, -.3f * i, 0, 2, .02f, .3f).AddComponent<Slat>();
            // Each slat gets a Renderer so that Print can read its material colour.
            blinds.slats[i].gameObject.AddComponent<Renderer>();
        }
        Make("Mount string", root, -.8f, 0, 0, .02f, 1, .02f).AddComponent<BlindString>();
        Make("Mount string", root, .8f, 0, 0, .02f, 1, .02f).AddComponent<BlindString>();
        Make("Draw cord", root, 1.1f, 0, 0, .02f, 1, .02f).AddComponent<DrawString>();
        Clickable<DrawKnob>("Draw knob", root, 1.1f, -1, 0, .3f);
        Clickable<Twister>("Twister", root, -1.1f, -.5f, 0, .3f);

        // Tilt is limited to -80..80 degrees; Print reads back both gradient colours.
        blinds.minRot = -80;
        blinds.maxRot = 80;
        blinds.rotSpeed = 1;
        blinds.drawSpeed = 1;
        blinds.drawSlack = 1;
        blinds.gradientFrom = new Color(.9f, .9f, .8f);
        blinds.gradientTo = new Color(.5f, .4f, .3f);
        return blinds;
    }

    public static VenetianBlinds VenetianBlinds()
    {
        VenetianBlinds blinds = Add<VenetianBlinds>("Venetian blinds", null, 8, 6, 20);
        Transform root = blinds.transform;
        // The mount, bottom bar and draw handle all start at the root's origin; the twelve slats
        // are made as children of the mount, so Print counts them all as hanging at first.
        blinds.mount = Make("Mount", root, 0, 0, 0);
        blinds.baseBlind = Make("Bottom bar", root, 0, 0, 0);
        blinds.draw = Make("Draw handle", root, 0, 0, 0);
        Add<Twister>("Twister", root, -1);
        Add<MountString>("Mount string", root, -.8f);
        Add<MountString>("Mount string", root, .8f);
        Add<DrawString>("Draw string", root, 1);
        for (int i = 0; i < 12; i++)
        {
            Add<Slat>("Slat", blinds.mount.transform);
        }
        return blinds;
    }

    public static Book Book()
    {
        Book book = Add<Book>("Book", null, -2, 0, 14);
        Transform root = book.transform;
        book.frontCover = Make("Front cover", root, -.6f, 0, 0, 1.2f, .05f, 1.6f).transform;
        book.backCover = Make("Back cover", root, .6f, 0, 0, 1.2f, .05f, 1.6f).transform;
        // The page stacks sit over the covers at x -0.6 and 0.6 with a y scale of 1, which Print
        // reports as the size of each stack.
        book.leftPageObj = Make("Left pages", root, -.6f, 0, 0, 1.1f, 1, 1.5f);
        book.rightPageObj = Make("Right pages", root, .6f, 0, 0, 1.1f, 1, 1.5f);
        book.pageThickness = .01f;
        return book;
    }

    public static KnobController Knobs(Blinds blinds)
    {
        KnobController controller = Add<KnobController>("Knobs", null);
        controller.knobs = new MidiKnob[3];
        for (int i = 0; i < controller.knobs.Length; i++)
        {
            // Three knobs at x 1, 2 and 3, one unit below the camera and 10 ahead, each with a
            // collider.
            controller.knobs[i] = Clickable<MidiKnob>("Knob", null, 1 + i, -1, 10, .4f);
        }
        controller.blinds = blinds;
        controller.autoIntensity = Add<AutoIntensity>("Sun", null, 0, 10, 0);
        // The sun starts pitched 50 degrees about X and turned -30 degrees about Y, with a sky
        // speed of 1.
        controller.autoIntensity.transform.rotation = Quaternion.Euler(50, -30, 0);
        controller.autoIntensity.skySpeed = 1;
        return controller;
    }

    public static SlidersController Sliders(Blinds blinds)
    {
        SlidersController controller = Add<SlidersController>("Sliders", null);
        controller.sliders = new MidiSlider[4];
        for (int i = 0; i < controller.sliders.Length; i++)
        {
            controller.sliders[i] = Clickable<MidiSlider>("Slider", null, 1 + i, -3, 10, .3f);
            // Each slider's end marker sits one unit above it at the same x: slider i at y -3, its
            // end at y -2.
            controller.sliders[i].maxTransform = Make("Slider end", null, 1 + i, -2, 10).transform;
        }
        controller.blinds = blinds;
        controller.deskLamp = Add<DeskLamp>("Desk lamp", null);
        controller.environment = Add<EnvironmentController>("Environment", null);
        controller.environment.environment = Make("Landscape", null, 0, 0, 0).transform;
        controller.environment.maxHeight = 2;
        controller.blindsColorGradient = new Gradient();
        controller.blindsColorGradient.colorKeys = new[]
        {
            new GradientColorKey(new Color(.2f, .3f, .8f), 0),
            new GradientColorKey(new Color(.9f, .3f, .2f), 1)
        };
        return controller;
    }

    public static AnimateOcean Ocean()
    {
        AnimateOcean ocean = Add<AnimateOcean>("Ocean", null, 0, -10, 50);
        ocean.gameObject.AddComponent<Renderer>();
        return ocean;
    }

    public static GuideChannel Tv()
    {
        GuideChannel guide = Add<GuideChannel>("TV", null);
        guide.timeDisplay = Add<Text>("Clock", guide.transform);
        guide.upNext = new[] { Add<Text>("Slot", guide.transform), Add<Text>("Slot", guide.transform), Add<Text>("Slot", guide.transform) };
        return guide;
    }

    public static WeatherManager Weather(string country)
    {
        WeatherManager weather = Add<WeatherManager>("Weather board", null);
        weather.country = country;
        // Each of the three panels gets day, high, low and description texts and an icon whose
        // Image layers are filled through iconLayers.
        weather.cityText = Add<Text>("City", weather.transform);
        weather.foreUI = new WeatherPanel[3];
        for (int i = 0; i < weather.foreUI.Length; i++)
        {
            WeatherPanel panel = weather.foreUI[i] = Add<WeatherPanel>("Panel", weather.transform);
            panel.dayText = Add<Text>("Day", panel.transform);
            panel.hiText = Add<Text>("High", panel.transform);
            panel.loText = Add<Text>("Low", panel.transform);
            panel.descrText = Add<Text>("Description", panel.transform);
            panel.weatherIcon = Add<WeatherIcon>("Icon", panel.transform);
            foreach (FieldInfo layer in iconLayers)
            {
                layer.SetValue(panel.weatherIcon, Add<Image>(layer.Name, panel.weatherIcon.transform));
            }
        }
        return weather;
    }

    public static Fader Fader()
    {
        Fader fader = Add<Fader>("Fade", null);
        // Black at alpha 0, so the screen starts clear until a fade runs.
        fader.GetComponent<Image>().color = new Color(0, 0, 0, 0);
        return fader;
    }

    public static Breathe2D Badge()
    {
        GameObject badge = new GameObject("Badge");
        badge.AddComponent<RectTransform>();
        Breathe2D breathe = badge.AddComponent<Breathe2D>();
        breathe.ratio = 1.1f;
        breathe.rate = 2;
        return breathe;
    }
}

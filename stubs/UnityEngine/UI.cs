// Stands in for Unity's UI parts that the scripts fill: nothing is drawn, the values are kept.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Text : Behaviour
    {
        public string text;
    }
}

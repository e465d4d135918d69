// Stand-in for Unity's UI (UnityEngine.UI): the controls' values only, nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public RectTransform rectTransform { get { return gameObject.transform; } }
    }
    public class Text : Graphic
    {
        public string text = "";
    }
    public class Image : Graphic
    {
        public Sprite sprite;
    }
    public class Slider : Behaviour
    {
        public float value;
    }
    public class Toggle : Behaviour
    {
        public bool isOn;
    }
}

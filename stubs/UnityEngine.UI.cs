// Stand-in for Unity's UI (UnityEngine.UI): the controls' values only, nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return gameObject.transform; } }
    }
    public class MaskableGraphic : Graphic { }
    public class Text : MaskableGraphic
    {
        public string text = "";
    }
    public class Image : MaskableGraphic
    {
        public Sprite sprite;
    }
    public class Selectable : Behaviour { }
    public class Slider : Selectable
    {
        public float value;
    }
    public class Toggle : Selectable
    {
        public bool isOn;
    }
}

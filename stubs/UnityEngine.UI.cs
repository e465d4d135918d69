// Stand-in for Unity's UI (UnityEngine.UI): the controls' values only, nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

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
    // a change of isOn calls onValueChanged with the new value (the scene wires it to a method); turned on,
    // it turns the others of its group off; a click turns it on, or flips it outside a group
    public class Toggle : Behaviour, IPointerClickHandler
    {
        bool on;
        ToggleGroup toggleGroup;
        public Action<bool> onValueChanged;

        public ToggleGroup group
        {
            get { return toggleGroup; }
            set { toggleGroup?.toggles.Remove(this); toggleGroup = value; value?.toggles.Add(this); }
        }
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (on && group != null)
                    foreach (Toggle t in group.toggles.ToList()) if (t != this) t.isOn = false;
                onValueChanged?.Invoke(on);
            }
        }
        public void OnPointerClick(PointerEventData eventData) { if (group == null || !isOn) isOn = !isOn; }
    }
    public class ToggleGroup : Behaviour
    {
        internal List<Toggle> toggles = new List<Toggle>();
    }
}

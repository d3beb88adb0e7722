// Stand-in for Unity's UI, not the engine: what the game reads and writes of its widgets; a tap
// comes from the host (the example host or a test).
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    /// <summary>Holds its toggles as children: turning one on turns the others off.</summary>
    public class ToggleGroup : Behaviour { }

    public class Toggle : Behaviour
    {
        private bool on;
        public ToggleGroup group;
        public Action<bool> onValueChanged;

        /// <summary>Raises onValueChanged only when the value changes.</summary>
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (value && group != null)
                    foreach (Transform item in group.transform.children)
                        if (item.GetComponent<Toggle>() is Toggle other && other != this) other.isOn = false;
                onValueChanged?.Invoke(value);
            }
        }
    }
}

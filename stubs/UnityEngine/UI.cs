// Stand-in for the Unity engine: the UI components and events the scripts use.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    /// <summary>A listener with no arguments.</summary>
    public delegate void UnityAction();

    /// <summary>
    /// An event with listeners added at run time.
    /// </summary>
    public class UnityEvent
    {
        /// <summary>
        /// This stub holds only listeners added at run time. Unity's UnityEvent also invokes
        /// listeners saved with the scene.
        /// </summary>
        private UnityAction calls;

        /// <summary>Adds a listener.</summary>
        public void AddListener(UnityAction call) => calls += call;
        /// <summary>Removes every listener.</summary>
        public void RemoveAllListeners() => calls = null;
        /// <summary>Calls the listeners; a button's click, as the host sends it.</summary>
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// A label.
    /// </summary>
    public class Text : Behaviour
    {
        /// <summary>The text shown.</summary>
        public string text { get; set; } = "";
    }

    /// <summary>
    /// An image in a colour.
    /// </summary>
    public class Image : Behaviour
    {
        /// <summary>The image's tint and alpha.</summary>
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    }

    /// <summary>
    /// A button; the host clicks it only while it is active and enabled.
    /// </summary>
    public class Button : Behaviour
    {
        /// <summary>Raised by a click.</summary>
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    /// <summary>
    /// A list of options, one of them chosen.
    /// </summary>
    public class Dropdown : Behaviour
    {
        /// <summary>
        /// One option.
        /// </summary>
        public class OptionData
        {
            /// <summary>Makes the option with its text.</summary>
            public OptionData(string text)
            {
                this.text = text;
            }

            /// <summary>The option's text.</summary>
            public string text { get; set; }
        }

        /// <summary>The options.</summary>
        public List<OptionData> options { get; set; } = new List<OptionData>();
        /// <summary>The index of the chosen option.</summary>
        public int value { get; set; }

        /// <summary>Removes every option.</summary>
        public void ClearOptions() => options.Clear();
        /// <summary>Shows the chosen option; nothing to draw here.</summary>
        public void RefreshShownValue()
        {
        }
    }
}

// Stand-in for UnityEngine.UI and UnityEngine.Events (no Unity on this machine): the UI components the game
// uses, holding their state (the host prints it), and events whose listeners run in the engine's try/catch.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();
        private readonly List<KeyValuePair<Component, string>> persistent = new List<KeyValuePair<Component, string>>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        /// <summary>A listener wired in a layout ("Type.Method"): at call time, that public method of the nearest such component on the owner's object or above.</summary>
        internal void AddPersistentListener(Component owner, string target) { persistent.Add(new KeyValuePair<Component, string>(owner, target)); }

        /// <summary>
        /// Unity's UnityEvent.Invoke lets a listener's exception propagate to its caller, so the
        /// listeners after it do not run; here each exception is caught and reported, and the rest
        /// still run.
        /// </summary>
        public void Invoke()
        {
            foreach (KeyValuePair<Component, string> p in persistent.ToArray())
            {
                int dot = p.Value.LastIndexOf('.');
                string typeName = p.Value.Substring(0, Math.Max(dot, 0)), methodName = p.Value.Substring(dot + 1);
                MethodInfo method = null;
                Component receiver = null;
                for (Transform t = p.Key.transform; t != null && receiver == null; t = t.parent)
                {
                    foreach (Component c in t.gameObject.GetComponents<Component>())
                    {
                        for (Type type = c.GetType(); type != null && receiver == null; type = type.BaseType)
                        {
                            if (type.Name == typeName || type.FullName == typeName) receiver = c;
                        }
                        if (receiver != null) break;
                    }
                }
                if (receiver != null) method = receiver.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
                if (method != null) Engine.Call(receiver, method, null);
                else Engine.Report(p.Key.name + ".onClick", new MissingMethodException("no public " + p.Value + " on or above " + p.Key.name));
            }
            foreach (UnityAction call in listeners.ToArray()) Engine.Call(call);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        /// <summary>
        /// Does nothing here; Unity resizes the image's RectTransform to its sprite.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Behaviour
    {
        private float current;
        public float minValue = 0f;
        public float maxValue = 1f;
        /// <summary>
        /// Only assignments clamp; Unity's Slider also re-clamps value when minValue or maxValue
        /// changes.
        /// </summary>
        public float value { get { return current; } set { current = Mathf.Clamp(value, minValue, maxValue); } }
    }
}

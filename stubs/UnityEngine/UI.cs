// Stand-in for the Unity engine (not Unity's code): UnityEvent, the UI components, TextMeshPro and
// the Cinemachine camera, with only the state and behaviour the scripts use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public abstract class UnityEventBase
    {
        // Listeners as a scene file keeps them: a target object and a method name, so that a clone's
        // listeners are pointed at the clone's objects.
        internal List<(Object target, string method)> persistent = new List<(Object, string)>();

        /// <summary>
        /// This stub only has persistent listeners, while Unity's UnityEvent also takes runtime
        /// listeners through AddListener.
        /// </summary>
        public void AddPersistentListener(Object target, string method) { persistent.Add((target, method)); }

        internal UnityEventBase CloneMapped(Func<Object, Object> map)
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.persistent = persistent.Select(p => (map(p.target), p.method)).ToList();
            return copy;
        }

        protected void InvokeAll(object[] call)
        {
            foreach (var (target, method) in persistent.ToList())
            {
                if (!target) continue;
                var m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                    .First(x => x.Name == method && x.GetParameters().Length == call.Length);
                try { m.Invoke(target, call); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void Invoke() { InvokeAll(new object[0]); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void Invoke(T0 arg) { InvokeAll(new object[] { arg }); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public Material material;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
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

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0, maxValue = 1;
        float current;
        public float value
        {
            get { return current; }
            set
            {
                var v = Mathf.Clamp(value, minValue, maxValue);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on;
        public bool isOn
        {
            get { return on; }
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }
    }

    public class HorizontalLayoutGroup : Behaviour
    {
        public float spacing;
        public TextAnchor childAlignment;
    }
}

namespace TMPro
{
    using UnityEngine;
    using UnityEngine.UI;

    public class TMP_Text : Graphic
    {
        public string text = "";
        public float fontSize = 36;
        public void SetText(string value) { text = value; }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_InputField : Selectable
    {
        public TMP_Text textComponent;
        string value = "";
        public string text
        {
            get { return value; }
            set { this.value = value ?? ""; if (textComponent) textComponent.text = this.value; }
        }
    }
}

namespace Cinemachine
{
    using UnityEngine;

    public class CinemachineComponentBase : Behaviour { }

    public class CinemachineBasicMultiChannelPerlin : CinemachineComponentBase
    {
        public float m_AmplitudeGain;
        public float m_FrequencyGain;
    }

    public class CinemachineVirtualCamera : Behaviour
    {
        public T GetCinemachineComponent<T>() where T : CinemachineComponentBase
        {
            // This stub adds a missing component to the camera's own object, whereas Cinemachine's
            // method returns null when its pipeline holds no component of that type.
            var c = GetComponent<T>();
            return c != null ? c : gameObject.AddComponent<T>();
        }
    }
}

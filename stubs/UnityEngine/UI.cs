// Stand-in for the Unity engine: UnityEngine.Events and the UI controls (UnityEngine.UI).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (UnityAction c in calls.ToArray()) c(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg) { foreach (UnityAction<T0> c in calls.ToArray()) c(arg); }
    }
}

namespace UnityEngine.UI
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => transform as RectTransform ?? gameObject.AddComponent<RectTransform>();
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        bool ticked;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        public bool isOn { get => ticked; set { if (ticked == value) return; ticked = value; onValueChanged.Invoke(value); } }
    }

    public class InputField : Selectable
    {
        string value = "";
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();
        public string text { get => value; set { if (this.value == value) return; this.value = value ?? ""; onValueChanged.Invoke(this.value); } }
    }

    public class Slider : Selectable
    {
        float v;
        public float minValue, maxValue = 1;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        public float value
        {
            get => v;
            set { float c = Mathf.Clamp(value, minValue, maxValue); if (c == v) return; v = c; onValueChanged.Invoke(c); }
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }

        int v;
        public List<OptionData> options = new List<OptionData>();
        public Text captionText;
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();
        public int value
        {
            get => v;
            // Invokes onValueChanged even when the value is unchanged, and does not clamp to the
            // option count. Unity skips unchanged values and clamps.
            set { v = value; RefreshShownValue(); onValueChanged.Invoke(value); }
        }
        public void RefreshShownValue() { if (captionText != null && v < options.Count) captionText.text = options[v].text; }
    }

    public class ScrollRect : UIBehaviour
    {
        public float horizontalNormalizedPosition;
    }
}

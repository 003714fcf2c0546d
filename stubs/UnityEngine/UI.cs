// Stand-in for the Unity engine's UI widgets (UnityEngine.UI): graphics, buttons, toggles, dropdowns, input fields, sliders and scroll views.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : MonoBehaviour
    {
        [field: SerializeField] public Color color { get; set; } = Color.white;

        [field: SerializeField] public Material material { get; set; }

        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Text : Graphic
    {
        [field: SerializeField] public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        [field: SerializeField] public Sprite sprite { get; set; }
    }

    public class RawImage : Graphic
    {
        [field: SerializeField] public Texture texture { get; set; }
    }

    public class Selectable : MonoBehaviour
    {
        [field: SerializeField] public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [field: SerializeField] public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] private bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn != value)
                {
                    m_IsOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public string text;

            public OptionData(string text)
            {
                this.text = text;
            }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        [SerializeField] private int m_Value;
        [SerializeField] private List<OptionData> m_Options = new List<OptionData>();
        [field: SerializeField] public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        public List<OptionData> options
        {
            get => m_Options;
            set => m_Options = value;
        }

        public int value
        {
            get => m_Value;
            set
            {
                if (value != m_Value && m_Options.Count > 0)
                {
                    m_Value = Mathf.Clamp(value, 0, m_Options.Count - 1);
                    onValueChanged.Invoke(m_Value);
                }
            }
        }

        public void ClearOptions()
        {
            m_Options.Clear();
            m_Value = 0;
        }

        public void AddOptions(List<string> options) => options.ForEach(o => m_Options.Add(new OptionData(o)));
    }

    public class InputField : Selectable
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [SerializeField] private string m_Text = "";

        [field: SerializeField] public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

        [field: SerializeField] public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

        public string text
        {
            get => m_Text;
            set
            {
                if (m_Text != (value ?? ""))
                {
                    m_Text = value ?? "";
                    onValueChanged.Invoke(m_Text);
                }
            }
        }

        /// <summary>
        /// Empty here, so no focus or editing starts, while Unity's ActivateInputField focuses the
        /// field for typing.
        /// </summary>
        public void ActivateInputField()
        {
        }

        public void DeactivateInputField()
        {
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        public float maxValue = 1f;
        [SerializeField] private float m_Value;

        [field: SerializeField] public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float value
        {
            get => m_Value;
            set
            {
                // The lower bound is fixed at 0 because this stub has no minValue, while Unity
                // clamps between minValue and maxValue.
                float clamped = Mathf.Clamp(value, 0f, maxValue);
                if (clamped != m_Value)
                {
                    m_Value = clamped;
                    onValueChanged.Invoke(clamped);
                }
            }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : MonoBehaviour
    {
        /// <summary>
        /// A plain field, so setting it scrolls nothing, while in Unity it is a property that moves
        /// the content.
        /// </summary>
        public float verticalNormalizedPosition;
    }
}

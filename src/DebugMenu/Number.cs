/*
 * Provides a numeric menu entry that edits a value through a ValueAccessor, limited to a min and
 * max and changed by a step. Construct caches the current value and picks int or float arithmetic
 * for clamp, add and subtract. CreateGUIObject builds a minus button, a text readout and a plus
 * button on one row, with a slider below. Every GUI callback writes the bound value and then calls
 * CheckValue, which refreshes the GUI and raises on_update only when the value differs from the
 * cached one. Update runs the same check, so changes made elsewhere appear too.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace DebugMenu
{
    public class Number<T> : Item where T : IFormattable, IComparable<T>
    {
        public Number(string name, ValueAccessor<T> accessor, T min, T max, T step) : base(name)
        {
            accessor_ = accessor;
            min_ = min;
            max_ = max;
            step_ = step;
            format_ = null;
            // Construct runs in each constructor because the setters and GUI callbacks rely on the
            // delegates it builds.
            Construct();
        }

        public Number(string name, ValueAccessor<T> accessor, T min, T max, T step, string format) : base(name)
        {
            accessor_ = accessor;
            min_ = min;
            max_ = max;
            step_ = step;
            format_ = format;
            Construct();
        }

        public T number
        {
            // Values written through number are clamped to the range; reads go straight to the
            // bound field or property.
            set { accessor_.value = clamp_(value, min_, max_); }
            get { return accessor_.value; }
        }

        public T min
        {
            set
            {
                min_ = value;
                // Changing a bound re-clamps the stored value at once, so it stays inside the new
                // range.
                accessor_.value = clamp_(accessor_.value, min_, max_);
            }

            get { return min_; }
        }

        public T max
        {
            set
            {
                max_ = value;
                accessor_.value = clamp_(accessor_.value, min_, max_);
            }

            get { return max_; }
        }

        public T step
        {
            set { step_ = value; }
            get { return step_; }
        }

        void Construct()
        {
            // Caching the starting value keeps the first CheckValue from reporting a change that
            // did not happen.
            last_ = accessor_.value;
            GenerateGenericFunc();
        }

        public override GameObject CreateGUIObject(Menu menu, DebugUGUI.GUIObjectCreater creater, RectTransform parent)
        {
            GameObject self_obj = creater.CreatePanel();
            self_obj.name = name;
            RectTransform self_rtf = self_obj.GetComponent<RectTransform>();
            self_rtf.SetParent(parent, false);
            self_rtf.pivot = new Vector2(0.5f, 1.0f);
            self_rtf.anchorMin = new Vector2(0.0f, 1.0f);
            self_rtf.anchorMax = new Vector2(1.0f, 1.0f);
            // Two rows of item_height with item_space between them: 40 + 10 + 40 = 90 units with
            // defaults.
            self_rtf.offsetMin = new Vector2(0.0f, -(menu.item_height + menu.item_space + menu.item_height));
            self_rtf.offsetMax = new Vector2(0.0f, 0.0f);

            number_ = creater.CreateText();
            number_.name = "Text";
            RectTransform number_rtf = number_.GetComponent<RectTransform>();
            number_rtf.SetParent(self_rtf, false);
            number_rtf.pivot = new Vector2(0.5f, 0.5f);
            number_rtf.anchorMin = new Vector2(0.0f, 1.0f);
            number_rtf.anchorMax = new Vector2(1.0f, 1.0f);
            // The row is split in thirds using the width the panel has now, so the layout depends
            // on the parent's size at creation. For a 300-wide panel the text spans 100 to 200.
            number_rtf.offsetMin = new Vector2(self_rtf.rect.width / 3.0f, -menu.item_height);
            number_rtf.offsetMax = new Vector2(-self_rtf.rect.width / 3.0f, 0.0f);
            number_.alignment = TextAnchor.MiddleCenter;

            Button left_button = creater.CreateButton();
            left_button.name = "LeftButton";
            RectTransform left_button_rtf = left_button.GetComponent<RectTransform>();
            left_button_rtf.SetParent(self_rtf, false);
            left_button_rtf.anchorMin = new Vector2(0.0f, 1.0f);
            left_button_rtf.anchorMax = new Vector2(0.0f, 1.0f);
            left_button_rtf.offsetMin = new Vector2(0.0f, -menu.item_height);
            // Both anchors sit at the top-left corner, so offsetMax.x alone sets the button width
            // to one third of the panel.
            left_button_rtf.offsetMax = new Vector2(self_rtf.rect.width / 3.0f, 0.0f);
            left_button.onClick.AddListener(OnMinus);
            Text left_button_text = creater.CreateText();
            left_button_text.name = "Text";
            RectTransform left_button_text_rtf = left_button_text.GetComponent<RectTransform>();
            left_button_text_rtf.SetParent(left_button_rtf, false);
            left_button_text_rtf.anchorMin = new Vector2(0.0f, 0.0f);
            left_button_text_rtf.anchorMax = new Vector2(1.0f, 1.0f);
            left_button_text_rtf.offsetMin = new Vector2(0.0f, 0.0f);
            left_button_text_rtf.offsetMax = new Vector2(0.0f, 0.0f);
            left_button_text.text = "-";
            left_button_text.alignment = TextAnchor.MiddleCenter;

            Button right_button = creater.CreateButton();
            right_button.name = "RightButton";
            RectTransform right_button_rtf = right_button.GetComponent<RectTransform>();
            right_button_rtf.SetParent(self_rtf, false);
            right_button_rtf.anchorMin = new Vector2(1.0f, 1.0f);
            right_button_rtf.anchorMax = new Vector2(1.0f, 1.0f);
            right_button_rtf.offsetMin = new Vector2(-self_rtf.rect.width / 3.0f, -menu.item_height);
            right_button_rtf.offsetMax = new Vector2(0.0f, 0.0f);
            right_button.onClick.AddListener(OnPlus);
            Text right_button_text = creater.CreateText();
            right_button_text.name = "Text";
            RectTransform right_button_text_rtf = right_button_text.GetComponent<RectTransform>();
            right_button_text_rtf.SetParent(right_button_rtf, false);
            right_button_text_rtf.anchorMin = new Vector2(0.0f, 0.0f);
            right_button_text_rtf.anchorMax = new Vector2(1.0f, 1.0f);
            right_button_text_rtf.offsetMin = new Vector2(0.0f, 0.0f);
            right_button_text_rtf.offsetMax = new Vector2(0.0f, 0.0f);
            right_button_text.text = "+";
            right_button_text.alignment = TextAnchor.MiddleCenter;

            slider_ = creater.CreateSlider();
            slider_.name = "Slider";
            RectTransform slider_rtf = slider_.GetComponent<RectTransform>();
            slider_rtf.SetParent(self_rtf, false);
            slider_rtf.anchorMin = new Vector2(0.0f, 0.0f);
            slider_rtf.anchorMax = new Vector2(1.0f, 0.0f);
            slider_rtf.offsetMin = new Vector2(0.0f, 0.0f);
            slider_rtf.offsetMax = new Vector2(0.0f, menu.item_height);
            // The slider range is copied once here; a later change of min or max reaches the
            // slider only when this GUI is built again.
            slider_.minValue = Convert.ToSingle(min_);
            slider_.maxValue = Convert.ToSingle(max_);
            slider_.onValueChanged.AddListener(OnSliderValueChanged);

            // Setting the slider value can raise onValueChanged, which writes the same value back
            // and calls CheckValue. Since the value then equals last_, nothing further happens.
            UpdateGUI();

            return self_obj;
        }

        public override void Update(Menu menu)
        {
            CheckValue();
        }

        void UpdateGUI()
        {
            if(number_ != null)
            {
                // A null format_ gives the general numeric format of the current culture.
                number_.text = last_.ToString(format_, NumberFormatInfo.CurrentInfo);
            }

            if(slider_ != null)
            {
                slider_.value = Convert.ToSingle(last_);
            }

        }

        void OnSliderValueChanged(float value)
        {
            // The slider's float is converted to T. For int, Convert rounds to nearest with ties
            // to even, so 3.6 becomes 4 and 2.5 becomes 2. The slider itself keeps its value
            // within min and max.
            accessor_.value = (T)Convert.ChangeType(value, typeof(T));
            CheckValue();
        }

        void OnPlus()
        {
            // Example with int min 0, max 10, step 3: from 9 the sum is 12 and the clamp returns
            // 10.
            accessor_.value = clamp_(add_(accessor_.value, step_), min_, max_);
            CheckValue();
        }

        void OnMinus()
        {
            accessor_.value = clamp_(sub_(accessor_.value, step_), min_, max_);
            CheckValue();
        }

        void CheckValue()
        {
            T current = accessor_.value;

            // Comparing against the cache turns both polling and callbacks into change
            // notifications, and keeps on_update from repeating for an unchanged value.
            if (last_.CompareTo(current) != 0)
            {
                last_ = current;
                UpdateGUI();
                if (on_update != null) { on_update(); }
            }
        }

        private void GenerateGenericFunc()
        {
            NumberGenericPart<T> function_object = null;

            Type type = typeof(T);
            // Only int and float are mapped to an implementation; the as cast succeeds because T
            // is then exactly that type.
            if(type == typeof(int))
            {
                function_object = new NumberGenericPartInt() as NumberGenericPart<T>;
            }
            else if(type == typeof(float))
            {
                function_object = new NumberGenericPartFloat() as NumberGenericPart<T>;
            }

            clamp_ = function_object.Clamp;
            add_ = function_object.Add;
            sub_ = function_object.Sub;
        }


        public event Action on_update;

        private struct RepeatData
        {
            public float start_timer_;
            public float interval_timer_;
        }

        Func<T, T, T, T> clamp_;
        Func<T, T, T> add_;
        Func<T, T, T> sub_;
        RepeatData minus_repeat_data_;
        RepeatData plus_repeat_data_;
        ValueAccessor<T> accessor_;
        T min_, max_, step_;
        string format_;
        T last_;

        Text number_ = null;
        Slider slider_ = null;
    }

    public class NumberGenericPartInt : NumberGenericPart<int>
    {
        public int Clamp(int value, int min, int max)
        {
            // min is tested first, so if min exceeds max the result is min: value 7 with min 10
            // and max 5 gives 10.
            return value < min ? min : value > max ? max : value;
        }

        public int Add(int lhs, int rhs)
        {
            return lhs + rhs;
        }

        public int Sub(int lhs, int rhs)
        {
            return lhs - rhs;
        }
    }

    public class NumberGenericPartFloat : NumberGenericPart<float>
    {
        public float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public float Add(float lhs, float rhs)
        {
            return lhs + rhs;
        }

        public float Sub(float lhs, float rhs)
        {
            return lhs - rhs;
        }
    }
}

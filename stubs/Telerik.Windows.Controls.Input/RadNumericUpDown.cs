// Stand-in for Telerik UI for WPF's RadNumericUpDown: a number box with spin buttons, kept within Minimum..Maximum.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Telerik.Windows.Controls
{
    [TemplatePart(Name = "PART_TextBox", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_IncreaseButton", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_DecreaseButton", Type = typeof(ButtonBase))]
    public class RadNumericUpDown : Control
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(nameof(Value), typeof(double?), typeof(RadNumericUpDown),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, CoerceValue));

        public static readonly DependencyProperty MinimumProperty = Register(nameof(Minimum), typeof(double), double.MinValue);
        public static readonly DependencyProperty MaximumProperty = Register(nameof(Maximum), typeof(double), double.MaxValue);
        public static readonly DependencyProperty SmallChangeProperty = Register(nameof(SmallChange), typeof(double), 1d);
        public static readonly DependencyProperty NumberDecimalDigitsProperty = Register(nameof(NumberDecimalDigits), typeof(int), -1);
        public static readonly DependencyProperty IsReadOnlyProperty = Register(nameof(IsReadOnly), typeof(bool), false);
        public static readonly DependencyProperty IsEditableProperty = Register(nameof(IsEditable), typeof(bool), true);
        public static readonly DependencyProperty IsIntegerProperty = Register(nameof(IsInteger), typeof(bool), false);
        public static readonly DependencyProperty ValueFormatProperty = Register(nameof(ValueFormat), typeof(ValueFormat), ValueFormat.Numeric);
        public static readonly DependencyProperty AllowSpinProperty = Register(nameof(AllowSpin), typeof(bool), true);
        public static readonly DependencyProperty ShowButtonsProperty = Register(nameof(ShowButtons), typeof(bool), true);

        private TextBox _textBox;

        static RadNumericUpDown()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadNumericUpDown), new FrameworkPropertyMetadata(typeof(RadNumericUpDown)));
        }

        public double? Value { get { return (double?)GetValue(ValueProperty); } set { SetValue(ValueProperty, value); } }

        public double Minimum { get { return (double)GetValue(MinimumProperty); } set { SetValue(MinimumProperty, value); } }

        public double Maximum { get { return (double)GetValue(MaximumProperty); } set { SetValue(MaximumProperty, value); } }

        public double SmallChange { get { return (double)GetValue(SmallChangeProperty); } set { SetValue(SmallChangeProperty, value); } }

        public int NumberDecimalDigits { get { return (int)GetValue(NumberDecimalDigitsProperty); } set { SetValue(NumberDecimalDigitsProperty, value); } }

        public bool IsReadOnly { get { return (bool)GetValue(IsReadOnlyProperty); } set { SetValue(IsReadOnlyProperty, value); } }

        public bool IsEditable { get { return (bool)GetValue(IsEditableProperty); } set { SetValue(IsEditableProperty, value); } }

        public bool IsInteger { get { return (bool)GetValue(IsIntegerProperty); } set { SetValue(IsIntegerProperty, value); } }

        public ValueFormat ValueFormat { get { return (ValueFormat)GetValue(ValueFormatProperty); } set { SetValue(ValueFormatProperty, value); } }

        public bool AllowSpin { get { return (bool)GetValue(AllowSpinProperty); } set { SetValue(AllowSpinProperty, value); } }

        public bool ShowButtons { get { return (bool)GetValue(ShowButtonsProperty); } set { SetValue(ShowButtonsProperty, value); } }

        public override void OnApplyTemplate()
        {
            if (_textBox != null)
            {
                _textBox.LostKeyboardFocus -= OnTextBoxLostFocus;
                _textBox.PreviewKeyDown -= OnTextBoxKeyDown;
            }

            base.OnApplyTemplate();
            _textBox = GetTemplateChild("PART_TextBox") as TextBox;
            if (_textBox != null)
            {
                _textBox.LostKeyboardFocus += OnTextBoxLostFocus;
                _textBox.PreviewKeyDown += OnTextBoxKeyDown;
            }

            if (GetTemplateChild("PART_IncreaseButton") is ButtonBase increase)
            {
                increase.Click += (sender, e) => Spin(1);
            }

            if (GetTemplateChild("PART_DecreaseButton") is ButtonBase decrease)
            {
                decrease.Click += (sender, e) => Spin(-1);
            }

            UpdateText();
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == MinimumProperty || e.Property == MaximumProperty || e.Property == IsIntegerProperty || e.Property == NumberDecimalDigitsProperty)
            {
                CoerceValue(ValueProperty);
                UpdateText();
            }
            else if (e.Property == ValueFormatProperty)
            {
                UpdateText();
            }
        }

        private static DependencyProperty Register(string name, Type type, object defaultValue)
        {
            return DependencyProperty.Register(name, type, typeof(RadNumericUpDown), new PropertyMetadata(defaultValue));
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadNumericUpDown)d).UpdateText();
        }

        private static object CoerceValue(DependencyObject d, object baseValue)
        {
            var control = (RadNumericUpDown)d;
            if (!(baseValue is double value))
            {
                return baseValue;
            }

            value = Math.Max(control.Minimum, Math.Min(control.Maximum, value));
            if (control.IsInteger)
            {
                value = Math.Round(value);
            }
            else if (control.NumberDecimalDigits >= 0)
            {
                value = Math.Round(value, Math.Min(15, control.NumberDecimalDigits));
            }

            return value;
        }

        private void Spin(int direction)
        {
            if (IsReadOnly || !AllowSpin || !IsEnabled)
            {
                return;
            }

            Value = (Value ?? 0d) + (direction * SmallChange);
        }

        private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Enter:
                    Commit();
                    break;
                case Key.Up:
                    Spin(1);
                    e.Handled = true;
                    break;
                case Key.Down:
                    Spin(-1);
                    e.Handled = true;
                    break;
            }
        }

        private void OnTextBoxLostFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            Commit();
        }

        private void Commit()
        {
            if (_textBox == null || IsReadOnly || !IsEditable)
            {
                return;
            }

            string text = _textBox.Text.Trim().TrimEnd('%').Trim();
            if (text.Length == 0)
            {
                Value = null;
            }
            else if (double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out double parsed))
            {
                Value = ValueFormat == ValueFormat.Percentage ? parsed / 100d : parsed;
            }

            UpdateText();
        }

        private void UpdateText()
        {
            if (_textBox == null)
            {
                return;
            }

            _textBox.IsReadOnly = IsReadOnly || !IsEditable;
            double? value = Value;
            if (!value.HasValue)
            {
                _textBox.Text = string.Empty;
                return;
            }

            int digits = IsInteger ? 0 : NumberDecimalDigits;
            string number = digits >= 0 ? "N" + digits.ToString(CultureInfo.InvariantCulture) : "G";
            switch (ValueFormat)
            {
                case ValueFormat.Currency:
                    _textBox.Text = value.Value.ToString(digits >= 0 ? "C" + digits.ToString(CultureInfo.InvariantCulture) : "C", CultureInfo.CurrentCulture);
                    break;
                case ValueFormat.Percentage:
                    _textBox.Text = value.Value.ToString(digits >= 0 ? "P" + digits.ToString(CultureInfo.InvariantCulture) : "P", CultureInfo.CurrentCulture);
                    break;
                default:
                    _textBox.Text = value.Value.ToString(number, CultureInfo.CurrentCulture);
                    break;
            }
        }
    }
}

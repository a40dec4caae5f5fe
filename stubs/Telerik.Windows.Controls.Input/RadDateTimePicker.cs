// Stand-in for Telerik UI for WPF's RadDateTimePicker: picks a date, a time or both, as InputMode says.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.Calendar;

namespace Telerik.Windows.Controls
{
    public class RadDateTimePicker : Control
    {
        public static readonly DependencyProperty SelectedValueProperty =
            DependencyProperty.Register(nameof(SelectedValue), typeof(DateTime?), typeof(RadDateTimePicker),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedValueChanged));

        public static readonly DependencyProperty SelectedDateProperty =
            DependencyProperty.Register(nameof(SelectedDate), typeof(DateTime?), typeof(RadDateTimePicker),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnMirrorChanged));

        public static readonly DependencyProperty SelectedDateTimeProperty =
            DependencyProperty.Register(nameof(SelectedDateTime), typeof(DateTime?), typeof(RadDateTimePicker),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnMirrorChanged));

        public static readonly DependencyProperty DateTimeTextProperty =
            DependencyProperty.Register(nameof(DateTimeText), typeof(string), typeof(RadDateTimePicker),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnDateTimeTextChanged));

        public static readonly DependencyProperty InputModeProperty =
            DependencyProperty.Register(nameof(InputMode), typeof(InputMode), typeof(RadDateTimePicker), new PropertyMetadata(InputMode.DateTimePicker, OnInputModeChanged));

        public static readonly DependencyProperty DateTimeWatermarkContentProperty = Register(nameof(DateTimeWatermarkContent), typeof(object), null);
        public static readonly DependencyProperty IsReadOnlyProperty = Register(nameof(IsReadOnly), typeof(bool), false);
        public static readonly DependencyProperty IsClockVisibleProperty = Register(nameof(IsClockVisible), typeof(bool), true);
        public static readonly DependencyProperty DisplayDateStartProperty = Register(nameof(DisplayDateStart), typeof(DateTime?), null);
        public static readonly DependencyProperty SelectableDateStartProperty = Register(nameof(SelectableDateStart), typeof(DateTime?), null);
        public static readonly DependencyProperty DateSelectionModeProperty = Register(nameof(DateSelectionMode), typeof(DateSelectionMode), DateSelectionMode.Day);
        public static readonly DependencyProperty HeaderProperty = Register(nameof(Header), typeof(object), null);

        public static readonly RoutedEvent SelectionChangedEvent =
            EventManager.RegisterRoutedEvent(nameof(SelectionChanged), RoutingStrategy.Bubble, typeof(SelectionChangedEventHandler), typeof(RadDateTimePicker));

        private bool _syncing;

        static RadDateTimePicker()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadDateTimePicker), new FrameworkPropertyMetadata(typeof(RadDateTimePicker)));
        }

        public event SelectionChangedEventHandler SelectionChanged
        {
            add { AddHandler(SelectionChangedEvent, value); }
            remove { RemoveHandler(SelectionChangedEvent, value); }
        }

        public DateTime? SelectedValue { get { return (DateTime?)GetValue(SelectedValueProperty); } set { SetValue(SelectedValueProperty, value); } }

        public DateTime? SelectedDate { get { return (DateTime?)GetValue(SelectedDateProperty); } set { SetValue(SelectedDateProperty, value); } }

        public DateTime? SelectedDateTime { get { return (DateTime?)GetValue(SelectedDateTimeProperty); } set { SetValue(SelectedDateTimeProperty, value); } }

        /// <summary>
        /// The value as text (date, time or both, as InputMode says); setting text that parses sets the value.
        /// </summary>
        public string DateTimeText { get { return (string)GetValue(DateTimeTextProperty); } set { SetValue(DateTimeTextProperty, value); } }

        public InputMode InputMode { get { return (InputMode)GetValue(InputModeProperty); } set { SetValue(InputModeProperty, value); } }

        public object DateTimeWatermarkContent { get { return GetValue(DateTimeWatermarkContentProperty); } set { SetValue(DateTimeWatermarkContentProperty, value); } }

        public bool IsReadOnly { get { return (bool)GetValue(IsReadOnlyProperty); } set { SetValue(IsReadOnlyProperty, value); } }

        public bool IsClockVisible { get { return (bool)GetValue(IsClockVisibleProperty); } set { SetValue(IsClockVisibleProperty, value); } }

        public DateTime? DisplayDateStart { get { return (DateTime?)GetValue(DisplayDateStartProperty); } set { SetValue(DisplayDateStartProperty, value); } }

        public DateTime? SelectableDateStart { get { return (DateTime?)GetValue(SelectableDateStartProperty); } set { SetValue(SelectableDateStartProperty, value); } }

        public DateSelectionMode DateSelectionMode { get { return (DateSelectionMode)GetValue(DateSelectionModeProperty); } set { SetValue(DateSelectionModeProperty, value); } }

        public object Header { get { return GetValue(HeaderProperty); } set { SetValue(HeaderProperty, value); } }

        private static DependencyProperty Register(string name, Type type, object defaultValue)
        {
            return DependencyProperty.Register(name, type, typeof(RadDateTimePicker), new PropertyMetadata(defaultValue));
        }

        private static void OnSelectedValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (RadDateTimePicker)d;
            picker.Mirror((DateTime?)e.NewValue);
            picker.RaiseEvent(new SelectionChangedEventArgs(SelectionChangedEvent,
                e.OldValue == null ? new object[0] : new[] { e.OldValue },
                e.NewValue == null ? new object[0] : new[] { e.NewValue }));
        }

        private static void OnMirrorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (RadDateTimePicker)d;
            if (!picker._syncing)
            {
                picker.SelectedValue = (DateTime?)e.NewValue;
            }
        }

        private static void OnDateTimeTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (RadDateTimePicker)d;
            if (picker._syncing)
            {
                return;
            }

            string text = ((string)e.NewValue ?? string.Empty).Trim();
            if (text.Length == 0)
            {
                picker.SelectedValue = null;
            }
            else if (picker.InputMode == InputMode.TimePicker && TimeSpan.TryParse(text, CultureInfo.CurrentCulture, out TimeSpan time))
            {
                picker.SelectedValue = (picker.SelectedValue ?? DateTime.Today).Date + time;
            }
            else if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out DateTime value))
            {
                picker.SelectedValue = picker.InputMode == InputMode.TimePicker ? (picker.SelectedValue ?? DateTime.Today).Date + value.TimeOfDay : value;
            }
        }

        private static void OnInputModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (RadDateTimePicker)d;
            picker.Mirror(picker.SelectedValue);
        }

        private void Mirror(DateTime? value)
        {
            _syncing = true;
            try
            {
                SelectedDate = value;
                SelectedDateTime = value;
                DateTimeText = Format(value);
            }
            finally
            {
                _syncing = false;
            }
        }

        private string Format(DateTime? value)
        {
            if (!value.HasValue)
            {
                return null;
            }

            switch (InputMode)
            {
                case InputMode.DatePicker:
                    return value.Value.ToString("d", CultureInfo.CurrentCulture);
                case InputMode.TimePicker:
                    return value.Value.ToString("t", CultureInfo.CurrentCulture);
                default:
                    return value.Value.ToString("g", CultureInfo.CurrentCulture);
            }
        }
    }
}

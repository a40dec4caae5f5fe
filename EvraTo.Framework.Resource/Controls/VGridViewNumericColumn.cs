/*
 * A grid column for numbers that sets its text right aligned and keeps DataFormatString in step
 * with IsInteger and NumberDecimalDigits. The constructor and any change to either of those two
 * properties call ApplyFormat. ApplyFormat writes an "N" format only while DataFormatString is
 * empty or still holds the format it last wrote, so a format set from outside is left alone.
 * _appliedFormat is the state that lets it tell its own format from someone else's. The other
 * properties are only stored by this class and run no code here.
 */
using System;
using System.Globalization;
using System.Windows;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// A grid column of numbers: right aligned, shown with NumberDecimalDigits decimals (none when IsInteger)
    /// unless a DataFormatString is given, edited between Minimum and Maximum in steps of SmallChange.
    /// </summary>
    public class VGridViewNumericColumn : GridViewDataColumn
    {
        /// <summary>
        /// The last format ApplyFormat wrote, and null until the constructor runs. Comparing
        /// DataFormatString against it tells whether the current format is still the generated one.
        /// </summary>
        private string _appliedFormat;

        /// <summary>
        /// Defaults to double.MinValue, the lowest double. It has no change callback, so setting it
        /// never touches the format.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum",
            typeof(double),
            typeof(VGridViewNumericColumn),
            new PropertyMetadata(double.MinValue));

        /// <summary>
        /// Smallest value accepted.
        /// </summary>
        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        /// <summary>
        /// Defaults to double.MaxValue, the highest double. Like Minimum, it has no change
        /// callback.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            "Maximum",
            typeof(double),
            typeof(VGridViewNumericColumn),
            new PropertyMetadata(double.MaxValue));

        /// <summary>
        /// Largest value accepted.
        /// </summary>
        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        /// <summary>
        /// Defaults to 1.
        /// </summary>
        public static readonly DependencyProperty SmallChangeProperty = DependencyProperty.Register(
            "SmallChange",
            typeof(double),
            typeof(VGridViewNumericColumn),
            new PropertyMetadata(1d));

        /// <summary>
        /// Step of the spin buttons.
        /// </summary>
        public double SmallChange
        {
            get { return (double)GetValue(SmallChangeProperty); }
            set { SetValue(SmallChangeProperty, value); }
        }

        /// <summary>
        /// Default of 2 decimals. OnFormatChanged reruns ApplyFormat on each change, so 3 gives
        /// "{0:N3}".
        /// </summary>
        public static readonly DependencyProperty NumberDecimalDigitsProperty = DependencyProperty.Register(
            "NumberDecimalDigits",
            typeof(int),
            typeof(VGridViewNumericColumn),
            new PropertyMetadata(2, OnFormatChanged));

        /// <summary>
        /// Decimals shown.
        /// </summary>
        public int NumberDecimalDigits
        {
            get { return (int)GetValue(NumberDecimalDigitsProperty); }
            set { SetValue(NumberDecimalDigitsProperty, value); }
        }

        /// <summary>
        /// Also calls OnFormatChanged. When it is true, NumberDecimalDigits is ignored and the
        /// format becomes "{0:N0}".
        /// </summary>
        public static readonly DependencyProperty IsIntegerProperty = DependencyProperty.Register(
            "IsInteger",
            typeof(bool),
            typeof(VGridViewNumericColumn),
            new PropertyMetadata(false, OnFormatChanged));

        /// <summary>
        /// Shows and accepts whole numbers only.
        /// </summary>
        public bool IsInteger
        {
            get { return (bool)GetValue(IsIntegerProperty); }
            set { SetValue(IsIntegerProperty, value); }
        }

        public static readonly DependencyProperty ShowButtonsProperty = DependencyProperty.Register(
            "ShowButtons",
            typeof(bool),
            typeof(VGridViewNumericColumn),
            new PropertyMetadata(true));

        /// <summary>
        /// Shows spin buttons while editing.
        /// </summary>
        public bool ShowButtons
        {
            get { return (bool)GetValue(ShowButtonsProperty); }
            set { SetValue(ShowButtonsProperty, value); }
        }

        public static readonly DependencyProperty AggregateFunctionsHeaderValueProperty = DependencyProperty.Register(
            "AggregateFunctionsHeaderValue",
            typeof(string),
            typeof(VGridViewNumericColumn),
            new PropertyMetadata(default(string)));

        /// <summary>
        /// Caption shown before the column's totals.
        /// </summary>
        public string AggregateFunctionsHeaderValue
        {
            get { return (string)GetValue(AggregateFunctionsHeaderValueProperty); }
            set { SetValue(AggregateFunctionsHeaderValueProperty, value); }
        }

        public static readonly DependencyProperty ShowColumnHeaderProperty = DependencyProperty.Register(
            "ShowColumnHeader",
            typeof(bool),
            typeof(VGridViewNumericColumn),
            new PropertyMetadata(true));

        /// <summary>
        /// Whether the header text is shown.
        /// </summary>
        public bool ShowColumnHeader
        {
            get { return (bool)GetValue(ShowColumnHeaderProperty); }
            set { SetValue(ShowColumnHeaderProperty, value); }
        }

        public VGridViewNumericColumn()
        {
            TextAlignment = TextAlignment.Right;
            // The change callbacks do not fire for default values, so without this call a column
            // left at its defaults would get no format. With this call it starts with "{0:N2}".
            ApplyFormat();
        }

        /// <summary>
        /// The shared callback of NumberDecimalDigits and IsInteger. The cast holds because both
        /// properties are registered on this type.
        /// </summary>
        private static void OnFormatChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((VGridViewNumericColumn)d).ApplyFormat();
        }

        private void ApplyFormat()
        {
            string current = DataFormatString;
            // An empty format, or one equal to the last generated one, is replaced. Any other
            // value, such as "{0:C}", was set from outside and is kept, so later changes to the
            // decimals do not affect it.
            if (string.IsNullOrEmpty(current) || current == _appliedFormat)
            {
                // Example: IsInteger false with NumberDecimalDigits 3 gives "{0:N3}", and
                // NumberDecimalDigits -1 is clamped to give "{0:N0}".
                _appliedFormat = "{0:N" + (IsInteger ? 0 : Math.Max(0, NumberDecimalDigits)).ToString(CultureInfo.InvariantCulture) + "}";
                // Because DataFormatString now equals _appliedFormat, the next ApplyFormat call
                // recognises it as its own and may replace it again.
                DataFormatString = _appliedFormat;
            }
        }
    }
}

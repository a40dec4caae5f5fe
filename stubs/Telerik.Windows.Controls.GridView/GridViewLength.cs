// Stand-in for Telerik UI for WPF's GridViewLength: a column width (pixels, Auto or star), written in XAML as "120", "Auto" or "*".
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;

namespace Telerik.Windows.Controls
{
    [TypeConverter(typeof(GridViewLengthConverter))]
    public struct GridViewLength : IEquatable<GridViewLength>
    {
        public GridViewLength(double value)
            : this(value, GridViewLengthUnitType.Pixel)
        {
        }

        public GridViewLength(double value, GridViewLengthUnitType unitType)
        {
            Value = value;
            UnitType = unitType;
        }

        public static GridViewLength Auto
        {
            get { return new GridViewLength(1d, GridViewLengthUnitType.Auto); }
        }

        public double Value { get; }

        public GridViewLengthUnitType UnitType { get; }

        public bool IsAbsolute
        {
            get { return UnitType == GridViewLengthUnitType.Pixel; }
        }

        public bool IsStar
        {
            get { return UnitType == GridViewLengthUnitType.Star; }
        }

        public bool IsAuto
        {
            get { return UnitType == GridViewLengthUnitType.Auto; }
        }

        public static implicit operator GridViewLength(double value)
        {
            return new GridViewLength(value);
        }

        public static bool operator ==(GridViewLength left, GridViewLength right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(GridViewLength left, GridViewLength right)
        {
            return !left.Equals(right);
        }

        public bool Equals(GridViewLength other)
        {
            return UnitType == other.UnitType && Value.Equals(other.Value);
        }

        public override bool Equals(object obj)
        {
            return obj is GridViewLength other && Equals(other);
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode() ^ (int)UnitType;
        }

        public override string ToString()
        {
            switch (UnitType)
            {
                case GridViewLengthUnitType.Auto:
                    return "Auto";
                case GridViewLengthUnitType.Star:
                    return Value == 1d ? "*" : Value.ToString(CultureInfo.InvariantCulture) + "*";
                default:
                    return Value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The WPF grid length used to lay out the column's cells.
        /// </summary>
        public GridLength ToGridLength()
        {
            switch (UnitType)
            {
                case GridViewLengthUnitType.Pixel:
                    return new GridLength(Value);
                case GridViewLengthUnitType.Star:
                    return new GridLength(Value, GridUnitType.Star);
                default:
                    return GridLength.Auto;
            }
        }

        public static GridViewLength Parse(string text)
        {
            string value = (text ?? string.Empty).Trim();
            if (value.Length == 0 || string.Equals(value, "Auto", StringComparison.OrdinalIgnoreCase))
            {
                return Auto;
            }

            if (string.Equals(value, "SizeToCells", StringComparison.OrdinalIgnoreCase))
            {
                return new GridViewLength(1d, GridViewLengthUnitType.SizeToCells);
            }

            if (string.Equals(value, "SizeToHeader", StringComparison.OrdinalIgnoreCase))
            {
                return new GridViewLength(1d, GridViewLengthUnitType.SizeToHeader);
            }

            if (value.EndsWith("*", StringComparison.Ordinal))
            {
                string factor = value.Substring(0, value.Length - 1);
                return new GridViewLength(factor.Length == 0 ? 1d : double.Parse(factor, CultureInfo.InvariantCulture), GridViewLengthUnitType.Star);
            }

            if (value.EndsWith("px", StringComparison.OrdinalIgnoreCase))
            {
                value = value.Substring(0, value.Length - 2);
            }

            return new GridViewLength(double.Parse(value, CultureInfo.InvariantCulture));
        }
    }
}

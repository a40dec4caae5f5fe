// Stand-in for Telerik UI for WPF's operator filter: compares a column's value with a given value.
using System;
using System.Globalization;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    public class OperatorValueFilterDescriptor
    {
        private readonly ColumnFilterDescriptor _owner;
        private FilterOperator _operator;
        private object _value;
        private bool _isCaseSensitive = true;

        internal OperatorValueFilterDescriptor(ColumnFilterDescriptor owner)
        {
            _owner = owner;
        }

        public FilterOperator Operator
        {
            get { return _operator; }
            set { _operator = value; _owner.OnChanged(); }
        }

        public object Value
        {
            get { return _value; }
            set { _value = value; _owner.OnChanged(); }
        }

        public bool IsCaseSensitive
        {
            get { return _isCaseSensitive; }
            set { _isCaseSensitive = value; _owner.OnChanged(); }
        }

        internal bool IsActive
        {
            get { return _value != null && !(_value is string text && text.Length == 0); }
        }

        internal void Clear()
        {
            _value = null;
            _owner.OnChanged();
        }

        internal bool Satisfies(object value)
        {
            if (!IsActive)
            {
                return true;
            }

            string actual = Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty;
            string expected = Convert.ToString(_value, CultureInfo.CurrentCulture) ?? string.Empty;
            StringComparison comparison = _isCaseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase;
            // Only Contains gets its own test, and every other operator is handled as equality.
            // Telerik instead applies each FilterOperator as named, such as StartsWith or
            // IsGreaterThan.
            switch (_operator)
            {
                case FilterOperator.Contains:
                    return actual.IndexOf(expected, comparison) >= 0;
                default:
                    return Equals(value, _value) || string.Equals(actual, expected, comparison);
            }
        }
    }
}

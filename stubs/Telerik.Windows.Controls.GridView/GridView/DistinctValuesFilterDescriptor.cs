// Stand-in for Telerik UI for WPF's distinct values filter: passes the items whose value is one of those chosen.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// With no chosen values every item passes; otherwise a value passes if it equals a chosen one
    /// or prints identically in the current culture, so int 5 matches "5".
    /// </summary>
    public class DistinctValuesFilterDescriptor
    {
        private readonly ColumnFilterDescriptor _owner;
        private readonly List<object> _values = new List<object>();

        internal DistinctValuesFilterDescriptor(ColumnFilterDescriptor owner)
        {
            _owner = owner;
        }

        public IEnumerable<object> DistinctValues
        {
            get { return _values; }
        }

        internal bool IsActive
        {
            get { return _values.Count > 0; }
        }

        public void AddDistinctValue(object value)
        {
            _values.Add(value);
            _owner.OnChanged();
        }

        public void Clear()
        {
            if (_values.Count == 0)
            {
                return;
            }

            _values.Clear();
            _owner.OnChanged();
        }

        internal bool Satisfies(object value)
        {
            if (!IsActive)
            {
                return true;
            }

            string text = Convert.ToString(value, CultureInfo.CurrentCulture);
            foreach (object candidate in _values)
            {
                if (Equals(candidate, value) || string.Equals(Convert.ToString(candidate, CultureInfo.CurrentCulture), text, StringComparison.Ordinal))
                {
                    return true;
                }
            }

            return false;
        }
    }
}

// Stand-in for Telerik UI for WPF's AggregateFunction: a function computed over the values of a column.
using System.Collections;
using System.Reflection;
using System.Windows;

namespace Telerik.Windows.Data
{
    public abstract class AggregateFunction
    {
        /// <summary>
        /// The name its result is found by in the grid's aggregate results.
        /// </summary>
        public string Name { get; set; }

        public string Caption { get; set; }

        public string SourceField { get; set; }

        public DataTemplate ResultTemplate { get; set; }

        /// <summary>
        /// Computes the function over the items; the value of each item is read from SourceField.
        /// </summary>
        public abstract object Calculate(IEnumerable items);

        protected object GetSourceValue(object item)
        {
            if (item == null || string.IsNullOrEmpty(SourceField))
            {
                return item;
            }

            PropertyInfo property = item.GetType().GetProperty(SourceField);
            return property == null ? null : property.GetValue(item, null);
        }
    }
}

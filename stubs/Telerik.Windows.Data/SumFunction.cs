// Stand-in for Telerik UI for WPF's SumFunction: the sum of a column's values.
using System;
using System.Collections;
using System.Globalization;

namespace Telerik.Windows.Data
{
    public class SumFunction : AggregateFunction
    {
        public override object Calculate(IEnumerable items)
        {
            // Always yields a decimal, while Telerik's returns the values' own numeric type.
            decimal sum = 0m;
            if (items != null)
            {
                foreach (object item in items)
                {
                    object value = GetSourceValue(item);
                    if (value != null && !(value is string) && value is IConvertible)
                    {
                        sum += System.Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                    }
                }
            }

            return sum;
        }
    }
}

// Stand-in for Telerik UI for WPF's SumFunction: the sum of a column's values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Telerik.Windows.Data
{
    public class SumFunction : AggregateFunction
    {
        public override object Calculate(IEnumerable items)
        {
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

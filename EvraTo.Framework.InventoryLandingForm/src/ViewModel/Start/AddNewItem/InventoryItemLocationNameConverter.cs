using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.AddNewItem
{
    /// <summary>
    /// Turns a bound name into the list a combo box offers: the name itself when it holds text,
    /// otherwise an empty list.
    /// </summary>
    internal sealed class InventoryItemLocationNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            List<string> names = new List<string>();
            string name = value as string;
            if (!string.IsNullOrWhiteSpace(name))
            {
                names.Add(name);
            }

            return names;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}

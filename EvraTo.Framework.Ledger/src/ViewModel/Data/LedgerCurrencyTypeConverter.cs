/*
 * Converts a bound currency-type key into the display description of the matching
 * ChartDetailCurrencyType member, for one-way WPF bindings.
 */
using System;
using System.Windows.Data;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class LedgerCurrencyTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            foreach (var type in EnumsHelper.GetValues<ChartDetailCurrencyType>())
            {
                // Compares the value's string form with each member's key value and returns the
                // first match's description.
                if (value != null && value.ToString().Equals(EnumsHelper.GetKeyValue(type)))
                {
                    return EnumsHelper.GetDescription(type);
                }            
            }
            // A null or unmatched value shows as an empty string.
            return "";
        }

        public object ConvertBack(object value,Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

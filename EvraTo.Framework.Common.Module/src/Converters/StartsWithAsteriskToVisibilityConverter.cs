using System;
using System.Windows;
using System.Windows.Data;

namespace EvraTo.Framework.Common.Module.Converters
{
    public partial class StartsWithAsteriskToVisibilityConverter : IValueConverter
    {
        #region IValueConverter Implementation

        /// <summary>
        /// Applies the converter to the source data
        /// </summary>
        /// <param name="value">Source data</param>
        /// <param name="targetType">Type of the target</param>
        /// <param name="parameter">Converter parameter</param>
        /// <param name="culture">Culture</param>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null, non-string and empty values are all hidden.
            if((value is string) && (!string.IsNullOrEmpty(value as string)))
            {
                //if string starts with asterisk ('*'), then collapse, else show
                return (value.ToString().StartsWith("*")) ? Visibility.Collapsed : Visibility.Visible;
            }

            return Visibility.Collapsed;
        }

        /// <summary>
        /// One-way converter.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }


   
        #endregion
    }

}

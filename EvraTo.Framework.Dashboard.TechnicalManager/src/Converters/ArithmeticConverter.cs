/*
 * Multi-binding converter that divides the first bound value by the second, either as a rounded
 * quotient or as a percentage, and passes the number to CurrencyFormatConverter for the display
 * text.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.Converters;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.Dashboard.TechnicalManager.Converters
{
    class ArithmeticConverter : IMultiValueConverter
    {
        #region Interface

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            double? result = 0;
            // A parameter that is not an ArithmeticOperation leaves the result at 0, and so does
            // any count of values other than two.
            ArithmeticOperation? operationType = parameter as ArithmeticOperation?;

            if (values != null && values.Length == 2)
            {
                double number1 = 0;
                double number2 = 0;

                // An unparsable or null value counts as zero.
                double.TryParse(System.Convert.ToString(values[0]), out number1);
                double.TryParse(System.Convert.ToString(values[1]), out number2);

                if(operationType.HasValue)
                {
                    switch (operationType)
                    {
                        case ArithmeticOperation.Division:
                            // Math.Round rounds halves to even by default: 5 over 2 is 2.5 and
                            // shows as 2, while 7 over 2 shows as 4. Here only 0 over 0 gives NaN.
                            result = Math.Round(number1 / number2);
                            if (double.IsNaN(result.Value))
                            {
                                result = 0;
                            }
                            break;

                        case ArithmeticOperation.Percentage:
                            // Example: 1 and 3 give 33.333..., which rounds to 33.33, while 0 and
                            // 0 give NaN and are reported as 0.
                            result = Math.Round(number1 / number2 * 100, 2);
                            if(double.IsNaN(result.Value))
                            {
                                result = 0;
                            }
                            break;
                    }
                }
            }

            return new CurrencyFormatConverter().Convert(result, null, null, CultureInfo.CurrentCulture);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}

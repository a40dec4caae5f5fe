/*
 * Multi-value converter that joins exactly two bound string values with two spaces; a null array
 * or any other count gives an empty string, and converting back always throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Data
{
   public class EngineLogBookCalculatorTextConverter : IMultiValueConverter
   {
      public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
      {
         string result = "";
         if (values != null && values.Length == 2)
         {
            // For example, "12.5" and "kg" become "12.5  kg"; a non-string value makes the cast
            // throw.
            result = (string)values[0] + "  " + (string)values[1];
         }

         return result;
      }

      // No need to implement converting back on a one-way binding
      public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
      {
         throw new NotSupportedException("Cannot convert back");
      }
   }
}

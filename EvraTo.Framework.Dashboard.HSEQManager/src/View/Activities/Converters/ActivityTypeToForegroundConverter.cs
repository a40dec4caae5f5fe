/*
 * Picks the text brush for an inspection activity: completed inspection types get
 * LightForegroundBrush, and every other type gets DarkForegroundBrush, as does a value that does
 * not parse. Both brushes come from settable properties, so whoever creates the converter must
 * assign them; an unset one yields null. ConvertBack throws, so the converter only works in
 * one-way bindings.
 */
using Sdcontracts.Enums.Inspections;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace EvraTo.Framework.Dashboard.HSEQManager.View.Activities.Converters
{
    class ActivityTypeToForegroundConverter : IValueConverter
    {
        public Brush LightForegroundBrush { get; set; }
        public Brush DarkForegroundBrush { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Brush foreground = DarkForegroundBrush;
            InspectionActivityType type;
            // The value's text is parsed as a case-sensitive enum member name or as a number. For
            // example, "CompletedPscInspection" gives the light brush, while
            // "completedpscinspection" fails to parse and keeps the dark default.
            if (Enum.TryParse(value.ToString(), out type))
            {
                switch (type)
                {
                    case InspectionActivityType.CompletedInternalInspection:
                    case InspectionActivityType.CompletedClassInspection:
                    case InspectionActivityType.CompletedThirdPartyInspection:
                    case InspectionActivityType.CompletedFlagInspection:
                    case InspectionActivityType.CompletedSecondaryInternalInspection:
                    case InspectionActivityType.CompletedPscInspection:
                    case InspectionActivityType.CompletedIsmInspection:
                    case InspectionActivityType.CompletedIsppInspection:
                    case InspectionActivityType.CompletedVettingInspection:
                        foreground = LightForegroundBrush;
                        break;
                    default:
                        foreground = DarkForegroundBrush;
                        break;
                }
            }

            return foreground;

        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

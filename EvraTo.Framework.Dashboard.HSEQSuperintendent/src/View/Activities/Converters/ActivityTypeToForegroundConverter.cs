/*
 * Chooses a foreground brush for an activity tile from its inspection activity type. The twelve
 * listed types get LightForegroundBrush, and every other input, including types such as COC, falls
 * back to DarkForegroundBrush. Both brushes are set from outside, and conversion works in one
 * direction only.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities.Converters
{
    using Sdcontracts.Enums.Inspections;
    using System;
    using System.Windows.Data;
    using System.Windows.Media;

    internal class ActivityTypeToForegroundConverter : IValueConverter
    {
        public Brush LightForegroundBrush { get; set; }
        public Brush DarkForegroundBrush { get; set; }

        public object Convert(object value, Type targetType, object parameter,
                              System.Globalization.CultureInfo culture)
        {
            // Dark is the default, so input that does not parse and types that are not listed both
            // keep it.
            Brush returnValue = this.DarkForegroundBrush;
            
            // Parsing the ToString text accepts either a boxed enum value or its name as a string,
            // so both kinds of input reach the switch.
            if(Enum.TryParse(value.ToString(), out InspectionActivityType activityType))
            {
                switch (activityType)
                {
                    case InspectionActivityType.Certification:
                    case InspectionActivityType.CriticalMaintenance:
                    case InspectionActivityType.Defect:
                    case InspectionActivityType.Inspection:
                    case InspectionActivityType.InspectionFinding:
                    case InspectionActivityType.Maintenance:
                    case InspectionActivityType.PerformanceReport:
                    case InspectionActivityType.RiskAssessment:
                    case InspectionActivityType.CargoAudit:
                    case InspectionActivityType.Audit:
                    case InspectionActivityType.JobSafety:
                    case InspectionActivityType.CyberSecurityAudit:
                        returnValue = this.LightForegroundBrush;
                        break;
                    default:
                        break;
                }
            }
            
            return returnValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

/*
 * Picks an icon for an activity type from template Path objects assigned to its properties, and
 * returns a fresh Path that copies the template's geometry, fill and stroke. Returning a new
 * element on each call lets the same icon appear in many places at once, since a WPF element can
 * have only one visual parent. Unmatched types and unset templates give null, and the conversion
 * is one-way.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities.Converters
{
    using Sdcontracts.Enums.Inspections;
    using System;
    using System.Windows.Data;
    using System.Windows.Shapes;

    internal class FilterItemTypeToResourceConverter : IValueConverter
    {
        /// <summary>
        /// These are templates only: they are never returned directly, only read for their shape
        /// and paint.
        /// </summary>
        public Path MaintenancePath { get; set; }
        public Path CriticalMaintenancePath { get; set; }
        public Path InspectionPath { get; set; }
        public Path InspectionFindingPath { get; set; }
        public Path DefectPath { get; set; }
        public Path CertificationPath { get; set; }
        public Path PerformanceReportPath { get; set; }
        public Path RiskAssessmentPath { get; set; }
        public Path JobSafetyPath { get; set; }
        public Path CyberSecurityAuditPath { get; set; }
        public Path CocPath { get; set; }
        public Path CargoAuditPath { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Path returnValue = null;

            // Needs a boxed InspectionActivityType; unlike the foreground converter, a string name
            // does not match here and gives null.
            if (value is InspectionActivityType type)
            {
                switch (type)
                {
                    case InspectionActivityType.Certification:
                        returnValue = this.CertificationPath;
                        break;
                    case InspectionActivityType.CriticalMaintenance:
                        returnValue = this.CriticalMaintenancePath;
                        break;
                    case InspectionActivityType.Defect:
                        returnValue = this.DefectPath;
                        break;
                    case InspectionActivityType.Inspection:
                        returnValue = this.InspectionPath;
                        break;
                    case InspectionActivityType.InspectionFinding:
                        returnValue = this.InspectionFindingPath;
                        break;
                    case InspectionActivityType.Maintenance:
                        returnValue = this.MaintenancePath;
                        break;
                    case InspectionActivityType.PerformanceReport:
                        returnValue = this.PerformanceReportPath;
                        break;
                    case InspectionActivityType.RiskAssessment:
                        returnValue = this.RiskAssessmentPath;
                        break;
                    case InspectionActivityType.CyberSecurityAudit:
                        returnValue = this.CyberSecurityAuditPath;
                        break;
                    // CargoAudit, Audit and COC have no icons of their own in this switch and
                    // reuse InspectionPath.
                    case InspectionActivityType.CargoAudit:
                        returnValue = this.InspectionPath;
                        break;
                    case InspectionActivityType.Audit:
                        returnValue = this.InspectionPath;
                        break;
                    case InspectionActivityType.COC:
                        returnValue = this.InspectionPath;
                        break;
                    case InspectionActivityType.JobSafety:
                        returnValue = this.JobSafetyPath;
                        break;
                }
            }

            // Null here means the type was unmatched or its template property was never set;
            // returning early avoids reading properties from a missing template.
            if (returnValue == null)
            {
                return null;
            }

            // Only Stretch, Data, Fill, Stroke and StrokeThickness carry over; size, margin,
            // alignment and other settings on the template are not copied. The geometry and
            // brushes are shared by reference with the template, not duplicated.
            Path paint = new Path
            {
                Stretch = returnValue.Stretch,
                Data = returnValue.Data,
                Fill = returnValue.Fill,
                Stroke = returnValue.Stroke,
                StrokeThickness = returnValue.StrokeThickness
            };
            
            return paint;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

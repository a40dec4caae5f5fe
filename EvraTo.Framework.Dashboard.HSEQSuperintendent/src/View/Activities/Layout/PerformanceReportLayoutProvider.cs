/*
 * Gives the grid layout for PerformanceReportActivity rows, a type from the dashboard's own
 * ViewModel.Activities.Model namespace. CreateLayouts returns a single three-column layout sorted
 * by Date ascending, and HandlesType matches that exact type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Infragistics.Windows.DataPresenter;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Model;
using EvraTo.Framework.Resource.Common.Behaviors;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities.Layout
{
    internal class PerformanceReportLayoutProvider : IXamDataGridLayoutProvider
    {
        public List<FieldLayout> CreateLayouts()
        {
            var layouts = new List<FieldLayout>();

            var layout = new FieldLayout();
            layout.Fields.Add(new Field(nameof(PerformanceReportActivity.VesselName), "VESSEL") { Width = new FieldLength(22, FieldLengthUnitType.Auto) });
            layout.Fields.Add(new Field(nameof(PerformanceReportActivity.ActivityIdText), "ACTIVITY ID TEXT") { Width = new FieldLength(61, FieldLengthUnitType.Auto) });
            // The Date property is shown under the header DUE.
            layout.Fields.Add(new Field(nameof(PerformanceReportActivity.Date), "DUE") { Width = new FieldLength(17, FieldLengthUnitType.Auto) });
            
            // Sorting on the same Date property puts the activity due earliest first.
            layout.SortedFields.Add(new FieldSortDescription(nameof(PerformanceReportActivity.Date), ListSortDirection.Ascending, false));

            layouts.Add(layout);

            return layouts;
        }

        public bool HandlesType(Type type)
        {
            // Derived types and null return false.
            return type == typeof(PerformanceReportActivity);
        }
    }
}

/*
 * Supplies a three-column grid layout for performance report activities (vessel, activity text and
 * due date), sorted ascending by date. HandlesType matches exactly PerformanceReportActivity.
 */
using Infragistics.Windows.DataPresenter;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using EvraTo.Framework.Resource.Common.Behaviors;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Model;

namespace EvraTo.Framework.Dashboard.HSEQManager.View.Activities.Layout
{
    class PerformanceReportLayoutProvider : IXamDataGridLayoutProvider
    {
        public List<FieldLayout> CreateLayouts()
        {
            List<FieldLayout> layouts = new List<FieldLayout>();
            FieldLayout layout = new FieldLayout();
            #region Field Definitions
            // The star widths 22, 61 and 17 add up to 100, so each reads directly as a percentage
            // of the grid width.
            layout.Fields.Add(new Field("VesselName", "VESSEL")
            {
                Width = new FieldLength(22, FieldLengthUnitType.Star),
            });
            layout.Fields.Add(new Field("ActivityIdText", "ACTIVITY ID TEXT")
            {
                Width = new FieldLength(61, FieldLengthUnitType.Star),
            });
            // The Date property is shown under the DUE header, and the sort below uses the same
            // property name.
            layout.Fields.Add(new Field("Date", "DUE")
            {
                Width = new FieldLength(17, FieldLengthUnitType.Star),
            });
            layout.SortedFields.Add(new FieldSortDescription("Date", ListSortDirection.Ascending, false));
            #endregion


            layouts.Add(layout);
            return layouts;
        }

        public bool HandlesType(Type type)
        {
            return type == typeof(PerformanceReportActivity);
        }
    }
}

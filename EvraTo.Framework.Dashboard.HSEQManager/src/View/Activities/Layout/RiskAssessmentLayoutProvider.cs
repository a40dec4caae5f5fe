/*
 * Supplies a four-column grid layout for risk assessment activities (vessel, RA# text, summary and
 * due date), sorted ascending by date. HandlesType matches exactly RiskAssessmentActivity.
 */
using Infragistics.Windows.DataPresenter;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using EvraTo.Framework.Resource.Common.Behaviors;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Model;

namespace EvraTo.Framework.Dashboard.HSEQManager.View.Activities.Layout
{
    class RiskAssessmentLayoutProvider : IXamDataGridLayoutProvider
    {
        public List<FieldLayout> CreateLayouts()
        {
            List<FieldLayout> layouts = new List<FieldLayout>();
            FieldLayout layout = new FieldLayout();
            #region Field Definitions
            // The widths 22, 21, 40 and 17 sum to 100, so SUMMARY gets 40% of the grid width.
            layout.Fields.Add(new Field("VesselName", "VESSEL")
            {
                Width = new FieldLength(22, FieldLengthUnitType.Star),
            });
            // ActivityIdText appears under the RA# header here, while the performance report
            // layout shows the same property under its own header.
            layout.Fields.Add(new Field("ActivityIdText", "RA#")
            {
                Width = new FieldLength(21, FieldLengthUnitType.Star),
            });
            layout.Fields.Add(new Field("Summary", "SUMMARY")
            {
                Width = new FieldLength(40, FieldLengthUnitType.Star),
            });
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
            return type == typeof(RiskAssessmentActivity);
        }
    }
}

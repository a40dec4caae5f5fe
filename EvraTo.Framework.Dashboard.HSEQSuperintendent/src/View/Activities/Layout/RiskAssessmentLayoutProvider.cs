/*
 * Builds the grid layout for RiskAssessmentActivity rows: vessel, risk assessment number, summary
 * and due date columns, sorted by date ascending, and claims only that exact item type.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities.Layout
{
    using Infragistics.Windows.DataPresenter;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Model;
    using EvraTo.Framework.Resource.Common.Behaviors;

    internal class RiskAssessmentLayoutProvider : IXamDataGridLayoutProvider
    {
        public List<FieldLayout> CreateLayouts()
        {
            List<FieldLayout> layouts = new List<FieldLayout>();

            // Veri grid settings
            var dataViewLayout = new FieldLayout();

            // Pixel widths of 22, 21, 40 and 17 total 100, which makes the summary the widest
            // column.
            dataViewLayout.Fields.Add(new Field(nameof(RiskAssessmentActivity.VesselName), "VESSEL") { Width = new FieldLength(22, FieldLengthUnitType.Pixels) });
            dataViewLayout.Fields.Add(new Field(nameof(RiskAssessmentActivity.ActivityIdText), "RA#") { Width = new FieldLength(21, FieldLengthUnitType.Pixels) });
            dataViewLayout.Fields.Add(new Field(nameof(RiskAssessmentActivity.Summary), "SUMMARY") { Width = new FieldLength(40, FieldLengthUnitType.Pixels) });
            // The Date property is shown under the DUE header.
            dataViewLayout.Fields.Add(new Field(nameof(RiskAssessmentActivity.Date), "DUE") { Width = new FieldLength(17, FieldLengthUnitType.Pixels) });

            // Ascending puts the earliest due date first; false makes this a plain sort, not a
            // group-by.
            dataViewLayout.SortedFields.Add(new FieldSortDescription(nameof(RiskAssessmentActivity.Date), ListSortDirection.Ascending, false));

            layouts.Add(dataViewLayout);

            return layouts;
        }

        public bool HandlesType(Type type)
        {
            // Exact match only, so subclasses are not claimed.
            return type == typeof(RiskAssessmentActivity);
        }
    }
}

/*
 * Produces the grid layout for InspectionsNeverDoneSummary rows. CreateLayouts returns a new list
 * containing a single FieldLayout of six columns, running from vessel and fleet through management
 * start date, inspection type and interval to due date, with an ascending sort on DateFrom.
 * HandlesType matches only that exact type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Infragistics.Windows.DataPresenter;
using Sdcontracts.Custom.Activities;
using EvraTo.Framework.Resource.Common.Behaviors;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities.Layout
{
    internal class InspectionNeverDoneLayoutProvider : IXamDataGridLayoutProvider
    {
        public List<FieldLayout> CreateLayouts()
        {
            var layouts = new List<FieldLayout>();

            var layout = new FieldLayout();
            layout.Fields.Add(new Field(nameof(InspectionsNeverDoneSummary.VesselName), "VESSEL") { Width = new FieldLength(22, FieldLengthUnitType.Auto) });
            layout.Fields.Add(new Field(nameof(InspectionsNeverDoneSummary.TechFleetName), "TECHNICAL FLEET") { Width = new FieldLength(20, FieldLengthUnitType.Auto) });
            layout.Fields.Add(new Field(nameof(InspectionsNeverDoneSummary.ManagementStartDate), "MANAGEMENT START DATE") { Width = new FieldLength(15, FieldLengthUnitType.Auto) });
            layout.Fields.Add(new Field(nameof(InspectionsNeverDoneSummary.InspectionType), "INSPECTION TYPE") { Width = new FieldLength(25, FieldLengthUnitType.Auto) });
            layout.Fields.Add(new Field(nameof(InspectionsNeverDoneSummary.InspectionInterval), "INTERVAL") { Width = new FieldLength(10, FieldLengthUnitType.Auto) });
            // The NextDue property is shown under the header DUE DATE, so the header text and the
            // bound property name differ here.
            layout.Fields.Add(new Field(nameof(InspectionsNeverDoneSummary.NextDue), "DUE DATE") { Width = new FieldLength(12, FieldLengthUnitType.Auto) });

            // Rows start ordered by DateFrom ascending, and the false argument means they are not
            // grouped.
            layout.SortedFields.Add(new FieldSortDescription(nameof(InspectionsNeverDoneSummary.DateFrom), ListSortDirection.Ascending, false));

            layouts.Add(layout);

            return layouts;
        }

        public bool HandlesType(Type type)
        {
            // Null or a derived type gives false.
            return type == typeof(InspectionsNeverDoneSummary);
        }
    }
}

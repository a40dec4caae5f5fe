/*
 * Supplies the grid column layout for inspections-due summaries: five star-sized columns ending
 * with the last-occurred and next-due dates, sorted so the earliest next due date comes first.
 * HandlesType compares against the aliased InspectionsDueSummary type exactly, so derived types
 * are not matched.
 */
using Infragistics.Windows.DataPresenter;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using EvraTo.Framework.Resource.Common.Behaviors;
using Sdcontracts.Custom.Activities;
using InspectionsDueSummary = EvraTo.Contracts.Custom.Inspections.InspectionsDueSummary;

namespace EvraTo.Framework.Dashboard.HSEQManager.View.Activities.Layout
{
    internal class InspectionLayoutProvider : IXamDataGridLayoutProvider
    {

        public List<FieldLayout> CreateLayouts()
        {

            List<FieldLayout> layouts = new List<FieldLayout>();
            FieldLayout layout = new FieldLayout();
            #region Field Definitions
            // Widths total 114 star units, so INSPECTION TYPE takes 30/114 (about 26%) of the grid
            // width and the other columns share the rest in proportion.
            layout.Fields.Add(new Field("VesselName", "VESSEL")
            {
                Width = new FieldLength(22, FieldLengthUnitType.Star),
            });
            layout.Fields.Add(new Field("TechFleetName", "TECHNICAL FLEET")
            {
                Width = new FieldLength(20, FieldLengthUnitType.Star),
            });
            layout.Fields.Add(new Field("InspectionType", "INSPECTION TYPE")
            {
                Width = new FieldLength(30, FieldLengthUnitType.Star),
            });
            layout.Fields.Add(new Field("LastOccuredEnd", "LAST OCCURRED")
            {
                Width = new FieldLength(20, FieldLengthUnitType.Star),
            });
            layout.Fields.Add(new Field("NextDue", "NEXT DUE")
            {
                Width = new FieldLength(22, FieldLengthUnitType.Star),
            });

            #endregion

            // Sorting ascending on NextDue puts the soonest due inspection at the top.
            layout.SortedFields.Add(new FieldSortDescription("NextDue", ListSortDirection.Ascending, false));
            layouts.Add(layout);
            return layouts;
        }

        public bool HandlesType(Type type)
        {
            return type == typeof(InspectionsDueSummary);
        }
    }
}

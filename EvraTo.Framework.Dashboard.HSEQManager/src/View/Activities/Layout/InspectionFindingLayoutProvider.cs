/*
 * Supplies the grid column layout for finding summaries: seven star-sized columns from vessel to
 * assignee, with rows sorted ascending by issue date. HandlesType restricts it to exactly
 * FindingSummary, so derived types are not matched.
 */
using Infragistics.Windows.DataPresenter;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using EvraTo.Framework.Resource.Common.Behaviors;
using Sdcontracts.DtoClasses;

namespace EvraTo.Framework.Dashboard.HSEQManager.View.Activities.Layout
{
    internal class InspectionFindingLayoutProvider : IXamDataGridLayoutProvider
    {
        public List<FieldLayout> CreateLayouts()
        {

            // Each call builds a new list holding one fresh layout, so no field objects are shared
            // between calls.
            List<FieldLayout> layouts = new List<FieldLayout>();
            FieldLayout layout = new FieldLayout();
            #region Field Definitions
            // Star widths are proportional shares of the grid width. They total 106 here, so
            // VESSEL gets 16/106 (about 15%) and DUE DATE gets 10/106 (about 9%).
            layout.Fields.Add(new Field("VesselName", "VESSEL")
            {
                Width = new FieldLength(16, FieldLengthUnitType.Star),
            });
            layout.Fields.Add(new Field("TechFleetName", "TECHNICAL FLEET")
            {
                Width = new FieldLength(20, FieldLengthUnitType.Star),
            });
            layout.Fields.Add(new Field("InspectionType", "INSPECTION TYPE")
            {
                Width = new FieldLength(16, FieldLengthUnitType.Star),
            });
            layout.Fields.Add(new Field("InspectionDate", "INSPECTION DATE")
            {
                Width = new FieldLength(12, FieldLengthUnitType.Star),
            });
            layout.Fields.Add(new Field("DueDate", "DUE DATE")
            {
                Width = new FieldLength(10, FieldLengthUnitType.Star),
            });
            layout.Fields.Add(new Field("FindingTypeName", "FINDING TYPE")
            {
                Width = new FieldLength(16, FieldLengthUnitType.Star),
            });
            layout.Fields.Add(new Field("AssignedTo", "ASSIGNED TO")
            {
                Width = new FieldLength(16, FieldLengthUnitType.Star),
            });

            #endregion

            // Sorts ascending on DateIssued; the false argument keeps this a plain sort rather
            // than a group-by.
            layout.SortedFields.Add(new FieldSortDescription("DateIssued", ListSortDirection.Ascending, false));
            layouts.Add(layout);
            return layouts;
        }

        public bool HandlesType(Type type)
        {
            return type == typeof(FindingSummary);
        }
    }
}

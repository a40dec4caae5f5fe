/*
 * Supplies the grid layout for FindingSummary rows. HandlesType matches that exact type, and
 * CreateLayouts builds one FieldLayout of seven columns, most of them resizable by the user, with
 * an initial ascending sort on DateIssued.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Infragistics.Windows.DataPresenter;
using Sdcontracts.DtoClasses;
using EvraTo.Framework.Resource.Common.Behaviors;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities.Layout
{
    internal class InspectionFindingLayoutProvider : IXamDataGridLayoutProvider
    {
        public List<FieldLayout> CreateLayouts()
        {
            var layouts = new List<FieldLayout>();

            var layout = new FieldLayout();
            // AllowResize is set on every column here except TECHNICAL FLEET, which keeps the
            // grid's default.
            layout.Fields.Add(new Field(nameof(FindingSummary.VesselName), "VESSEL") { Width = new FieldLength(30, FieldLengthUnitType.Auto), AllowResize = true });
            layout.Fields.Add(new Field(nameof(FindingSummary.TechFleetName), "TECHNICAL FLEET") { Width = new FieldLength(20, FieldLengthUnitType.Auto) });
            layout.Fields.Add(new Field(nameof(FindingSummary.InspectionType), "INSPECTION TYPE") { Width = new FieldLength(25, FieldLengthUnitType.Auto), AllowResize = true }); 
            layout.Fields.Add(new Field(nameof(FindingSummary.InspectionDate), "INSPECTION DATE") { Width = new FieldLength(12, FieldLengthUnitType.Auto), AllowResize = true });
            layout.Fields.Add(new Field(nameof(FindingSummary.DueDate), "DUE DATE") { Width = new FieldLength(10, FieldLengthUnitType.Auto), AllowResize = true });
            layout.Fields.Add(new Field(nameof(FindingSummary.FindingTypeName), "FINDING TYPE") { Width = new FieldLength(16, FieldLengthUnitType.Auto), AllowResize = true });
            layout.Fields.Add(new Field(nameof(FindingSummary.AssignedTo), "ASSIGNED TO") { Width = new FieldLength(16, FieldLengthUnitType.Auto), AllowResize = true });

            // The false argument keeps this a plain sort rather than grouping rows by DateIssued.
            layout.SortedFields.Add(new FieldSortDescription(nameof(FindingSummary.DateIssued), ListSortDirection.Ascending, false));

            // Each call returns a new list with one new layout, so no FieldLayout instance is
            // shared between callers.
            layouts.Add(layout);

            return layouts;
        }

        public bool HandlesType(Type type)
        {
            // Only FindingSummary itself matches, and derived types return false.
            return type == typeof(FindingSummary);
        }
    }
}

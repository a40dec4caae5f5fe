/*
 * Builds the grid layout for InspectionDueDetail rows. HandlesType recognises that row type by
 * exact match, and CreateLayouts returns a new list holding one FieldLayout with five columns,
 * sorted by next due date.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Infragistics.Windows.DataPresenter;
using Sdcontracts.Custom.Activities;
using EvraTo.Framework.Resource.Common.Behaviors;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities.Layout
{
    internal class InspectionDueLayoutProvider : IXamDataGridLayoutProvider
    {
        public List<FieldLayout> CreateLayouts()
        {
            var layouts = new List<FieldLayout>();

            // Each Field is keyed by property name through nameof, so renaming a property on
            // InspectionDueDetail changes the binding key at compile time, while the header text
            // stays the quoted literal.
            var layout = new FieldLayout();
            layout.Fields.Add(new Field(nameof(InspectionDueDetail.VesselName), "VESSEL") { Width = new FieldLength(22, FieldLengthUnitType.Auto) });
            layout.Fields.Add(new Field(nameof(InspectionDueDetail.TechFleetName), "TECHNICAL FLEET") { Width = new FieldLength(20, FieldLengthUnitType.Auto) });
            layout.Fields.Add(new Field(nameof(InspectionDueDetail.InspectionType), "INSPECTION TYPE") { Width = new FieldLength(30, FieldLengthUnitType.Auto) }); 
            layout.Fields.Add(new Field(nameof(InspectionDueDetail.LastOccuredEnd), "LAST OCCURRED") { Width = new FieldLength(20, FieldLengthUnitType.Auto) });
            layout.Fields.Add(new Field(nameof(InspectionDueDetail.NextDue), "NEXT DUE") { Width = new FieldLength(22, FieldLengthUnitType.Auto) });

            // Sorting ascending on NextDue puts the inspection due soonest at the top.
            layout.SortedFields.Add(new FieldSortDescription(nameof(InspectionDueDetail.NextDue), ListSortDirection.Ascending, false));

            layouts.Add(layout);

            return layouts;
        }

        public bool HandlesType(Type type)
        {
            // This is an exact type comparison, so a subclass of InspectionDueDetail, or null,
            // gives false.
            return type == typeof(InspectionDueDetail);
        }
    }
}

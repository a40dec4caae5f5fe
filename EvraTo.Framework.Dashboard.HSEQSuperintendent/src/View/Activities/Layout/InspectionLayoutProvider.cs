/*
 * Defines the grid layout for InspectionsDueSummary rows, where that name is aliased to the class
 * in EvraTo.Contracts.Custom.Inspections. CreateLayouts returns a one-layout list with five
 * columns sorted by NextDue ascending, and HandlesType accepts only that exact type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Infragistics.Windows.DataPresenter;
using Sdcontracts.Custom.Activities;
using EvraTo.Framework.Resource.Common.Behaviors;
using InspectionsDueSummary = EvraTo.Contracts.Custom.Inspections.InspectionsDueSummary;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities.Layout
{
    internal class InspectionLayoutProvider : IXamDataGridLayoutProvider
    {
        public List<FieldLayout> CreateLayouts()
        {
            var layouts = new List<FieldLayout>();

            var layout = new FieldLayout();
            // nameof resolves through the alias, so these keys are the property names of the
            // EvraTo.Contracts.Custom.Inspections class.
            layout.Fields.Add(new Field(nameof(InspectionsDueSummary.VesselName), "VESSEL") { Width = new FieldLength(22, FieldLengthUnitType.Auto) });
            layout.Fields.Add(new Field(nameof(InspectionsDueSummary.TechFleetName), "TECHNICAL FLEET") { Width = new FieldLength(20, FieldLengthUnitType.Auto) });
            layout.Fields.Add(new Field(nameof(InspectionsDueSummary.InspectionType), "INSPECTION TYPE") { Width = new FieldLength(30, FieldLengthUnitType.Auto) }); 
            layout.Fields.Add(new Field(nameof(InspectionsDueSummary.LastOccuredEnd), "LAST OCCURRED") { Width = new FieldLength(20, FieldLengthUnitType.Auto) });
            layout.Fields.Add(new Field(nameof(InspectionsDueSummary.NextDue), "NEXT DUE") { Width = new FieldLength(22, FieldLengthUnitType.Auto) });

            // The earliest next due date comes first.
            layout.SortedFields.Add(new FieldSortDescription(nameof(InspectionsDueSummary.NextDue), ListSortDirection.Ascending, false));

            layouts.Add(layout);

            return layouts;
        }

        public bool HandlesType(Type type)
        {
            // This compares against the aliased type, so any other type, including one with the
            // same short name in another namespace, returns false.
            return type == typeof(InspectionsDueSummary);
        }
    }
}

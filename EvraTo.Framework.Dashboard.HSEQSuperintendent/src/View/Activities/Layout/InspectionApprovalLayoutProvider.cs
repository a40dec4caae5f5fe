/*
 * Supplies the XamDataGrid column layout for inspection summary rows that await approval. Through
 * HandlesType it claims only InspectionSummary from the EvraTo.Contracts DTO namespace, not a type
 * from the Sdcontracts namespace used by the other providers. CreateLayouts builds one layout of
 * four percent-width columns and sorts it by the inspection start date.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities.Layout
{
    using Infragistics.Windows.DataPresenter;
    using System;
    using System.Collections.Generic;
    using EvraTo.Framework.Resource.Common.Behaviors;

    internal class InspectionApprovalLayoutProvider : IXamDataGridLayoutProvider
    {
        public List<FieldLayout> CreateLayouts()
        {
            var returnList = new List<FieldLayout>();
            var newLayout = new FieldLayout();
            newLayout.Fields.Add(new Field("VesselName", "VESSEL") { Width = new FieldLength(22, FieldLengthUnitType.Percent) });
            newLayout.Fields.Add(new Field("InspectionType", "INSPECTION TYPE") { Width = new FieldLength(25, FieldLengthUnitType.Percent) });
            // The "INSPECTION DATE" column is bound to DateFrom, the same property used for the
            // default sort below.
            newLayout.Fields.Add(new Field("DateFrom", "INSPECTION DATE") { Width = new FieldLength(15, FieldLengthUnitType.Percent) });
            newLayout.Fields.Add(new Field("TotalFindings", "NO. OF FINDINGS") { Width = new FieldLength(12, FieldLengthUnitType.Percent) });
            // Ascending order puts the oldest inspections first; false makes this a plain sort
            // rather than a grouping.
            newLayout.SortedFields.Add(new FieldSortDescription("DateFrom", System.ComponentModel.ListSortDirection.Ascending, false));
            returnList.Add(newLayout);

            return returnList;
        }

        public bool HandlesType(Type type)
        {
            return type == typeof(EvraTo.Contracts.DtoClasses.InspectionSummary);
        }
    }
}

/*
 * Supplies the XamDataGrid column layout for defect summary rows, for use through the
 * IXamDataGridLayoutProvider contract. HandlesType matches only DefectSummary, and CreateLayouts
 * returns one layout with eight percent-width columns. Each column binds a DefectSummary property
 * to an upper-case header; for example OriginalDueDate is shown as "DUE DATE BEFORE RESC." beside
 * the current due date. Besides the columns, the layout also sets a default sort order. No state
 * is kept between calls.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities.Layout
{
    using Infragistics.Windows.DataPresenter;
    using System;
    using System.Collections.Generic;
    using EvraTo.Framework.Resource.Common.Behaviors;

    internal class DefectLayoutProvider : IXamDataGridLayoutProvider
    {
        public List<FieldLayout> CreateLayouts()
        {
            var returnList = new List<FieldLayout>();
            var newLayout = new FieldLayout();
            // Field names must match DefectSummary property names, since the grid binds cells by
            // these names.
            newLayout.Fields.Add(new Field("VesselName", "VESSEL") { Width = new FieldLength(18, FieldLengthUnitType.Percent) });
            newLayout.Fields.Add(new Field("DefectNumber", "DEFECT NO.") { Width = new FieldLength(10, FieldLengthUnitType.Percent) });
            newLayout.Fields.Add(new Field("CategoryName", "CATEGORY") { Width = new FieldLength(12, FieldLengthUnitType.Percent) });
            newLayout.Fields.Add(new Field("Title", "TITLE") { Width = new FieldLength(20, FieldLengthUnitType.Percent) });
            newLayout.Fields.Add(new Field("Status", "STATUS") { Width = new FieldLength(7, FieldLengthUnitType.Percent) });
            newLayout.Fields.Add(new Field("SystemArea", "SYSTEM AREA") { Width = new FieldLength(18, FieldLengthUnitType.Percent) });
            newLayout.Fields.Add(new Field("CurrentDueDate", "DUE DATE") { Width = new FieldLength(10, FieldLengthUnitType.Percent) });
            newLayout.Fields.Add(new Field("OriginalDueDate", "DUE DATE BEFORE RESC.") { Width = new FieldLength(13, FieldLengthUnitType.Percent) });
            // Rows open ordered by the current due date, earliest first, so the nearest deadlines
            // appear at the top; the final false adds this as a plain sort rather than a group-by.
            newLayout.SortedFields.Add(new FieldSortDescription("CurrentDueDate", System.ComponentModel.ListSortDirection.Ascending, false));
            returnList.Add(newLayout);

            return returnList;
        }

        /// <summary>
        /// Exact type comparison: only DefectSummary itself qualifies, not derived types.
        /// </summary>
        public bool HandlesType(Type type)
        {
            return type == typeof(Sdcontracts.DtoClasses.DefectSummary);
        }
    }
}

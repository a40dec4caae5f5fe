/*
 * Builds the grid column layout for WorkBasketDetail rows: eight fixed-width columns from vessel
 * to interval, sorted by due date ascending. HandlesType tells callers which item type the layout
 * fits, and CreateLayouts returns a new list holding one layout on each call.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities.Layout
{
    using Infragistics.Windows.DataPresenter;
    using Sdcontracts.Custom.Activities;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using EvraTo.Framework.Resource.Common.Behaviors;

    internal class PmSummaryLayoutProvider : IXamDataGridLayoutProvider
    {
        /// <summary>
        /// A new FieldLayout is built on each call, so callers may modify the result without
        /// affecting later calls.
        /// </summary>
        public List<FieldLayout> CreateLayouts()
        {
            List<FieldLayout> layouts = new List<FieldLayout>();

            // Veri grid settings
            var dataViewLayout = new FieldLayout();

            // Field names come from nameof, so a renamed property stays bound; the second argument
            // is the header label. Widths are fixed pixels adding up to 178: 25, 15, 45, 45, 10,
            // 9, 19 and 10.
            dataViewLayout.Fields.Add(new Field(nameof(WorkBasketDetail.VesselName), "VESSEL") { Width = new FieldLength(25, FieldLengthUnitType.Pixels) });
            dataViewLayout.Fields.Add(new Field(nameof(WorkBasketDetail.DueDate), "DUE DATE") { Width = new FieldLength(15, FieldLengthUnitType.Pixels) });
            dataViewLayout.Fields.Add(new Field(nameof(WorkBasketDetail.ComponentName), "COMPONENT NAME") { Width = new FieldLength(45, FieldLengthUnitType.Pixels) });
            dataViewLayout.Fields.Add(new Field(nameof(WorkBasketDetail.JobName), "JOB NAME") { Width = new FieldLength(45, FieldLengthUnitType.Pixels) });
            dataViewLayout.Fields.Add(new Field(nameof(WorkBasketDetail.Status), "STATUS") { Width = new FieldLength(10, FieldLengthUnitType.Pixels) });
            dataViewLayout.Fields.Add(new Field(nameof(WorkBasketDetail.Type), "TYPE") { Width = new FieldLength(9, FieldLengthUnitType.Pixels) });
            dataViewLayout.Fields.Add(new Field(nameof(WorkBasketDetail.Responsibility), "RESPONSIBILITY") { Width = new FieldLength(19, FieldLengthUnitType.Pixels) });
            dataViewLayout.Fields.Add(new Field(nameof(WorkBasketDetail.Interval), "INTERVAL") { Width = new FieldLength(10, FieldLengthUnitType.Pixels) });

            //Default olarak sadece DueDate sort edilsin. 
            dataViewLayout.SortedFields.Add(new FieldSortDescription(nameof(WorkBasketDetail.DueDate), ListSortDirection.Ascending, false));

            layouts.Add(dataViewLayout);

            return layouts;
        }

        public bool HandlesType(Type type)
        {
            // Uses exact type equality, so a subclass of WorkBasketDetail is not handled by this
            // provider.
            return type == typeof(WorkBasketDetail);
        }
    }
}

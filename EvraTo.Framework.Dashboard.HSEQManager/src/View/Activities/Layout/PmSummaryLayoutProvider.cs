/*
 * Supplies the grid column layout for work basket details: eight star-sized columns covering
 * vessel, due date, component, job, status, type, responsibility and interval, sorted by due date.
 * HandlesType ties it to exactly WorkBasketDetail.
 */
using Infragistics.Windows.DataPresenter;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using EvraTo.Framework.Resource.Common.Behaviors;
using Sdcontracts.Custom.Activities;

namespace EvraTo.Framework.Dashboard.HSEQManager.View.Activities.Layout
{
    internal class PmSummaryLayoutProvider : IXamDataGridLayoutProvider
    {

        public List<FieldLayout> CreateLayouts()
        {
            List<FieldLayout> layouts = new List<FieldLayout>();
            // A new layout is built on each call, so changing the columns returned by one call
            // does not affect those returned by another.
            FieldLayout layout = new FieldLayout();

            #region Field Definitions
            // Widths total 178 star units. COMPONENT NAME and JOB NAME each take 45/178 (about
            // 25%), while TYPE takes 9/178 (about 5%).
            layout.Fields.Add(new Field("VesselName", "VESSEL")
            {
                Width = new FieldLength(25, FieldLengthUnitType.Star),
            });
            layout.Fields.Add(new Field("DueDate", "DUE DATE")
            {
                Width = new FieldLength(15, FieldLengthUnitType.Star),
            });
            layout.Fields.Add(new Field("ComponentName", "COMPONENT NAME")
            {
                Width = new FieldLength(45, FieldLengthUnitType.Star),
            });
            layout.Fields.Add(new Field("JobName", "JOB NAME")
            {
                Width = new FieldLength(45, FieldLengthUnitType.Star),
            });
            layout.Fields.Add(new Field("Status", "STATUS")
            {
                Width = new FieldLength(10, FieldLengthUnitType.Star),
            });
            layout.Fields.Add(new Field("Type", "TYPE")
            {
                Width = new FieldLength(9, FieldLengthUnitType.Star),
            });
            layout.Fields.Add(new Field("Responsibility", "RESPONSIBILITY")
            {
                Width = new FieldLength(19, FieldLengthUnitType.Star),
            });
            layout.Fields.Add(new Field("Interval", "INTERVAL")
            {
                Width = new FieldLength(10, FieldLengthUnitType.Star),
            });


            #endregion

            //sorting columns
            layout.SortedFields.Add(new FieldSortDescription("DueDate", ListSortDirection.Ascending, false));
            // The single sort puts the earliest due date first, and false marks it as a sort
            // rather than a group-by.
            layouts.Add(layout);


            return layouts;
        }

        public bool HandlesType(Type type)
        {
            return type == typeof(WorkBasketDetail);
        }
    }
}

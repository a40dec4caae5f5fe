/*
 * Supplies the grid column layout for job safety details: vessel, name and reason, then three date
 * columns, with no sort added.
 */
using System;
using System.Collections.Generic;
using Infragistics.Windows.DataPresenter;
using EvraTo.Framework.Resource.Common.Behaviors;
using Sdcontracts.DtoClasses;


namespace EvraTo.Framework.Dashboard.HSEQManager.View.Activities.Layout
{
    internal class JobSafetyLayoutProvider : IXamDataGridLayoutProvider
    {

        public List<FieldLayout> CreateLayouts()
        {
            List<FieldLayout> layouts = new List<FieldLayout>();
            // Only one layout is produced, and HandlesType accepts exactly JobSafetyDetail, not
            // subclasses.
            FieldLayout layout = new FieldLayout();
            #region Field Definitions
            // Widths total 173 star units. NAME and REASON each get 50/173 (about 29%), and each
            // date column gets 17/173 (about 10%).
            layout.Fields.Add(new Field("VesselName", "VESSEL")
            {
                Width = new FieldLength(22, FieldLengthUnitType.Star),
            });
            layout.Fields.Add(new Field("Name", "NAME")
            {
                Width = new FieldLength(50, FieldLengthUnitType.Star),
            });
            layout.Fields.Add(new Field("Reason", "REASON")
            {
                Width = new FieldLength(50, FieldLengthUnitType.Star),
            });
            layout.Fields.Add(new Field("StartDateTime", "START DATETIME")
            {
                Width = new FieldLength(17, FieldLengthUnitType.Star),
            });
            layout.Fields.Add(new Field("EndDateTime", "END DATETIME")
            {
                Width = new FieldLength(17, FieldLengthUnitType.Star),
            });
            layout.Fields.Add(new Field("MeetingDate", "MEETING DATE")
            {
                Width = new FieldLength(17, FieldLengthUnitType.Star),
            });

            #endregion
            // Unlike the other providers here, nothing is added to SortedFields before the layout
            // is returned.
            layouts.Add(layout);
            return layouts;
        }

        public bool HandlesType(Type type)
        {
            return type == typeof(JobSafetyDetail);
        }
    }
}

/*
 * Describes the grid layout for JobSafetyDetail rows and names that type fully qualified
 * throughout. CreateLayouts returns one FieldLayout of six columns: vessel, name, reason, start
 * and end date-times, and meeting date. HandlesType accepts that exact type only.
 */
using System;
using System.Collections.Generic;
using Infragistics.Windows.DataPresenter;
using EvraTo.Framework.Resource.Common.Behaviors;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities.Layout
{
    internal class JobSafetyLayoutProvider : IXamDataGridLayoutProvider
    {
        public List<FieldLayout> CreateLayouts()
        {
            var layouts = new List<FieldLayout>();

            var layout = new FieldLayout();
            layout.Fields.Add(new Field(nameof(Sdcontracts.DtoClasses.JobSafetyDetail.VesselName), "VESSEL") { Width = new FieldLength(22, FieldLengthUnitType.Auto) });
            // NAME and REASON carry the largest width values in this layout, 50 each, against 17
            // to 22 for the other columns.
            layout.Fields.Add(new Field(nameof(Sdcontracts.DtoClasses.JobSafetyDetail.Name), "NAME") { Width = new FieldLength(50, FieldLengthUnitType.Auto) });
            layout.Fields.Add(new Field(nameof(Sdcontracts.DtoClasses.JobSafetyDetail.Reason), "REASON") { Width = new FieldLength(50, FieldLengthUnitType.Auto) });
            layout.Fields.Add(new Field(nameof(Sdcontracts.DtoClasses.JobSafetyDetail.StartDateTime), "START DATETIME") { Width = new FieldLength(17, FieldLengthUnitType.Auto) });
            layout.Fields.Add(new Field(nameof(Sdcontracts.DtoClasses.JobSafetyDetail.EndDateTime), "END DATETIME") { Width = new FieldLength(17, FieldLengthUnitType.Auto) });
            layout.Fields.Add(new Field(nameof(Sdcontracts.DtoClasses.JobSafetyDetail.MeetingDate), "MEETING DATE") { Width = new FieldLength(17, FieldLengthUnitType.Auto) });

            // No SortedFields entry is added, so this layout defines no initial sort.
            layouts.Add(layout);

            return layouts;
        }

        public bool HandlesType(Type type)
        {
            // Exact type equality applies, so derived types return false.
            return type == typeof(Sdcontracts.DtoClasses.JobSafetyDetail);
        }
    }
}

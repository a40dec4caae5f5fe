/*
 * Wraps a PMS library job detail response and derives its interval display text. OnInitialised
 * copies the interval values into running-hours or calendar fields, depending on PjiId. It then
 * builds a calendar label and sets the two range flags from JobIntervalTypeId. Where a range flag
 * holds, it rewrites the labels in from-to form. MappedComponentCount writes through to the entity
 * with changing and changed hooks.
 */
#region namespaces
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PMSLibrary;
using EvraTo.Framework.Common.ViewModel;
#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase.PMSLibrary
{
    public partial class DocManLinkedPMSLibraryJobDetailResponseViewModel : BaseEntityWrapper<DocManLinkedPMSLibraryJobDetailResponse>
    {
        #region Methods
        private void OnInitialised()
        {
            // The running-hours branch takes the from and to values. The calendar branch also
            // takes PjiShortName as the unit.
            if (this.PjiId == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType.RunningHours))
            {
                this.RunningHoursCounter = this.PjvIntervalValue;
                this.RunningHrsToRangeValue = this.PjvIntervalToValue;
            }
            else if (IsCalendar)
            {
                this.CalendarBasedCounter = this.PjvIntervalValue;
                this.CalendarType = this.PjiShortName;
                this.CalendarToRangeValue = this.PjvIntervalToValue;
            }

            // A value of 6 with the unit Months gives the label "6 Months".
            if (!string.IsNullOrWhiteSpace(CalendarBasedCounter) || !string.IsNullOrWhiteSpace(CalendarType))
            {
                this.CalendarCounterValue = this.CalendarBasedCounter + " " + this.CalendarType;
            }


            // The range flag is read from JobIntervalTypeId, not PjiId. It is set through its
            // backing field, so the change is raised here explicitly.
            _isCalendarRange = JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Calendar);
            RaisePropertyChanged(() => IsCalendarRange);
            if (IsCalendarRange)
            {
                // This replaces the label built above. A value of 6, a to value of 12 and the unit
                // Months give "6-12 Months".
                this.CalendarCounterValue = this.CalendarBasedCounter + "-" + this.CalendarToRangeValue + " " + this.CalendarType;
            }

            _isRunningHrsRange = JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange);
            RaisePropertyChanged(() => IsRunningHrsRange);
            if (IsRunningHrsRange)
            {
                // This appends to the value copied in the first branch. For example, 500 and 1000
                // give "500-1000".
                this.RunningHoursCounter = this.RunningHoursCounter + "-" + this.RunningHrsToRangeValue;
            }
        }
        #endregion

        #region Fields
        private string _calendarBasedCounter;
        private string _calendarType;
        private string _calendarToRangeValue;
        private string _runningHoursCounter;
        private string _runningHrsToRangeValue;
        private bool _isMappedComponents;
        private string _calendarCounterValue;
        private bool _isCalendarRange;
        private bool _isRunningHrsRange;
        #endregion

        #region Model Changes
        public int? MappedComponentCount
        {
            get
            {
                // The getter reports 0 when there is no entity, but the setter ignores writes in
                // that case.
                return Entity == null ? 0 : this.Entity.MappedComponentCount;
            }
            set
            {
                if (Entity != null)
                {
                    // The hook may change the value by ref before it is compared. Dirty marking
                    // and the changed hook run only on a real change, while the notification is
                    // raised on every write that has an entity.
                    OnMappedComponentCountChanging(ref value);
                    if (!Equals(Entity.MappedComponentCount, value))
                    {
                        this.Entity.MappedComponentCount = value;
                        AddConditionalIsDirty();
                        OnMappedComponentCountChanged();
                    }
                    RaisePropertyChanged(() => MappedComponentCount);
                }
            }
        }

        #endregion
    }
}

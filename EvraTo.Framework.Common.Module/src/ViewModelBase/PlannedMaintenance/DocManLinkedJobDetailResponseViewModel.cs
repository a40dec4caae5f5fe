/*
 * Builds display strings for a linked job's maintenance interval when the view model initialises.
 * The interval type picks which counter gets the interval values, and range interval types then
 * add their to-values. It also flags jobs with several mapped components and round jobs.
 */
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance
{
    public partial class DocManLinkedJobDetailResponseViewModel : BaseEntityWrapper<DocManLinkedJobDetailResponse>
    {
        private string _calendarBasedCounter;
        private string _calendarType;
        private string _calendarToRangeValue;
        private string _runningHoursCounter;
        private string _runningHrsToRangeValue;
        private bool _isMappedComponents;
        private string _calendarCounterValue;
        private bool _isCalendarRange;
        private bool _isRunningHrsRange;
        private bool _isRoundJob;
        /// <summary>
        /// Order matters here. CalendarCounterValue is first built as "3 Months" and then replaced
        /// with "3-6 Months" when the interval is a calendar range.
        /// </summary>
        private void OnInitialised()
        {
            // The branch is chosen from PjiId, but the range flags below use JobIntervalTypeId, so
            // the two are checked separately.
            if (PjiId== EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType.RunningHrs))
            {
                RunningHoursCounter = PjvIntervalValue;
                RunningHrsToRangeValue = PjvIntervalToValue;
            }
            else if (IsCalendar)
            {
                CalendarBasedCounter = PjvIntervalValue;
                CalendarType = PjiShortName;
                CalendarToRangeValue = PjvIntervalToValue;
            }
            // The flag is set only for more than one mapped component and is never reset to false
            // here.
            if (MappedComponentCount > 1)
            {
                IsMappedComponents = true;
            }
            CalendarCounterValue= CalendarBasedCounter+" "+CalendarType;

            // The backing field is written directly, so the notification is raised by hand.
            _isCalendarRange = this.JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Calendar);
            RaisePropertyChanged(() => IsCalendarRange);
            if (IsCalendarRange)
            {
                CalendarCounterValue = CalendarBasedCounter + "-" + CalendarToRangeValue+ " "+CalendarType;
            }

            _isRunningHrsRange = this.JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange);
            RaisePropertyChanged(() => IsRunningHrsRange);
            if (IsRunningHrsRange)
            {
                // The to-value is appended to the counter already set. A counter of "500" with a
                // to-value of "1000" becomes "500-1000". If the running-hours branch did not run,
                // the prefix is whatever the counter held before.
                RunningHoursCounter = RunningHoursCounter + "-" + RunningHrsToRangeValue;
            }

            _isRoundJob = this.IndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Round);
            RaisePropertyChanged(() => IsRoundJob);
        }
    }
}

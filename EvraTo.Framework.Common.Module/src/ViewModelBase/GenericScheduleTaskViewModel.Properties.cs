/*
 * Holds the schedule task's view-model-only state: the staff, third-party and spare collections,
 * the round-job parameters and columns, the lookup lists, the visibility and mode flags, and the
 * interval values used to edit how often the job recurs. Most properties store into a backing
 * field through Set and notify. The interval selectors, the counter, calendar and running-hours
 * values, IsApproverRequired and SelectedResponsibility also run a change handler, but only when
 * Set reports a new value. The entity-change handlers forward edits through RaiseExternalChanges.
 * The MlaSourceId, CmpId and TtcId handlers also set HasExtraInfoChanged and refresh the
 * extra-info values and the commands.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.PMSLibrary;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class GenericScheduleTaskViewModel : BaseEntityWrapper<GenericScheduleTask>
    {

            #region IntervalType
            #endregion IntervalType
            #region CollectionViewModels and Control based Init
                #region StaffList
                #endregion StaffList
                #region ThirdPartyList
                #endregion ThirdPartyList
            #endregion CollectionViewModels and Control based Init

        /// <summary>
        /// Each of these handlers only forwards the change, so the owner of the task sees it as
        /// edited.
        /// </summary>
        private void OnJobIntervalTypeIdChanged()
        {
            RaiseExternalChanges();
        }

        /// <summary>
        /// When both JobIntervalTypeId and JobIntervalType change, RaiseExternalChanges runs once
        /// for each handler.
        /// </summary>
        private void OnJobIntervalTypeChanged()
        {
            RaiseExternalChanges();
        }

        private void OnIsCriticalChanged()
        {
            RaiseExternalChanges();
        }

        private void OnResponsibleDepartmentChanged()
        {
            RaiseExternalChanges();
        }

        private void OnResponsibleRankIdChanged()
        {
            RaiseExternalChanges();
        }

        private void OnApproverRankIdChanged()
        {
            RaiseExternalChanges();
        }

        private void OnApproverRankChanged()
        {
            RaiseExternalChanges();
        }

        private void OnIsDeletedChanged()
        {
            RaiseExternalChanges();
        }

        private void OnMlaSourceIdChanged()
        {
            //Mark Schedule Task for update
            HasExtraInfoChanged = true;
            // The flag is set before anything is raised, so code that reacts to the external
            // change or to the command refresh already sees HasExtraInfoChanged true.
            RaiseExternalChanges();
            RaiseExtraInfoValuesChanged();
            // Command state is refreshed last, after the flag and the extra-info values have been
            // updated.
            RaiseCommandChanges();
        }

        private void OnGrdIdChanged()
        {
            RaiseExternalChanges();
        }

        private void OnCmpIdChanged()
        {
            //Mark Schedule Task for update
            HasExtraInfoChanged = true;
            // Same sequence as OnMlaSourceIdChanged: set the flag, then raise external changes,
            // extra-info values and commands.
            RaiseExternalChanges();
            RaiseExtraInfoValuesChanged();
            RaiseCommandChanges();
        }

        private void OnTtcIdChanged()
        {
            //Mark Schedule Task for update
            HasExtraInfoChanged = true;
            // Same sequence again, so a change to the TTC id also marks the task for update.
            RaiseExternalChanges();
            RaiseExtraInfoValuesChanged();
            RaiseCommandChanges();
        }

        #region New Properties

        public GenericStaffEditableCollection StaffList
        {
            get { return _staffList; }
            // Replacing the collection raises StaffList, but edits inside the existing collection
            // do not pass through this setter.
            set { Set(() => StaffList, ref _staffList, value); }
        }

        public GenericThirdPartyStaffCollectionViewModel ThirdPartyList
        {
            get { return _thirdPartyList; }
            set { Set(() => ThirdPartyList, ref _thirdPartyList, value); }
        }

        public LinkGenericSpareCollection SparesList
        {
            get { return _sparesList; }
            set { Set(() => SparesList, ref _sparesList, value); }
        }

        /// <summary>
        /// Read-only here. It is set through its field during initialisation and raised by hand.
        /// </summary>
        public bool IsRoundJob
        {
            get { return _isRoundJob; }
        }

        public List<GenericRoundJobParameterViewModel> RoundJobParameters
        {
            get { return _roundJobParameters; }
            set { Set(() => RoundJobParameters, ref _roundJobParameters, value); }
        }

        public SpecialisedObservableCollection<ParameterGenericColumn> Columns
        {
            get { return _columns; }
            set { Set(() => Columns, ref _columns, value); }
        }

        public bool HasExtraInfoChanged
        {
            get { return _hasExtraInfoChanged; }
            // The three id handlers above set this to true; Set raises nothing when it is already
            // true.
            set { Set(() => HasExtraInfoChanged, ref _hasExtraInfoChanged, value); }
        }

        public SpecialisedObservableCollection<MaintenanceAttributeLookup> IntervalTypes
        {
            get { return _intervalTypes; }
            set { Set(() => IntervalTypes, ref _intervalTypes, value); }
        }

        public MaintenanceAttributeLookup SelectedJobInterval
        {
            get { return _selectedJobInterval; }
            set
            {
                // The change handler runs only when the value actually changes.
                // _isInitialIntervalLoad is cleared after it, so the first real change is still
                // seen as the initial load.
                if (Set(() => SelectedJobInterval, ref _selectedJobInterval, value))
                {
                    //Interval Type changed event
                    OnSelectedJobIntervalChanged();

                    _isInitialIntervalLoad = false;
                }
            }
        }

        public bool CanUpdateIntervalValues
        {
            get { return _canUpdateIntervalValues; }
            set { Set(() => CanUpdateIntervalValues, ref _canUpdateIntervalValues, value); }
        }

        public bool IsApproverRequired
        {
            get { return _isApproverRequired; }
            set
            {
                // OnIsApproverRequiredChanged runs only on an actual change, so setting true over
                // true does not run it again.
                if (Set(() => IsApproverRequired, ref _isApproverRequired, value))
                {
                    OnIsApproverRequiredChanged();
                }
            }
        }

        public bool IsCbmEdit
        {
            get { return _isCbmEdit; }
            // A plain mode flag with no handler; setting it changes no other property.
            set { Set(() => IsCbmEdit, ref _isCbmEdit, value); }
        }

        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set { Set(() => IsInViewMode, ref _isInViewMode, value); }
        }

        public bool CanUpdateIntervalType
        {
            get { return _canUpdateIntervalType; }
            set { Set(() => CanUpdateIntervalType, ref _canUpdateIntervalType, value); }
        }

        public bool IsRunningHoursVisible
        {
            get { return _isRunningHoursVisible; }
            set { Set(() => IsRunningHoursVisible, ref _isRunningHoursVisible, value); }
        }

        public bool IsRevolutionVisible
        {
            get { return _isRevolutionVisible; }
            set { Set(() => IsRevolutionVisible, ref _isRevolutionVisible, value); }
        }

        public bool IsEventsVisible
        {
            get { return _isEventsVisible; }
            set { Set(() => IsEventsVisible, ref _isEventsVisible, value); }
        }

        public bool IsLoaded
        {
            get { return _isLoaded; }
            set { Set(() => IsLoaded, ref _isLoaded, value); }
        }

        /// <summary>
        /// True when CbtId is blank. It is fixed during initialisation and has no setter.
        /// </summary>
        public bool IsNonCMTJob
        {
            get { return _isNonCMTJob; }
        }

        public bool? IsValidScheduleTask
        {
            get { return _isValidScheduleTask; }
            // Nullable, so three states are possible: null before any check, then true or false.
            set { Set(() => IsValidScheduleTask, ref _isValidScheduleTask, value); }
        }

        //Department Lookup
        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            // The whole list is replaced at once; only the reference change is announced.
            set { Set(() => DepartmentList, ref _departmentList, value); }
        }

        //Rank lookup
        //Picklist Control ViewModel
        public RankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set { Set(() => RankLookup, ref _rankLookup, value); }
        }

        //Selected property
        public BaseScrollItem<SearchCrewRankResponse> SelectedResponsibility
        {
            get { return _selectedResponsibility; }
            set
            {
                // Mirrors the picked rank onto the task. A null item or a null entity clears both
                // the rank name and the rank id.
                if (Set(() => SelectedResponsibility, ref _selectedResponsibility, value))
                {
                    if (value != null && value.Entity != null)
                    {
                        // The rank name is written before the rank id, so
                        // OnResponsibleRankIdChanged runs after ResponsibleRank already holds the
                        // new name.
                        ResponsibleRank = value.Entity.RankDescription;
                        ResponsibleRankId = value.Entity.RankId;
                    }
                    else
                    {
                        ResponsibleRank = null;
                        ResponsibleRankId = null;
                    }
                }
            }
        }

        public SpecialisedObservableCollection<Lookup> ApproversList
        {
            get { return _approversList; }
            set { Set(() => ApproversList, ref _approversList, value); }
        }

        public bool IsStaffListVisible
        {
            // Has no setter, so a binding can only read it, and the value changes only through its
            // field.
            get { return _isStaffListVisible; }
        }

        public bool IsThirdPartyListVisible
        {
            // Read-only in the same way as IsStaffListVisible.
            get { return _isThirdPartyListVisible; }
        }

        public SpecialisedObservableCollection<MaintenanceAttributeLookup> JobIntervalTypeList
        {
            get { return _jobIntervalTypeList; }
            set { Set(() => JobIntervalTypeList, ref _jobIntervalTypeList, value); }
        }

        public bool IsCounterBased
        {
            get { return _isCounterBased; }
            // The interval-mode flags are independent setters; nothing here keeps them mutually
            // exclusive.
            set { Set(() => IsCounterBased, ref _isCounterBased, value); }
        }

        public bool IsCalendarBased
        {
            get { return _isCalendarBased; }
            set { Set(() => IsCalendarBased, ref _isCalendarBased, value); }
        }

        public bool IsCalendarVsSingleCounter
        {
            get { return _isCalendarVsSingleCounter; }
            set { Set(() => IsCalendarVsSingleCounter, ref _isCalendarVsSingleCounter, value); }
        }

        public bool IsMultipleCounter
        {
            get { return _isMultipleCounter; }
            set { Set(() => IsMultipleCounter, ref _isMultipleCounter, value); }
        }

        public bool IsRunningHoursRange
        {
            get { return _isRunningHoursRange; }
            set { Set(() => IsRunningHoursRange, ref _isRunningHoursRange, value); }
        }

        public bool IsCalendarRange
        {
            get { return _isCalendarRange; }
            set { Set(() => IsCalendarRange, ref _isCalendarRange, value); }
        }

        public int? Counter
        {
            get { return _counter; }
            set
            {
                // As with the other interval values, the change handler runs only when Set reports
                // a new value. Assigning the same number does nothing.
                if (Set(() => Counter, ref _counter, value))
                {
                    //On Counter Changed
                    OnCounterChanged();
                }
            }
        }

        public Lookup SelectedCounter
        {
            get { return _selectedCounter; }
            set
            {
                // SelectedCounter and Counter each have their own handler; setting one does not
                // set the other here.
                if (Set(() => SelectedCounter, ref _selectedCounter, value))
                {
                    //On Counter Changed
                    OnSelectedCounterChanged();
                }
            }
        }

        public List<Lookup> CounterBasedList
        {
            get { return _counterBasedList; }
            set { Set(() => CounterBasedList, ref _counterBasedList, value); }
        }

        public int? Calendar
        {
            get { return _calendar; }
            set
            {
                // For the nullable interval values, null is a value like any other: setting null
                // over 30 runs OnCalendarChanged, while null over null does not.
                if (Set(() => Calendar, ref _calendar, value))
                {
                    //On Calendar Changed
                    OnCalendarChanged();
                }
            }
        }

        public Lookup SelectedCalendar
        {
            get { return _selectedCalendar; }
            set
            {
                // As with SelectedCounter, only an actual change of the selected lookup item runs
                // its handler.
                if (Set(() => SelectedCalendar, ref _selectedCalendar, value))
                {
                    //On Selected Calendar Changed
                    OnSelectedCalendarChanged();
                }
            }
        }

        public List<Lookup> CalendarBasedList
        {
            get { return _calendarBasedList; }
            set { Set(() => CalendarBasedList, ref _calendarBasedList, value); }
        }

        public int? RunningHoursFromValue
        {
            get { return _runningHoursFromValue; }
            set
            {
                // From and To are set independently, and this setter compares only against the
                // previous From value; setting null over 500 counts as a change and runs the
                // handler.
                if (Set(() => RunningHoursFromValue, ref _runningHoursFromValue, value))
                {
                    OnRunningHoursFromValueChanged();
                }
            }
        }

        public int? RunningHoursToValue
        {
            get { return _runningHoursToValue; }
            set
            {
                // Runs OnRunningHoursToValueChanged only when the new value differs from the
                // stored one.
                if (Set(() => RunningHoursToValue, ref _runningHoursToValue, value))
                {
                    OnRunningHoursToValueChanged();
                }
            }
        }

        public int? RunningHoursValue
        {
            get { return _runningHoursValue; }
            set
            {
                // The single running-hours value has its own handler, separate from the From and
                // To pair.
                if (Set(() => RunningHoursValue, ref _runningHoursValue, value))
                {
                    OnRunningHoursValueChanged();
                }
            }
        }

        #endregion New Properties
    }
}

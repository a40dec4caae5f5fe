/*
 * View model for the vibration part of a condition-based job. It wraps a ScheduleTaskViewModel
 * supplied by the caller and, at construction, starts loading that task's stored conditions and
 * the threshold standards for the given task id from the vessel service. Loaded conditions are
 * held in CBMStandardList, and the schedule task gets its own copy of them. A messenger listener
 * on the selected-standard token re-evaluates the edit-standards command. Cleanup removes that
 * listener and tears down the collections and the schedule task.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;


namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob.CBM
{
    public class VibrationJobViewModel : BaseViewModel
    {
        private string _vesselId;
        private bool _isInEditMode = true;
        private bool _isJobCodeVisible;
        private List<Lookup> _departmentList;
        private SpecialisedObservableCollection<Lookup> _vibrationStandards;
        private ScheduleTaskViewModel _selectedScheduleTask;
        private string _cbmTaskId;
        private SpecialisedObservableCollection<CBMTaskConditionViewModel> _cBMStandardList;
        private List<Lookup> _calendarBasedList;
        private List<Lookup> _counterBasedList;
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypeList;

        public bool IsJobCodeVisible
        {
            get => _isJobCodeVisible;
            set => Set(() => IsJobCodeVisible, ref _isJobCodeVisible, value);
        }

        public List<Lookup> DepartmentList
        {
            get => _departmentList;
            set => Set(() => DepartmentList, ref _departmentList, value);
        }

        public SpecialisedObservableCollection<Lookup> VibrationStandards
        {
            get => _vibrationStandards;
            set => Set(() => VibrationStandards, ref _vibrationStandards, value);
        }

        public bool IsInEditMode
        {
            get => _isInEditMode;
            set => Set(() => IsInEditMode, ref _isInEditMode, value);
        }

        public ScheduleTaskViewModel SelectedScheduleTask
        {
            get => _selectedScheduleTask;
            set => Set(() => SelectedScheduleTask, ref _selectedScheduleTask, value);
        }

        public string CbmTaskId
        {
            get => _cbmTaskId;
            set => Set(() => CbmTaskId, ref _cbmTaskId, value);
        }

        public SpecialisedObservableCollection<CBMTaskConditionViewModel> CBMStandardList
        {
            get => _cBMStandardList;
            set => Set(() => CBMStandardList, ref _cBMStandardList, value);
        }

        public List<Lookup> CalendarBasedList
        {
            get => _calendarBasedList;
            set => Set(() => CalendarBasedList, ref _calendarBasedList, value);
        }

        public List<Lookup> CounterBasedList
        {
            get => _counterBasedList;
            set => Set(() => CounterBasedList, ref _counterBasedList, value);
        }

        public SpecialisedObservableCollection<MaintenanceAttributeLookup> JobIntervalTypeList
        {
            get => _jobIntervalTypeList;
            set => Set(() => JobIntervalTypeList, ref _jobIntervalTypeList, value);
        }

        /// <summary>
        /// Created on first access. It can run only while the schedule task's selected standard is
        /// "User Defined". Cleanup nulls the backing field, so a later access builds a new command.
        /// </summary>
        public RelayCommand EditCBMStandardsCommand => _editCBMStandardsCommand ?? (_editCBMStandardsCommand = new RelayCommand(EditCBMStandards, CanEditCBMStandards));
        private RelayCommand _editCBMStandardsCommand;

        public VibrationJobViewModel(INavigationContext navigationContext, ScheduleTaskViewModel selectedScheduleTask, string vesselId, string cbmTaskId) : base(navigationContext)
        {
            _selectedScheduleTask = selectedScheduleTask;
            // Messages sent with this token only re-query the edit command's CanExecute. Cleanup
            // unregisters with the same token and handler.
            Messenger.Default.Register<string>(this, "SelectedStandardIdChangedToken", OnSelectedStandardIdChanged);
            _cbmTaskId = cbmTaskId;

            _vesselId = vesselId;


            // Must run after the fields above are assigned, because OnInitialised reads
            // SelectedScheduleTask and CbmTaskId.
            OnInitialised();

        }

        /// <summary>
        /// Parameterless constructor using the design-time navigation context. Its design-mode
        /// branch does nothing, and no data is loaded.
        /// </summary>
        public VibrationJobViewModel() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {

            }
        }

        /// <summary>
        /// Null-conditional because Cleanup may already have dropped the command. The getter
        /// recreates it anyway, so the call always reaches a command.
        /// </summary>
        private void RaiseCommandChanges()
        {
            EditCBMStandardsCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Precondition: JobIntervalTypeList must be set whenever SelectedScheduleTask is not null,
        /// or the FirstOrDefault call throws.
        /// </summary>
        public void SetIntervalDetails()
        {
            if (SelectedScheduleTask != null)
            {
                // Runs first so JobIntervalTypeId is current before it is matched against the list
                // below. With no match, SelectedJobInterval becomes null.
                SelectedScheduleTask.SetJobIntervalType();
                SelectedScheduleTask.SetIntervalTypeDropDowns(CalendarBasedList, CounterBasedList, JobIntervalTypeList);
                SelectedScheduleTask.SelectedJobInterval = JobIntervalTypeList.FirstOrDefault(x => x.AttributeId == SelectedScheduleTask.JobIntervalTypeId);

                // Stored interval values are applied only when the entity has at least one. A null
                // entity, null values or an empty list skip this step.
                if (SelectedScheduleTask.Entity != null && SelectedScheduleTask.Entity.TaskIntervalValues != null && SelectedScheduleTask.Entity.TaskIntervalValues.Any())
                {
                    SelectedScheduleTask.SetScheduleTaskIntervalValues();
                }
            }
        }

        /// <summary>
        /// Flags the schedule task as having unsaved changes. With no task it does nothing.
        /// </summary>
        private void RaiseValuesChanged()
        {
            if (SelectedScheduleTask != null)
            {
                SelectedScheduleTask.AddIsDirty();
            }
        }

        private void EditCBMStandards()
        {
            // Passes the schedule task's own copy of the conditions, not CBMStandardList, along
            // with its PtrId.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateEditCBMStandards(NavigationContext, SelectedScheduleTask.PtrId, SelectedScheduleTask.CBMStandardList);
        }

        private bool CanEditCBMStandards()
        {
            // Compares against the literal identifier that GetStandards appends to
            // VibrationStandards. Any other standard id, or a null task, disables editing.
            return SelectedScheduleTask != null && SelectedScheduleTask.SelectedStandardId == "User Defined";
        }

        /// <summary>
        /// An unloaded task is refreshed and re-populated. A loaded one only gets its command state
        /// re-queried.
        /// </summary>
        public void Refresh()
        {
            if (SelectedScheduleTask != null)
            {
                if (!SelectedScheduleTask.IsLoaded)
                {
                    SelectedScheduleTask.Refresh();
                    // Builds new condition view models over the same entities, so the schedule
                    // task never shares wrapper instances with CBMStandardList. CBMStandardList
                    // must already exist here.
                    SelectedScheduleTask.CBMStandardList = new SpecialisedObservableCollection<CBMTaskConditionViewModel>(CBMStandardList.Select(x => new CBMTaskConditionViewModel(x.Entity, NavigationContext)));

                    // The combined task is not awaited, so SetConditionValues below runs right
                    // away, possibly before the image or triggers have loaded.
                    Task.WhenAll(SelectedScheduleTask.GetCbmImage(),
                                 SetConditionalTriggers());

                    SelectedScheduleTask.SetConditionValues();
                }
                else if (SelectedScheduleTask.IsLoaded)
                {
                    RaiseCommandChanges();
                }
            }
        }

        private void OnSelectedStandardIdChanged(string selectedStandardId)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// The job list is awaited first, and only then are triggers set from CBMStandardList.
        /// </summary>
        private async Task SetConditionalTriggers()
        {
            await SelectedScheduleTask.GetJobList();
            SelectedScheduleTask.SetConditionalTriggers(CBMStandardList);
        }

        /// <summary>
        /// Always leaves CBMStandardList non-null and cleaned up. With a blank CbmTaskId it stays
        /// empty, and the schedule task is not touched.
        /// </summary>
        private async Task GetSelectedStandardValues()
        {
            if (CBMStandardList == null)
            {
                CBMStandardList = new SpecialisedObservableCollection<CBMTaskConditionViewModel>();
            }
            CBMStandardList.Cleanup();

            if (!string.IsNullOrWhiteSpace(CbmTaskId))
            {
                List<CBMTaskCondition> conditionList = null;
                // The busy counter is raised before the call, and the finally block lowers it even
                // when the call fails or is cancelled.
                AddIsBusy();

                try
                {
                    conditionList = await VMService.DataService.VesselServiceCoreAPI.GetCbmTaskConditions(CbmTaskId, GetCurrentCancellationToken());
                }
                catch (System.OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                if (conditionList != null && conditionList.Any())
                {
                    CBMStandardList.AddRange(conditionList.Select(x => new CBMTaskConditionViewModel(x, NavigationContext)));
                }

                // Copies the loaded conditions as fresh view models, as Refresh does.
                // SetConditionValues then runs on that copy before the job list and triggers are
                // loaded.
                SelectedScheduleTask.CBMStandardList = new SpecialisedObservableCollection<CBMTaskConditionViewModel>(CBMStandardList.Select(x => new CBMTaskConditionViewModel(x.Entity, NavigationContext)));


                SelectedScheduleTask.SetConditionValues();

                await SelectedScheduleTask.GetJobList();
                SelectedScheduleTask.SetConditionalTriggers(CBMStandardList);
            }
        }

        /// <summary>
        /// Loads the threshold standards for the given id, which OnInitialised supplies as
        /// CbmTaskId.
        /// </summary>
        private async Task GetStandards(string jobClassId)
        {
            List<Lookup> standards = null;

            try
            {
                standards = await VMService.DataService.VesselServiceCoreAPI.GetCbmThresholdByTask(jobClassId, GetCurrentCancellationToken());
            }
            catch (System.OperationCanceledException) { }

            if (standards != null)
            {
                VibrationStandards = new SpecialisedObservableCollection<Lookup>(NavigationContext, standards);

                // Appends a "User Defined" choice after the service results. CanEditCBMStandards
                // matches this identifier. For example, two service thresholds give three entries,
                // with this one last.
                VibrationStandards.Add(new Lookup() { Description = "User Defined", Identifier = "User Defined" });
            }
        }

        /// <summary>
        /// Refreshes the schedule task synchronously, then starts the image, condition and standard
        /// loads together without awaiting them, so the constructor returns before any of them
        /// finish. A null task skips all loading.
        /// </summary>
        private void OnInitialised()
        {
            if (SelectedScheduleTask != null)
            {
                SelectedScheduleTask.Refresh();

                Task.WhenAll(SelectedScheduleTask.GetCbmImage(),
                             GetSelectedStandardValues(),
                             GetStandards(CbmTaskId));
            }
        }

        /// <summary>
        /// Unregistering first stops messages from reaching the command during teardown. Each
        /// member is checked for null before disposal, so calling this a second time does no harm.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<string>(this, "SelectedStandardIdChangedToken", OnSelectedStandardIdChanged);
            if (_editCBMStandardsCommand != null)
            {
                _editCBMStandardsCommand = null;
            }
            if (CBMStandardList != null)
            {
                CBMStandardList.Cleanup();
                CBMStandardList = null;
            }
            if (SelectedScheduleTask != null)
            {
                SelectedScheduleTask.Cleanup();
                SelectedScheduleTask = null;
            }
            if (DepartmentList != null)
            {
                // Clear empties the list itself, so any other holder of this same list instance
                // also sees it empty.
                DepartmentList.Clear();
                DepartmentList = null;
            }
            if (VibrationStandards != null)
            {
                VibrationStandards.Clear();
                VibrationStandards = null;
            }
            base.Cleanup();
        }
    }
}

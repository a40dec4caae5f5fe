/*
 * Backs the add/edit screen for a condition-based fluid analysis job (lube oil, fuel oil or
 * methanol) by loading dropdown data and wiring it into the selected schedule task. The
 * constructor stores the task and CBM type id, then OnInitialised decides whether the job is lube
 * oil and starts SetUpFluidAnalysisData without awaiting it. That method builds the oil grade
 * lookup and runs three service loads in parallel: oil sources, analysis companies and CBM
 * conditions. The results are pushed into the shared ScheduleTaskViewModel, which calls back
 * through ExtraInfoValueChanged so the parameters command can re-check whether it may run. Callers
 * set the interval lookup lists before calling SetExtraInfo, and Cleanup releases the task and the
 * loaded collections.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob.CBM
{
    /// <summary>
    /// Holds the lookup collections for the fluid analysis job and passes them to
    /// SelectedScheduleTask, which holds the user's choices.
    /// </summary>
    public class FuelOilJobViewModel : BaseViewModel
    {
        #region Vars
        /// <summary>
        /// CBM type key from the caller; compared with the FluidAnalysisLubeOil key to set
        /// _isLubeOilJob.
        /// </summary>
        private string _cbtId;
        private string _vesselId;

        /// <summary>
        /// Defaults to false, and OnInitialised copies it once into the task's IsValidateParemeter
        /// flag.
        /// </summary>
        private bool _isParameterVisible = false;
        private bool _isJobCodeVisible = false;

        private ScheduleTaskViewModel _selectedScheduleTask;

        private SpecialisedObservableCollection<MaintenanceAttributeLookupViewModel> _oilSourceList;

        private OilGradeTypeLookupControlViewModel _oilGradeTypeLookup;

        private SpecialisedObservableCollection<Lookup> _analyseByCompanyList;

        private List<Lookup> _departmentList;

        private SpecialisedObservableCollection<CBMTaskConditionViewModel> _cBMStandardList;

        /// <summary>
        /// Calendar and counter interval lists are not filled here; SetIntervalDetails hands them
        /// to the task's interval dropdowns as they stand.
        /// </summary>
        private List<Lookup> _calendarBasedList;
        private List<Lookup> _counterBasedList;

        /// <summary>
        /// Must be assigned from outside before SetIntervalDetails runs, since this class never
        /// assigns it and reads it without a null check.
        /// </summary>
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypeList;

        /// <summary>
        /// Set only in OnInitialised; it has no setter, so the change notification is raised by
        /// hand there.
        /// </summary>
        private bool _isLubeOilJob;
        #endregion

        #region Properties

        public bool IsParameterVisible
        {
            get
            {
                return this._isParameterVisible;
            }
            set
            {
                this.Set(() => IsParameterVisible, ref this._isParameterVisible, value);
            }
        }

        public bool IsJobCodeVisible
        {
            get
            {
                return this._isJobCodeVisible;
            }
            set
            {
                this.Set(() => IsJobCodeVisible, ref this._isJobCodeVisible, value);
            }
        }

        /// <summary>
        //  ScheduleTaskViewModel Property
        /// /// </summary>
        public ScheduleTaskViewModel SelectedScheduleTask
        {
            get
            {
                return this._selectedScheduleTask;
            }
            set
            {
                this.Set(() => SelectedScheduleTask, ref this._selectedScheduleTask, value);
            }
        }


        /// <summary>
        //  OilSources Property
        /// /// </summary>
        public SpecialisedObservableCollection<MaintenanceAttributeLookupViewModel> OilSourceList
        {
            get
            {
                return this._oilSourceList;
            }
            set
            {
                this.Set(() => OilSourceList, ref this._oilSourceList, value);
            }
        }

        public OilGradeTypeLookupControlViewModel OilGradeTypeLookup
        {
            get { return _oilGradeTypeLookup; }
            set
            {
                this.Set(() => OilGradeTypeLookup, ref this._oilGradeTypeLookup, value);
            }
        }


        /// <summary>
        //  AnalyseByCompanyList Property
        /// /// </summary>
        public SpecialisedObservableCollection<Lookup> AnalyseByCompanyList
        {
            get
            {
                return this._analyseByCompanyList;
            }
            set
            {
                this.Set(() => AnalyseByCompanyList, ref this._analyseByCompanyList, value);
            }
        }

        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set { Set(() => DepartmentList, ref _departmentList, value); }
        }

        /// <summary>
        //  CBMStandardList Property
        /// /// </summary>
        public SpecialisedObservableCollection<CBMTaskConditionViewModel> CBMStandardList
        {
            get
            {
                return this._cBMStandardList;
            }
            set
            {
                this.Set(() => CBMStandardList, ref this._cBMStandardList, value);
            }
        }

        public List<Lookup> CalendarBasedList
        {
            get
            {
                return _calendarBasedList;
            }
            set
            {
                this.Set(() => CalendarBasedList, ref this._calendarBasedList, value);
            }
        }

        public List<Lookup> CounterBasedList
        {
            get { return _counterBasedList; }
            set
            {
                this.Set(() => CounterBasedList, ref this._counterBasedList, value);
            }
        }

        public SpecialisedObservableCollection<MaintenanceAttributeLookup> JobIntervalTypeList
        {
            get { return _jobIntervalTypeList; }
            set
            {
                this.Set(() => JobIntervalTypeList, ref this._jobIntervalTypeList, value);
            }
        }

        /// <summary>
        /// Read-only view of _isLubeOilJob. It decides which oil grade specifications
        /// SetUpFluidAnalysisData offers.
        /// </summary>
        public bool IsLubeOilJob
        {
            get
            {
                return _isLubeOilJob;
            }
        }

        #endregion


        #region Commands
        /// <summary>
        /// Created on first access and cached in _getFuelParamterListCommand, so every caller gets
        /// the same instance and CanExecuteChanged reaches the bound control.
        /// </summary>
        public RelayCommand GetParamtersCommand
        {
            get
            {
                return this._getFuelParamterListCommand
                    ?? (this._getFuelParamterListCommand = new RelayCommand(GetFuelParamterList, CanGetFuelParamterList));
            }
        }

        private RelayCommand _getFuelParamterListCommand; 
        #endregion

        #region Constructors and Destructors

        public FuelOilJobViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext,
            ScheduleTaskViewModel selectedScheduleTask, string vesselId, string cbtId) :
            base(navigationContext)
        {
            // Assigned to the field directly, so no PropertyChanged is raised during construction.
            this._selectedScheduleTask = selectedScheduleTask;
            _vesselId = vesselId;
            _cbtId = cbtId;
            // Must run after _cbtId is stored, because OnInitialised derives the lube oil flag
            // from it.
            this.OnInitialised();
        }

        /// <summary>
        /// Parameterless constructor for design-time tooling; it uses a design navigation context
        /// and loads no data.
        /// </summary>
        public FuelOilJobViewModel()
            : base(NavigationContext.DesignContext())
        {
            if (this.IsInDesignMode)
            {
            }
        }

        #endregion


        #region Methods

        private void OnInitialised()
        {
            // Computed before SetUpFluidAnalysisData starts, because that method picks the grade
            // specifications from this flag.
            _isLubeOilJob = _cbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisLubeOil);
            RaisePropertyChanged(() => IsLubeOilJob);
            // Not awaited: the setup runs to its first await and returns, so the dropdowns fill in
            // later while the constructor finishes.
            var setupFluidAnalysisDataTask = this.SetUpFluidAnalysisData();
            SelectedScheduleTask.IsValidateParemeter = IsParameterVisible;

            //// Parameter Change Action initialisation
            SelectedScheduleTask.ExtraInfoValueChanged = RaiseGetParamterCommandChanges;
        }

        /// <summary>
        /// Limits the task's interval types to Run Hour and Time Based, in that order, then
        /// restores the task's selected interval and any saved interval values.
        /// </summary>
        public void SetIntervalDetails()
        {
            if (SelectedScheduleTask != null)
            {
                // Lets the task work out its current interval type before the dropdowns are
                // rebuilt and the selection is matched.
                SelectedScheduleTask.SetJobIntervalType();
                //// Timebased Option
                var timeBaseData = JobIntervalTypeList.FirstOrDefault(x => x.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.TimeBased));

                //// RunHour Option
                var runHourData = JobIntervalTypeList.FirstOrDefault(x => x.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunHour));

                //// Removed OtherOptions
                this.JobIntervalTypeList.Clear();
                //// RunHour Option
                this.JobIntervalTypeList.Add(runHourData);

                //// Timebased Option
                this.JobIntervalTypeList.Add(timeBaseData);

                // Gives the task the calendar, counter and trimmed interval-type lists so its
                // dropdowns use this view model's data.
                SelectedScheduleTask.SetIntervalTypeDropDowns(this.CalendarBasedList, this.CounterBasedList, this.JobIntervalTypeList);

                // Matches the task's stored JobIntervalTypeId against the two remaining options;
                // any other id leaves the selection null.
                SelectedScheduleTask.SelectedJobInterval = this.JobIntervalTypeList.FirstOrDefault(x => x.AttributeId == SelectedScheduleTask.JobIntervalTypeId);

                //// Entity is not available when adding the Job
                if (this.SelectedScheduleTask.Entity != null && this.SelectedScheduleTask.Entity.TaskIntervalValues != null && this.SelectedScheduleTask.Entity.TaskIntervalValues.Any())
                {
                    this.SelectedScheduleTask.SetScheduleTaskIntervalValues();
                }
            }
        }

        /// <summary>
        /// Re-attaches the task to this view model. It restores the change callback, shares the CBM
        /// condition list, rebuilds the interval dropdowns, and refreshes the command state for the
        /// current values.
        /// </summary>
        public void SetExtraInfo()
        {
            if (SelectedScheduleTask != null)
            {
                SelectedScheduleTask.ExtraInfoValueChanged = RaiseGetParamterCommandChanges;
                SelectedScheduleTask.CBMStandardList = this.CBMStandardList;
                SetIntervalDetails();
                RaiseGetParamterCommandChanges();
            }
        }

        /// <summary>
        /// Builds the grade lookup for the job type, makes sure the two bound collections exist,
        /// then waits for all dropdown data to load.
        /// </summary>
        public async Task SetUpFluidAnalysisData()
        {
            // Lube oil jobs offer one grade specification; other jobs offer fuel, LSFO and
            // methanol grades.
            var oilGradeTypes = this._isLubeOilJob
                ? new List<OillGradeTypeSpecification> { OillGradeTypeSpecification.FluidAnalysisLubeOil }
                : new List<OillGradeTypeSpecification> { OillGradeTypeSpecification.FuelOilFuel, OillGradeTypeSpecification.FuelOilLSFO, OillGradeTypeSpecification.Methanol};

            OilGradeTypeLookup = new OilGradeTypeLookupControlViewModel(NavigationContext, oilGradeTypes, null);

            // Creates the collection only when absent, so an existing instance stays bound.
            if (AnalyseByCompanyList == null)
            {
                AnalyseByCompanyList = new SpecialisedObservableCollection<Lookup>(NavigationContext);
            }

            if (OilSourceList == null)
            {
                OilSourceList = new SpecialisedObservableCollection<MaintenanceAttributeLookupViewModel>(NavigationContext);
            }

            await this.GetFluidAnalysisDropdowns();
        }

        /// <summary>
        /// get Fluid Analysis Dropdowns;
        /// </summary>
        private async Task GetFluidAnalysisDropdowns()
        {
            // Swaps in a fresh cancellation token through the base class before any of the
            // parallel loads start, so they all use the new token.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            // The three loads run at the same time, and this completes when all of them have
            // finished.
            await Task.WhenAll(
                new Task[] 
                {
                    GetFuelOilSourceList(token),
                    GetAnalyseByCompanyList(token),
                    InitialiseCBMStandardList(),
                }
            );
        }

        /// <summary>
        /// Initialize and fill the CBMStandardList
        /// </summary>
        private async Task InitialiseCBMStandardList()
        {
            // Creates the collection if needed and appends view models for the conditions returned
            // by the service. A null or empty result adds nothing.
            if (CBMStandardList == null)
            {
                CBMStandardList = new SpecialisedObservableCollection<CBMTaskConditionViewModel>(NavigationContext);
            }
            var conditionList = await GetConditionList();
            if (conditionList != null && conditionList.Any())
            {
                CBMStandardList.AddRange(conditionList.Select(x => new CBMTaskConditionViewModel(x, NavigationContext)));
            }
            // Shares this collection instance with the task, so both see the same condition items.
            SelectedScheduleTask.CBMStandardList = CBMStandardList;
        }

        /// <summary>
        /// Get task conition list.
        /// </summary>
        private async Task<List<CBMTaskCondition>> GetConditionList()
        {
            // Stays null when the call is cancelled, and callers treat null as an empty result.
            List<CBMTaskCondition> conditionList = null;
            // Paired with RemoveIsBusy in finally, so the busy count is balanced on success,
            // cancellation or any other exception.
            this.AddIsBusy();
            try
            {
                conditionList =
                   await
                       this.VMService.DataService.VesselServiceCoreAPI.GetCbmTaskConditions(_selectedScheduleTask.CbmTaskId, this.GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
            return conditionList;
        }

        /// <summary>
        /// Reset the OilSourceList sourceList
        /// </summary>
        private async Task GetFuelOilSourceList(CancellationToken token)
        {
            // Loads the attributes, then refills the existing collection in place.
            var oilSourceList = await GetOilSourceListEntity(token);
            FillOilSourceList(oilSourceList);
        }

        /// <summary>
        /// fill the OilSourceList sourceList.
        /// </summary>
        /// <param name="oilSourceList">OilSource List</param>
        private void FillOilSourceList(List<MaintenanceAttributeLookup> oilSourceList)
        {
            // Cleared in place rather than replaced, so bindings keep the same collection; a null
            // or empty result leaves it empty.
            OilSourceList.Clear();            
            if (oilSourceList != null && oilSourceList.Any())
            {
                OilSourceList.AddRange(oilSourceList.Select(x => new MaintenanceAttributeLookupViewModel(x, NavigationContext)).ToList());
            }
        }

        /// <summary>
        /// get the OilSourceList entity from the service layer.
        /// </summary>
        /// <param name="token">Cancellation Token.</param>
        /// <returns>The List of oil source attributes.</returns>
        private async Task<List<MaintenanceAttributeLookup>> GetOilSourceListEntity(CancellationToken token)
        {
            List<MaintenanceAttributeLookup> oilSourceList = null;
            this.AddIsBusy();
            try
            {
                // Requests the one attribute category chosen by GetMaintenanceAttributeType, which
                // depends on the task's CBM task id.
                oilSourceList =
                    await
                        this.VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<MaintenanceAttributeLookupCode> { this.GetMaintenanceAttributeType() }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
            return oilSourceList;
        }

        /// <summary>
        /// Compares the task's CbmTaskId, not _cbtId. The methanol fluid analysis id maps to
        /// MethanolCaptureSource, and any other id maps to FluidAnalysisSource.
        /// </summary>
        private MaintenanceAttributeLookupCode GetMaintenanceAttributeType()
        {
            return SelectedScheduleTask.CbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisMethanol) ?
                MaintenanceAttributeLookupCode.MethanolCaptureSource :
                MaintenanceAttributeLookupCode.FluidAnalysisSource;
        }

        /// <summary>
        /// Reset the AnalyseByCompanyList sourceList
        /// </summary>
        private async Task GetAnalyseByCompanyList(CancellationToken token)
        {
            // Loads the companies, then replaces the bound collection with the result.
            var companyList = await GetEntityOfAnaliseByCompanyList(token);
            FillAnalyseByCompanyList(companyList);
        }

        /// <summary>
        /// fill the AnalyseByCompanyList sourceList.
        /// </summary>
        /// <param name="companyList">Company list</param>
        private void FillAnalyseByCompanyList(List<Lookup> companyList)
        {
            // Unlike the oil source list, this replaces the collection instance, so the setter
            // raises PropertyChanged. A null result gives an empty collection.
            if (companyList != null)
            {
                AnalyseByCompanyList = new SpecialisedObservableCollection<Lookup>(NavigationContext, companyList);
            }
            else
            {
                AnalyseByCompanyList = new SpecialisedObservableCollection<Lookup>(NavigationContext);
            }
        }

        /// <summary>
        /// get the AnalyseByCompanyList entity from the service layer.
        /// </summary>
        /// <param name="token">Cancellation Token.</param>
        /// <returns>The List of fluid analysis companies.</returns>
        private async Task<List<Lookup>> GetEntityOfAnaliseByCompanyList(CancellationToken token)
        {
            // Same pattern as the other loads: the busy count is balanced in finally, and
            // cancellation gives a null result.
            List<Lookup> companyList = null;
            this.AddIsBusy();
            try
            {
                //// Service call
                companyList =
                    await
                        this.VMService.DataService.VesselServiceCoreAPI.GetFluidAnalysisCompanies(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
            return companyList;
        }

        /// <summary>
        /// Get fuel oil parameter details.
        /// </summary>
        private void GetFuelParamterList()
        {
            // Starts the task's oil parameter lookup without awaiting it, so the command returns
            // at once.
            if (SelectedScheduleTask != null)
            {
                var getTaskCodeParametersTask = SelectedScheduleTask.GetOilsParameters();
            }
        }

        /// <summary>
        /// Validate the Paramter Command.
        /// </summary>
        private bool CanGetFuelParamterList()
        {
            // True only when a task exists, its selected oil grade has an entity with a non-blank
            // Identifier, and an oil source id is chosen. For example, a grade with no source
            // selected gives false and the command stays disabled.
            return SelectedScheduleTask != null &&
                SelectedScheduleTask.SelectedOilGrade != null && SelectedScheduleTask.SelectedOilGrade.Entity != null &&
                !string.IsNullOrWhiteSpace(SelectedScheduleTask.SelectedOilGrade.Entity.Identifier) &&
                !string.IsNullOrWhiteSpace(SelectedScheduleTask.SelectedOilSourceId);
        }

        /// <summary>
        /// Raises the can execute changed event of the parameter command.
        /// </summary>
        private void RaiseGetParamterCommandChanges()
        {
            // Reading the property creates the command if it does not exist yet.
            if (GetParamtersCommand != null)
            {
                // Makes bound controls query CanGetFuelParamterList again after the task's values
                // change.
                GetParamtersCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        /// <summary>
        /// clean up the view model.
        /// </summary>
        public override void Cleanup()
        {
            // The schedule task passed to the constructor is cleaned up here too, so it must not
            // be used after this view model is cleaned up.
            if (this._selectedScheduleTask != null)
            {
                this._selectedScheduleTask.Cleanup();
                this._selectedScheduleTask = null;
            }

            if (this._oilSourceList != null)
            {
                this._oilSourceList.Cleanup();
                this._oilSourceList = null;
            }

            if (this._oilGradeTypeLookup != null)
            {
                this._oilGradeTypeLookup.Cleanup();
                this._oilGradeTypeLookup = null;
            }            

            if (this._analyseByCompanyList != null)
            {
                this._analyseByCompanyList.Cleanup();
                this._analyseByCompanyList = null;
            }

            if (this._cBMStandardList != null)
            {
                this._cBMStandardList.Cleanup();
                this._cBMStandardList = null;
            }

            // Runs after the owned children are released and their fields set to null.
            base.Cleanup();
        }
    }
}

/*
 * Drives the "Reschedule Request" wizard step, which lists the work orders to be rescheduled
 * together and carries their extension values into the shared wizard data. The constructor copies
 * the navigation parameters into fields, hooks four shared-data callbacks and starts an
 * asynchronous load that builds AssociatedJobs as one row view model per job. Changes to the
 * shared due dates and extensions are pushed to every row through those callbacks, and row
 * selection feeds back through OnJobSelected into the dirty flag and the select-all state. GoNext
 * and Validate then write the rows back into SharedData.Entity.WorkOrdersToReschedule and check
 * them, and Cleanup tears down the child view models and commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Documents;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Model;
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrderReschedule
{
    public class RescheduleDetailWizardStepViewModel : WizardStepViewModel<RescheduleWorkOrderDetailViewModel>
    {
        #region Fields
        /// <summary>
        /// Revise and reschedule history from the parameters, passed unchanged to the history
        /// navigation and cleared in Cleanup.
        /// </summary>
        private List<ReviseRescheduleHistory> _reviseRescheduleHistory;
        /// <summary>
        /// Jobs whose CanReschedule is false; they are kept out of AssociatedJobs and are only
        /// reachable through the excluded-jobs command, whose CanExecute depends on this list being
        /// non-empty.
        /// </summary>
        private List<RescheduleMappedWODetail> _excludedAssociatedJobs;
        private string _intervalTypeId;
        private int? _intervalValue;
        /// <summary>
        /// Work order chosen by the caller; SetAssociatedJobs selects its row and sorts it up with
        /// the other already-saved jobs.
        /// </summary>
        private string _selectedWorkOrderId;
        private int _maxExtensionMonths;
        private int _maxExtensionPercentage;
        /// <summary>
        /// False while SetAssociatedJobs rebuilds the rows, so the selections it makes through
        /// OnJobSelected do not mark the step dirty; set to true only at the end of a load.
        /// </summary>
        private bool _isloaded = false;
        /// <summary>
        /// Starts at 1 and keeps that value unless the constructor finds a positive global limit
        /// for the job's interval type.
        /// </summary>
        private int _maxResheduleCount = 1;
        private ComponentSearchResponseViewModel _componentDetails;
        private WorkOrderRescheduleHeaderDetailViewModel _headerDetails;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        /// <summary>
        /// Rows shown in the step; replaced as a whole on each load, so handlers hold onto the
        /// collection only through this property.
        /// </summary>
        private SpecialisedObservableCollection<RescheduleMappedWODetailViewModel> _associatedJobs;
        private bool _isSelectAllComponents;
        private RescheduleActualDetailsViewModel _actualDetails;
        private GuidanceDocumentDetailViewModel _guidanceDocumentDetail;
        #endregion

        #region Properties 

        public ComponentSearchResponseViewModel ComponentDetails
        {
            get => _componentDetails;
            set => Set(() => ComponentDetails, ref _componentDetails, value);
        }

        public WorkOrderRescheduleHeaderDetailViewModel HeaderDetails
        {
            get => _headerDetails;
            set => Set(() => HeaderDetails, ref _headerDetails, value);
        }
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get => _componentHierarchy;
            set => Set(() => ComponentHierarchy, ref _componentHierarchy, value);
        }

        public SpecialisedObservableCollection<RescheduleMappedWODetailViewModel> AssociatedJobs
        {
            get => _associatedJobs;
            set => Set(() => AssociatedJobs, ref _associatedJobs, value);
        }

        /// <summary>
        /// Bulk selection toggle; the setter reaches OnIsSelectAllComponentsChanged only when Set
        /// reports a real change, so assigning the same value does not touch the rows.
        /// </summary>
        public bool IsSelectAllComponents
        {
            get => _isSelectAllComponents;
            set
            {
                if (Set(() => IsSelectAllComponents, ref _isSelectAllComponents, value))
                {
                    OnIsSelectAllComponentsChanged();
                }
            }
        }

        public RescheduleActualDetailsViewModel ActualDetails
        {
            get => _actualDetails;
            set => Set(() => ActualDetails, ref _actualDetails, value);
        }

        public GuidanceDocumentDetailViewModel GuidanceDocumentDetail
        {
            get => _guidanceDocumentDetail;
            set => Set(() => GuidanceDocumentDetail, ref _guidanceDocumentDetail, value);
        }

        #endregion

        #region Commands

        private RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }

        private RelayCommand _navigateReviseHistoryCommand;
        public RelayCommand NavigateReviseHistoryCommand
        {
            get
            {
                return _navigateReviseHistoryCommand ?? (_navigateReviseHistoryCommand = new RelayCommand(NavigateReviseHistory));
            }
        }

        private RelayCommand _navigateViewExcludedJobCommand;
        public RelayCommand NavigateViewExcludedJobCommand
        {
            get
            {
                // Created once and cached; it is disabled until the excluded list has items, and
                // GetStepDetails re-queries CanExecute after the load because the list is filled
                // later.
                return _navigateViewExcludedJobCommand ?? (_navigateViewExcludedJobCommand = new RelayCommand(NavigateViewExcludedJob, CanNavigateViewExcludedJob));
            }
        }

        private RelayCommand _showMOCProcessFlowCommand;
        public RelayCommand ShowMOCProcessFlowCommand
        {
            get { return _showMOCProcessFlowCommand ?? (_showMOCProcessFlowCommand = new RelayCommand(ShowMOCProcessFlow, CanShowMOCProcessFlow)); }
        }

        #endregion

        #region Constructors 

        /// <summary>
        /// Order matters here: parameters are copied first so the interval type and vessel are
        /// known, the callbacks are hooked before loading, and the load runs last.
        /// </summary>
        public RescheduleDetailWizardStepViewModel(INavigationContext context, RescheduleWorkOrderDetailViewModel sharedData, Action raiseCommandChangesAction, RescheduleWorkOrderParameters parameters, List<RescheduleMappedWODetail> jobs)
            : base(context, "Reschedule Request", raiseCommandChangesAction, sharedData)
        {
            ExtractParameters(parameters);

            // Each callback replaces any earlier delegate on the shared data, so only the most
            // recently built step receives due date and extension changes.
            if (SharedData != null)
            {
                SharedData.PropertyChanged += SharedData_PropertyChanged;

                SharedData.RequestedDueDateChangedAction = OnRequestedDueDateChanged;

                SharedData.NewDueDateChangedAction = OnNewDueDateChanged;

                SharedData.ExtendedByChangedAction = OnExtendedByChangedChanged;

                SharedData.ApprovedExtendedByChangedAction = OnApprovedExtendedByChangedChanged;

                // Counter-based work orders always start with counter interval extension turned
                // on.
                if (SharedData.IsCounterBased)
                {
                    SharedData.ExtendCounterInterval = true;
                }

            }
            // Picks the reschedule limit by interval type: hour and running-hour types use the
            // counter limit, calendar and direct day types use the months limit. A setting of 0 or
            // below leaves the default; for example, with CounterWorkOrderRescheduleMaxLimit = 3
            // and a running-hours job the limit becomes 3, with 0 it stays 1.
            if (!string.IsNullOrWhiteSpace(_intervalTypeId) && VMService.ModuleService != null && VMService.ModuleService.GlobalSettings != null)
            {
                if (_intervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.CUMULATIVE_HOURS) || _intervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.DIRECT_HOURS) || _intervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.RunningHours))
                {
                    _maxResheduleCount = (VMService.ModuleService.GlobalSettings.CounterWorkOrderRescheduleMaxLimit > 0 ? VMService.ModuleService.GlobalSettings.CounterWorkOrderRescheduleMaxLimit : _maxResheduleCount);
                }
                else if (_intervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.DIRECT_DAYS) || _intervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.CALENDAR_DAYS))
                {
                    _maxResheduleCount = (VMService.ModuleService.GlobalSettings.PMWORescheduleMaxIntervalValueMonths > 0 ? VMService.ModuleService.GlobalSettings.PMWORescheduleMaxIntervalValueMonths : _maxResheduleCount);
                }

            }

            // The load is started but not awaited, so the constructor returns before
            // AssociatedJobs exists and bindings see it appear when the task sets the property.
            Task init = GetStepDetails(jobs);
        }

        /// <summary>
        /// Design-time constructor: no shared data, parameters or jobs, so no callbacks are hooked
        /// and nothing is loaded.
        /// </summary>
        public RescheduleDetailWizardStepViewModel()
        : base(Framework.Common.Services.Default.NavigationContext.DesignContext(), "Reschedule Request")
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clears the collection's own dirty state and then every row's, before the base step
        /// clears its flag.
        /// </summary>
        public override void ClearStepIsDirty()
        {
            if (AssociatedJobs != null)
            {
                AssociatedJobs.ClearIsDirty();
                if (AssociatedJobs.Any())
                {
                    AssociatedJobs.ToList().ForEach(x => x.ClearIsDirty());
                }
            }

            base.ClearStepIsDirty();
        }

        /// <summary>
        /// Moving forward only syncs the rows into the shared entity; validation is run separately
        /// through Validate.
        /// </summary>
        public override void GoNext()
        {
            UpdateSharedObject();
        }

        /// <summary>
        /// Returns false if any check fails; the docking check raises its own alert and the rest
        /// are combined afterwards.
        /// </summary>
        public override bool Validate()
        {
            var isValid = true;
            // For the planned or emergency docking reasons a drydock period must be chosen;
            // otherwise the user is alerted and the step fails even if everything else is valid.
            if (!string.IsNullOrWhiteSpace(SharedData.PwrId) && (SharedData.PwrId == EnumsHelper.GetKeyValue(PPMWorkOrderReason.PLANNED_DOCKING) || SharedData.PwrId == EnumsHelper.GetKeyValue(PPMWorkOrderReason.EMERGENCY_DOCKING)) && SharedData.DrydockDetail == null)
            {
                string rescheduleReasonDesc = null;
                WorkOrderReasonDetail reason = SharedData.ReasonsList.FirstOrDefault(x => x.PwrId == SharedData.PwrId);
                if (reason != null)
                {
                    rescheduleReasonDesc = reason.PwrDescription;
                }
                // The reason description fills both placeholders; if no matching reason is in
                // ReasonsList it stays null and formats as empty text.
                string textMsgStatic = "Since the reschedule reason is {0} for extending the due date, it is mandatory to select the {1} period from the link or add the new entry under Vessel Details (Survey and Services).";
                VMService.DialogService.Alert(string.Format(textMsgStatic, rescheduleReasonDesc, rescheduleReasonDesc));
                isValid = false;
            }
            // The && chain stops at the first failure, so SharedData.Validate and the row checks
            // are skipped once base validation fails; &= keeps an earlier docking failure in
            // place.
            isValid &= base.Validate() && SharedData != null && SharedData.Validate() && ValidateAssociatedJobs();
            return isValid;
        }

        /// <summary>
        /// Copies everything from the navigation parameters; with null parameters every field keeps
        /// its default, leaving the interval type empty and the limits at 0.
        /// </summary>
        private void ExtractParameters(RescheduleWorkOrderParameters parameters)
        {
            if (parameters != null)
            {
                ComponentDetails = parameters.ComponentDetails;
                HeaderDetails = parameters.HeaderDetails;
                VesselHeaderDetail = parameters.VesselHeaderDetail;
                ComponentHierarchy = parameters.ComponentHierarchy;
                _intervalTypeId = parameters.IntervalTypeId;
                _intervalValue = parameters.IntervalValue;
                _reviseRescheduleHistory = parameters.ReviseRescheduleHistory;
                _selectedWorkOrderId = parameters.SelectedWorkOrderId;
                _maxExtensionMonths = parameters.MaxExtensionMonths;
                _maxExtensionPercentage = parameters.MaxExtensionPercentage;
                ActualDetails = parameters.ActualWorkOrderDetails;
            }
        }

        /// <summary>
        /// Syncs the rows into SharedData.Entity.WorkOrdersToReschedule by first flagging every
        /// entry deleted and then reviving only those the rows still match, so anything not revived
        /// stays flagged.
        /// </summary>
        public void UpdateSharedObject()
        {
            if (SharedData != null && SharedData.Entity != null)
            {
                // Creates the list on first use so later lookups and adds never meet null.
                if (SharedData.Entity.WorkOrdersToReschedule == null)
                {
                    SharedData.Entity.WorkOrdersToReschedule = new List<RescheduleMappedWODetail>();
                }
                if (SharedData.Entity.WorkOrdersToReschedule != null && SharedData.Entity.WorkOrdersToReschedule.Any())
                {
                    SharedData.Entity.WorkOrdersToReschedule.ForEach(x => x.IsDeleted = true);
                }
                // In a reschedule request only selected rows count; if none is selected, the loop
                // is skipped and every existing entry stays flagged deleted.
                if (SharedData.IsRescheduleRequest)
                {
                    if (AssociatedJobs != null && AssociatedJobs.Any(x => x.IsSelected))
                    {
                        foreach (var item in AssociatedJobs)
                        {
                            RescheduleMappedWODetail entity = SharedData.Entity.WorkOrdersToReschedule.FirstOrDefault(x => x.PwoId == item.PwoId);
                            // A selected row either refreshes its existing entry with the
                            // extension and requested date, or adds the row's own Entity to the
                            // list when none exists yet.
                            if (item.IsSelected)
                            {
                                if (entity != null)
                                {
                                    entity.ExtendedBy = item.ExtendedBy;
                                    entity.RequestedDueDate = item.RequestedDueDate;
                                    entity.IsDeleted = false;
                                }
                                else
                                {
                                    SharedData.Entity.WorkOrdersToReschedule.Add(item.Entity);
                                }
                            }
                            else
                            {
                                // An unselected row's entry that already has a PorId stays in the
                                // list flagged deleted; one without PorId is removed from the list
                                // outright.
                                if (entity != null)
                                {
                                    if (!string.IsNullOrWhiteSpace(entity.PorId))
                                    {
                                        entity.IsDeleted = true;
                                    }
                                    else
                                    {
                                        SharedData.Entity.WorkOrdersToReschedule.Remove(entity);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Outside a reschedule request every row is synced, but only into entries that
                    // already exist: their rescheduled interval and new due date are copied and
                    // they are undeleted, and rows without an entry are not added.
                    if (AssociatedJobs != null && AssociatedJobs.Any())
                    {
                        foreach (var item in AssociatedJobs)
                        {
                            RescheduleMappedWODetail entity = SharedData.Entity.WorkOrdersToReschedule.FirstOrDefault(x => x.PwoId == item.PwoId);
                            if (entity != null)
                            {
                                entity.RescheduledInterval = item.RescheduledInterval;
                                entity.NewDueDate = item.NewDueDate;
                                entity.IsDeleted = false;
                            }
                        }
                    }
                }
                // Set when any row is critical, whether or not it is selected; false when there
                // are no rows.
                SharedData.GetCriticalRA = AssociatedJobs != null && AssociatedJobs.Any(x => x.Iscritical);
            }
        }

        #endregion

        #region Interactions

        /// <summary>
        /// Enables the excluded-jobs command only when the load put at least one job in the
        /// excluded list.
        /// </summary>
        private bool CanNavigateViewExcludedJob()
        {
            return _excludedAssociatedJobs != null && _excludedAssociatedJobs.Any();
        }

        /// <summary>
        /// Repeats the CanExecute check so a direct call with an empty list does nothing.
        /// </summary>
        private void NavigateViewExcludedJob()
        {
            if (CanNavigateViewExcludedJob())
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewAssociatedJobs(NavigationContext, GetRescheduleParameters());
            }
        }

        /// <summary>
        /// Builds the navigation payload: the excluded jobs under "SimultaneousJobsList" and the
        /// vessel id, which is null when no vessel header was passed.
        /// </summary>
        private Dictionary<string, object> GetRescheduleParameters()
        {
            var parameters = new Dictionary<string, object>();
            parameters.Add("SimultaneousJobsList", _excludedAssociatedJobs);
            parameters.Add("VesselId", _vesselHeaderDetail?.VesselId);
            return parameters;
        }

        private void NavigateReviseHistory()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateRevisitRescheduleHistory(NavigationContext, _reviseRescheduleHistory);
        }

        /// <summary>
        /// Opens the component's detail only when a vessel is known; the component id may be null
        /// if no component details were passed.
        /// </summary>
        private void NavigateComponentDetail()
        {
            if (GetSelectedVessel() != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, ComponentDetails?.ComponentId, ID, GetSelectedVessel(), null, true, false, false, null);
            }
        }
        /// <summary>
        /// Wraps the header's vessel as a vessel menu item; a new instance is built on each call,
        /// and null is returned when there is no vessel detail.
        /// </summary>
        private UserMenuItem GetSelectedVessel()
        {
            if (_vesselHeaderDetail?.VesselDetail != null)
            {
                return new UserMenuItem()
                {
                    DisplayText = _vesselHeaderDetail.VesselDetail.Name,
                    Identifier = _vesselHeaderDetail.VesselDetail.Id,
                    UserMenuItemType = UserMenuItemType.Vessel,
                };
            }
            return null;
        }

        #endregion

        #region Events 

        void SharedData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
        }

        /// <summary>
        /// Pushes the select-all value to every row; rows call back through OnJobSelected, which
        /// recomputes the flag from their actual states.
        /// </summary>
        void OnIsSelectAllComponentsChanged()
        {
            if (AssociatedJobs != null && AssociatedJobs.Any())
            {
                AssociatedJobs.ToList().ForEach(component => component.UpdateComponentSelection(_isSelectAllComponents));
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs the step's asynchronous load: reasons first, then the rows, then a refresh of
        /// command states.
        /// </summary>
        private async Task GetStepDetails(List<RescheduleMappedWODetail> jobs)
        {
            // Reasons are loaded before the rows so a saved reason can be reapplied and Validate
            // can later look up its description.
            await SharedData.GetWorkOrderReasons();
            // An existing request with a stored reason reapplies that reason so dependent shared
            // values are set before the rows read them.
            if (!string.IsNullOrWhiteSpace(SharedData.PorId) && !string.IsNullOrWhiteSpace(SharedData.PwrId))
            {
                await SharedData.OnRescheduleReasonChangedAsync(SharedData.SelectedReason);
            }

            SetAssociatedJobs(jobs);

            // The command only exists once the view has read it; if it has not, its first read
            // will evaluate CanExecute anyway.
            if (_navigateViewExcludedJobCommand != null)
            {
                _navigateViewExcludedJobCommand.RaiseCanExecuteChanged();
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Builds AssociatedJobs according to the mode: a viewed request shows its saved entries,
        /// an editable request shows the reschedulable passed-in jobs, and any other mode shows
        /// only the saved entries with their approved values. Then it applies selections and copies
        /// the shared extension values to every row.
        /// </summary>
        private void SetAssociatedJobs(List<RescheduleMappedWODetail> jobs)
        {
            // Blocks dirty marking while the rows are built and preselected.
            _isloaded = false;
            if (SharedData != null && SharedData.IsRescheduleRequest)
            {
                // View mode shows exactly the saved entries and ignores the passed-in jobs.
                if (SharedData.IsViewMode)
                {
                    if (SharedData != null && SharedData.Entity != null && SharedData.Entity.WorkOrdersToReschedule != null && SharedData.Entity.WorkOrdersToReschedule.Any())
                    {
                        AssociatedJobs = new SpecialisedObservableCollection<RescheduleMappedWODetailViewModel>(NavigationContext, SharedData.Entity.WorkOrdersToReschedule.Select(x => new RescheduleMappedWODetailViewModel(x, NavigationContext, false)
                        {
                            OnSelected = OnJobSelected,
                            VesselId = _vesselHeaderDetail?.VesselId
                        }));
                    }
                    else
                    {
                        AssociatedJobs = new SpecialisedObservableCollection<RescheduleMappedWODetailViewModel>(NavigationContext);
                    }
                }
                else
                {
                    // pwoIds collects the ids already saved plus the chosen work order, and pwoId
                    // is the header's work order; both stay null when no jobs were passed.
                    List<RescheduleMappedWODetailViewModel> rescheduleJobs = null;
                    List<string> pwoIds = null;
                    string pwoId = null;
                    if (jobs != null && jobs.Any())
                    {
                        pwoIds = new List<string>();
                        if (SharedData.Entity != null && SharedData.Entity.WorkOrdersToReschedule != null && SharedData.Entity.WorkOrdersToReschedule.Any())
                        {
                            pwoIds.AddRange(SharedData.Entity.WorkOrdersToReschedule.Select(x => x.PwoId).ToList());
                        }
                        // Adds the chosen work order only once, so it does not appear twice if it
                        // is already saved.
                        if (!string.IsNullOrWhiteSpace(_selectedWorkOrderId) && pwoIds != null && !pwoIds.Contains(_selectedWorkOrderId))
                        {
                            pwoIds.Add(_selectedWorkOrderId);
                        }
                        if (HeaderDetails != null && !string.IsNullOrWhiteSpace(HeaderDetails.PwoId))
                        {
                            pwoId = HeaderDetails.PwoId;
                        }
                        if (_excludedAssociatedJobs == null)
                        {
                            _excludedAssociatedJobs = new List<RescheduleMappedWODetail>();
                        }
                        // A shared extension and requested interval, when both are present, are
                        // stamped onto every passed-in job before it is split, so excluded jobs
                        // carry them too.
                        if (SharedData.ExtendedBy.HasValue && SharedData.RequestedInterval.HasValue)
                        {
                            jobs.ForEach(x =>
                            {
                                x.ExtendedBy = SharedData.ExtendedBy;
                                x.RequestedInterval = SharedData.RequestedInterval;
                            });
                        }
                        // Cleared before refilling, so a reload does not keep excluded jobs from
                        // an earlier run.
                        _excludedAssociatedJobs.Clear();
                        _excludedAssociatedJobs.AddRange(jobs.Where(x => !x.CanReschedule));
                        rescheduleJobs = jobs.Where(x => x.CanReschedule).Select(x => new RescheduleMappedWODetailViewModel(x, NavigationContext, false)
                        {
                            OnSelected = OnJobSelected,
                            VesselId = _vesselHeaderDetail?.VesselId
                        }).ToList();
                    }
                    else
                    {
                        rescheduleJobs = new List<RescheduleMappedWODetailViewModel>();
                    }
                    // A rejected request also shows its saved entries, appended after the
                    // passed-in jobs, with intervals reset from the shared values and approved
                    // dates recalculated.
                    if (SharedData.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Rejected))
                    {
                        if (SharedData != null && SharedData.Entity != null && SharedData.Entity.WorkOrdersToReschedule != null && SharedData.Entity.WorkOrdersToReschedule.Any())
                        {
                            var ojs = SharedData.Entity.WorkOrdersToReschedule.ToList();
                            if (ojs == null)
                            {
                                ojs = new List<RescheduleMappedWODetail>();
                            }
                            ojs.ForEach(x =>
                            {
                                if (SharedData.IsCounterBased)
                                {
                                    x.RescheduledInterval = SharedData.RescheduledInterval;
                                }
                                else
                                {
                                    // For date-based jobs the shared ExtendedBy becomes both the
                                    // requested and the rescheduled interval; counter jobs take
                                    // only the shared rescheduled interval.
                                    x.RequestedInterval = x.RescheduledInterval = SharedData.ExtendedBy;
                                }
                            });
                            rescheduleJobs.AddRange(ojs.Select(x => new RescheduleMappedWODetailViewModel(x, NavigationContext, false)
                            {
                                OnSelected = OnJobSelected,
                                VesselId = _vesselHeaderDetail?.VesselId
                            }));
                            SetMaximumExtensionValues();
                            rescheduleJobs.ForEach(x =>
                            {
                                x.UpdateApprovedIntervalAndDate(x.RescheduledInterval);
                                x.SetStartMarkDirty();
                            });
                        }
                    }
                    if (rescheduleJobs != null && rescheduleJobs.Any())
                    {
                        // Sorts the header's work order first, then the saved or chosen ones, then
                        // the rest; descending order on a bool puts true ahead of false. For
                        // header H, saved S and other O the order is H, S, O. With no jobs passed
                        // pwoId is null, so the check stops before touching the null pwoIds.
                        AssociatedJobs = new SpecialisedObservableCollection<RescheduleMappedWODetailViewModel>(NavigationContext, rescheduleJobs.OrderByDescending(z => z.PwoId == pwoId).ThenByDescending(p => (!string.IsNullOrWhiteSpace(pwoId) && pwoIds.Contains(p.PwoId))));
                    }
                    else
                    {
                        AssociatedJobs = new SpecialisedObservableCollection<RescheduleMappedWODetailViewModel>(NavigationContext);
                    }
                }
                // Preselection runs in three passes: the header's job, the chosen job, then every
                // saved entry.
                if (AssociatedJobs != null && AssociatedJobs.Any())
                {
                    // The header's job is selected and, in a request, locked; if it has an
                    // extension but no requested date yet, its date is calculated from ExtendedBy.
                    if (HeaderDetails != null && !string.IsNullOrWhiteSpace(HeaderDetails.PwoId))
                    {
                        RescheduleMappedWODetailViewModel selectedJob = AssociatedJobs.FirstOrDefault(component => component.PwoId == HeaderDetails.PwoId);
                        if (selectedJob != null)
                        {
                            selectedJob.SelectComponent();
                            if (SharedData.IsRescheduleRequest && !selectedJob.RequestedDueDate.HasValue && selectedJob.ExtendedBy.HasValue)
                            {
                                selectedJob.UpdateIntervalAndDate(selectedJob.ExtendedBy);
                            }
                            if (SharedData.IsRescheduleRequest)
                            {
                                selectedJob.IsEnabled = false;
                            }
                        }
                    }
                    // The chosen job is selected but stays editable; its missing date is
                    // calculated from RequestedInterval rather than ExtendedBy.
                    if (!string.IsNullOrWhiteSpace(_selectedWorkOrderId))
                    {
                        RescheduleMappedWODetailViewModel selectedJob = AssociatedJobs.FirstOrDefault(component => component.PwoId == _selectedWorkOrderId);
                        if (selectedJob != null)
                        {
                            selectedJob.SelectComponent();
                            if (SharedData.IsRescheduleRequest && !selectedJob.RequestedDueDate.HasValue && selectedJob.ExtendedBy.HasValue)
                            {
                                selectedJob.UpdateIntervalAndDate(selectedJob.RequestedInterval);
                            }
                        }
                    }
                    // Every job already saved with the request is shown as selected again.
                    if (SharedData != null && SharedData.Entity != null && SharedData.Entity.WorkOrdersToReschedule != null && SharedData.Entity.WorkOrdersToReschedule.Any())
                    {
                        foreach (RescheduleMappedWODetail item in SharedData.Entity.WorkOrdersToReschedule)
                        {
                            RescheduleMappedWODetailViewModel selectedJob = AssociatedJobs.FirstOrDefault(component => component.PwoId == item.PwoId);
                            if (selectedJob != null)
                            {
                                selectedJob.SelectComponent();
                            }
                        }
                    }
                    // Rows are disabled in view mode and told the mode; SetStartMarkDirty is
                    // called once their values are set.
                    AssociatedJobs.ToList().ForEach(x =>
                    {
                        if (SharedData.IsViewMode)
                        {
                            x.IsEnabled = false;
                        }
                        x.IsRescheduleRequest = SharedData.IsRescheduleRequest;
                        x.SetStartMarkDirty();
                    });
                }
            }
            else
            {
                // Outside a reschedule request the passed-in jobs are replaced by the saved
                // entries, with intervals set from the shared values as in the rejected case.
                if (SharedData != null && SharedData.Entity != null && SharedData.Entity.WorkOrdersToReschedule != null && SharedData.Entity.WorkOrdersToReschedule.Any())
                {
                    jobs = SharedData.Entity.WorkOrdersToReschedule.ToList();
                    if (jobs == null)
                    {
                        jobs = new List<RescheduleMappedWODetail>();
                    }
                    jobs.ForEach(x =>
                    {
                        if (SharedData.IsCounterBased)
                        {
                            x.RescheduledInterval = SharedData.RescheduledInterval;
                        }
                        else
                        {
                            x.RequestedInterval = x.RescheduledInterval = SharedData.ExtendedBy;
                        }
                    });
                    AssociatedJobs = new SpecialisedObservableCollection<RescheduleMappedWODetailViewModel>(NavigationContext, jobs.Select(x => new RescheduleMappedWODetailViewModel(x, NavigationContext, false)
                    {
                        OnSelected = OnJobSelected,
                        VesselId = _vesselHeaderDetail?.VesselId
                    }));
                    SetMaximumExtensionValues();
                    AssociatedJobs.ToList().ForEach(x =>
                    {
                        x.IsRescheduleRequest = SharedData.IsRescheduleRequest;
                        x.UpdateApprovedIntervalAndDate(x.RescheduledInterval);
                        x.SetStartMarkDirty();
                    });
                }
                else
                {
                    AssociatedJobs = new SpecialisedObservableCollection<RescheduleMappedWODetailViewModel>(NavigationContext);
                }
            }
            // The select-all flag is recomputed and the shared extension values are pushed to
            // whatever rows now exist before dirty marking is turned back on.
            CheckIsSelectAllComponents();
            SetMaximumExtensionValues();
            _isloaded = true;
        }

        /// <summary>
        /// Copies the shared extension settings, due dates and the month and percentage limits to
        /// every row and refreshes its info labels. It reads the backing field, so it acts on the
        /// collection currently assigned and does nothing when there are no rows.
        /// </summary>
        private void SetMaximumExtensionValues()
        {
            if (_associatedJobs != null && _associatedJobs.Any())
            {
                _associatedJobs.ToList().ForEach(job =>
                {
                    job.ExtendCounterInterval = SharedData.ExtendCounterInterval;
                    job.SetNewDueDateDirectly = SharedData.SetNewDueDateDirectly;
                    job.SelectedRequestedDueDate = SharedData.RequestedDueDate;
                    job.SelectedNewDueDate = SharedData.NewDueDate;
                    job.ExtendedBy = SharedData.ExtendedBy;
                    job.MaximumExtensionMonth = _maxExtensionMonths;
                    job.MaximumExtensionPercentage = _maxExtensionPercentage;
                    job.SetLabelsForInfoIcon();
                    // Only selected rows in a reschedule request recalculate their requested date;
                    // unselected rows keep theirs.
                    if (job.IsSelected && SharedData != null && SharedData.IsRescheduleRequest)
                    {
                        job.UpdateRequestedDate();
                    }
                });
            }
        }
        /// <summary>
        /// Row selection callback: marks the step dirty only after loading has finished, then
        /// refreshes the select-all flag and the wizard's command states.
        /// </summary>
        private void OnJobSelected()
        {
            if (_isloaded)
            {
                AddIsDirty();
            }
            CheckIsSelectAllComponents();
            RaiseCommandChanges();
        }
        /// <summary>
        /// Sets the flag to true only when every row is selected. It writes the backing field and
        /// raises the change itself, so the setter's push to all rows does not run and a single
        /// deselection does not clear every row. With no rows the flag is left as it is.
        /// </summary>
        private void CheckIsSelectAllComponents()
        {
            if (AssociatedJobs != null && AssociatedJobs.Any())
            {
                _isSelectAllComponents = AssociatedJobs.ToList().All(component => component.IsSelected);
                this.RaisePropertyChanged(() => IsSelectAllComponents);
            }
        }

        private bool CanShowMOCProcessFlow()
        {
            return true;
        }

        /// <summary>
        /// Creates the guidance document view once; later calls do nothing while it is set, and
        /// Cleanup clears it.
        /// </summary>
        private void ShowMOCProcessFlow()
        {
            if (GuidanceDocumentDetail == null)
            {
                GuidanceDocumentDetail = new GuidanceDocumentDetailViewModel(NavigationContext, new AttachmentParameters
                {
                    DocumentSubModule = SubModule.WO_RESCHEDULE_START,
                    Category = DocumentCategory.DEFAULT_DOCUMENTS,
                    SourceId = EnumsHelper.GetKeyValue(DocumentCategoryType.WORK_ORDER_RESCHEDULE),
                    DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.WORK_ORDER_RESCHEDULE),
                    EtxId = "GLAS00000129"
                });
            }
        }

        /// <summary>
        /// Validates the rows unless in view mode: only selected rows in a reschedule request,
        /// every row otherwise; with no rows the result is true.
        /// </summary>
        bool ValidateAssociatedJobs()
        {
            bool isValid = true;

            if (SharedData != null && !SharedData.IsViewMode && AssociatedJobs != null && AssociatedJobs.Any())
            {
                if (SharedData.IsRescheduleRequest)
                {
                    var item = AssociatedJobs.Where(x => x.IsSelected).ToList();
                    item.ForEach(x =>
                    {
                        // The non-short-circuit & runs Validate on every row even after one has
                        // failed.
                        isValid = x.Validate() & isValid;
                    });
                }
                else
                {
                    var item = AssociatedJobs.ToList();
                    item.ForEach(x =>
                    {
                        isValid = x.Validate() & isValid;
                    });
                }
            }

            return isValid;
        }
        /// <summary>
        /// Requested due date and ExtendedBy changes both go to the requested-date update; new due
        /// date and approved extension changes go to the approved-date update.
        /// </summary>
        private void OnRequestedDueDateChanged()
        {
            SetAssociatedJobsRequestedDueDate();
        }

        private void OnNewDueDateChanged()
        {
            SetAssociatedJobsApprovedDueDate();
        }

        private void OnExtendedByChangedChanged()
        {
            SetAssociatedJobsRequestedDueDate();
        }

        private void OnApprovedExtendedByChangedChanged()
        {
            SetAssociatedJobsApprovedDueDate();
        }

        /// <summary>
        /// Pushes the shared request values, including the drydock end date when a drydock is
        /// chosen, to every row, selected or not, and recalculates each row's requested interval
        /// and date.
        /// </summary>
        private void SetAssociatedJobsRequestedDueDate()
        {
            if (AssociatedJobs != null && AssociatedJobs.Any())
            {
                AssociatedJobs.ToList().ForEach(y =>
                {
                    y.ExtendCounterInterval = SharedData.ExtendCounterInterval;
                    y.SetNewDueDateDirectly = SharedData.SetNewDueDateDirectly;
                    y.DrydockEndDate = SharedData.DrydockDetail?.EstimatedEndDate;
                    y.SelectedRequestedDueDate = SharedData.RequestedDueDate;
                    y.SelectedNewDueDate = SharedData.NewDueDate;
                    y.ExtendedBy = SharedData.ExtendedBy;
                    // The row recalculates from the shared RequestedInterval after its inputs
                    // above are set, so these assignments must come first.
                    y.UpdateIntervalAndDate(SharedData.RequestedInterval);
                });
            }
        }

        /// <summary>
        /// Counterpart for the approved side: copies the approved extension and recalculates each
        /// row from the shared RescheduledInterval.
        /// </summary>
        private void SetAssociatedJobsApprovedDueDate()
        {
            if (AssociatedJobs != null && AssociatedJobs.Any())
            {
                AssociatedJobs.ToList().ForEach(y =>
                {
                    y.ExtendCounterInterval = SharedData.ExtendCounterInterval;
                    y.SetNewDueDateDirectly = SharedData.SetNewDueDateDirectly;
                    y.DrydockEndDate = SharedData.DrydockDetail?.EstimatedEndDate;
                    y.SelectedRequestedDueDate = SharedData.RequestedDueDate;
                    y.SelectedNewDueDate = SharedData.NewDueDate;
                    y.ApproverExtendByDays = SharedData.ApprovedExtendedBy;
                    y.UpdateApprovedIntervalAndDate(SharedData.RescheduledInterval);
                });
            }
        }
        /// <summary>
        /// Cleans up and releases each owned child view model and list; null checks make a second
        /// call harmless.
        /// </summary>
        public override void Cleanup()
        {
            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }
            if (_headerDetails != null)
            {
                _headerDetails.Cleanup();
                _headerDetails = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_componentHierarchy != null)
            {
                if (_componentHierarchy.Any())
                {
                    _componentHierarchy.ForEach(x => x.Cleanup());
                }
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }
            if (_associatedJobs != null)
            {
                _associatedJobs.Cleanup();
                _associatedJobs = null;
            }

            if (_reviseRescheduleHistory != null)
            {
                _reviseRescheduleHistory.Clear();
                _reviseRescheduleHistory = null;
            }
            if (_actualDetails != null)
            {
                _actualDetails.Cleanup();
                _actualDetails = null;
            }
            // Unsubscribes the handler added in the constructor; the four callback delegates stay
            // assigned on the shared data.
            if (SharedData != null)
            {
                SharedData.PropertyChanged -= SharedData_PropertyChanged;
            }

            if (GuidanceDocumentDetail != null)
            {
                GuidanceDocumentDetail.Cleanup();
                GuidanceDocumentDetail = null;
            }

            // Clearing the cached commands makes any later read of a command property create a
            // fresh one.
            _navigateComponentDetailCommand = null;
            _navigateReviseHistoryCommand = null;
            _navigateViewExcludedJobCommand = null;
            _showMOCProcessFlowCommand = null;
            base.Cleanup();
        }
        #endregion

    }
}

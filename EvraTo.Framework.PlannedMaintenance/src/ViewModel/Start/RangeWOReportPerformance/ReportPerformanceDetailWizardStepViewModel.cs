/*
 * Backs the details step of a wizard that reschedules a range of planned-maintenance work orders,
 * showing the work orders linked to the chosen one as selectable job rows. The constructor copies
 * the incoming parameters into properties and fields, hooks four callbacks on the shared wizard
 * data, picks a reschedule limit from global settings and starts an asynchronous load that fetches
 * reasons and builds AssociatedJobs. Later edits to requested or approved due dates and extensions
 * on the shared data are pushed into every job view model, while job selections flow back through
 * OnJobSelected to the select-all flag and dirty tracking. Validate checks the chosen reason, the
 * shared data and the jobs, and GoNext writes the selections back into the shared entity's
 * WorkOrdersToReschedule list. Cleanup tears down the child view models and unhooks the
 * PropertyChanged handler.
 */
using GalaSoft.MvvmLight.Command;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Documents;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrderReschedule;
using EvraTo.Framework.Resource.Properties;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RangeWOReportPerformance
{
    /// <summary>
    /// Step with index 1 of the wizard; SharedData is the range detail view model shared by the
    /// steps.
    /// </summary>
    public class ReportPerformanceDetailWizardStepViewModel : WizardStepViewModel<ReportPerformanceRangeWODetailViewModel>
    {
        #region PrivateMembers

        /// <summary>
        /// Handed unchanged to the revise-history navigation; cleared and dropped in Cleanup.
        /// </summary>
        private List<ReviseRescheduleHistory> _reviseRescheduleHistory;
        /// <summary>
        /// Jobs whose CanReschedule is false; rebuilt on each edit-mode load in SetAssociatedJobs
        /// and shown only through the excluded-jobs navigation, so they never appear in
        /// AssociatedJobs.
        /// </summary>
        private List<RescheduleMappedWODetail> _excludedAssociatedJobs;
        /// <summary>
        /// Compared against JobIntervalType keys in the constructor to decide which global setting
        /// supplies the reschedule limit.
        /// </summary>
        private string _intervalTypeId;
        private int? _intervalValue;

        /// <summary>
        /// Work order picked by the user before the wizard opened; it is sorted near the top and
        /// auto-selected when the job list is built.
        /// </summary>
        private string _selectedWorkOrderId;
        /// <summary>
        /// False while SetAssociatedJobs builds and selects rows, so OnSelected callbacks raised
        /// during that build do not mark the step dirty.
        /// </summary>
        private bool _isloaded = false;
        /// <summary>
        /// Replaced in the constructor only when the matching global setting is greater than zero.
        /// </summary>
        private int _maxResheduleCount = 1; // by default

        /// <summary>
        /// These two limits are copied into every job view model by SetMaximumExtensionValues; they
        /// stay 0 when no parameters are supplied.
        /// </summary>
        private int _maxExtensionMonths;
        private int _maxExtensionPercentage;

        #endregion

        #region PrivateProperties

        private ComponentSearchResponseViewModel _componentDetails;
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => this.ComponentDetails, ref _componentDetails, value); }
        }

        private WorkOrderRescheduleHeaderDetailViewModel _headerDetails;
        public WorkOrderRescheduleHeaderDetailViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set { Set(() => this.HeaderDetails, ref _headerDetails, value); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => this.VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => this.ComponentHierarchy, ref _componentHierarchy, value); }
        }

        private SpecialisedObservableCollection<ReportPerformanceMappedWODetailViewModel> _associatedJobs;
        public SpecialisedObservableCollection<ReportPerformanceMappedWODetailViewModel> AssociatedJobs
        {
            get { return _associatedJobs; }
            set { Set(() => this.AssociatedJobs, ref _associatedJobs, value); }
        }

        private bool _isSelectAllComponents;
        public bool IsSelectAllComponents
        {
            get { return _isSelectAllComponents; }
            set
            {
                // Set returns true only when the value actually changes, so setting the same value
                // again does not re-apply the selection to every job.
                if (Set(() => this.IsSelectAllComponents, ref _isSelectAllComponents, value))
                {
                    OnIsSelectAllComponentsChanged();
                }
            }
        }

        private RescheduleActualDetailsViewModel _actualDetails;

        public RescheduleActualDetailsViewModel ActualDetails
        {
            get { return _actualDetails; }
            set { Set(() => this.ActualDetails, ref _actualDetails, value); }
        }

        private GuidanceDocumentDetailViewModel _guidanceDocumentDetail;
        public GuidanceDocumentDetailViewModel GuidanceDocumentDetail
        {
            get { return _guidanceDocumentDetail; }
            set { Set(() => this.GuidanceDocumentDetail, ref _guidanceDocumentDetail, value); }
        }
        #endregion

        #region Commands

        private RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand
        {
            // Commands are created lazily on first access; Cleanup nulls the fields, so a later
            // access builds a new instance.
            get { return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail)); }
        }

        private RelayCommand _navigateReviseHistoryCommand;
        public RelayCommand NavigateReviseHistoryCommand
        {
            get { return _navigateReviseHistoryCommand ?? (_navigateReviseHistoryCommand = new RelayCommand(NavigateReviseHistory)); }
        }

        private RelayCommand _navigateViewExcludedJobCommand;
        public RelayCommand NavigateViewExcludedJobCommand
        {
            // Enabled only after GetStepDetails has filled the excluded list; until then the list
            // is null and the command reports false.
            get { return _navigateViewExcludedJobCommand ?? (_navigateViewExcludedJobCommand = new RelayCommand(NavigateViewExcludedJob, CanNavigateViewExcludedJob)); }
        }

        private RelayCommand _showMOCProcessFlowCommand;
        public RelayCommand ShowMOCProcessFlowCommand
        {
            // CanShowMOCProcessFlow always returns true, so this command is always enabled.
            get { return _showMOCProcessFlowCommand ?? (_showMOCProcessFlowCommand = new RelayCommand(ShowMOCProcessFlow, CanShowMOCProcessFlow)); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The jobs list is the candidate set of linked work orders; it is only used when the
        /// shared data is a reschedule request in edit mode.
        /// </summary>
        public ReportPerformanceDetailWizardStepViewModel(INavigationContext context,
                                   ReportPerformanceRangeWODetailViewModel sharedData,
                                   Action raiseCommandChangesAction,
                                   RescheduleWorkOrderParameters parameters,
                                   List<RescheduleMappedWODetail> jobs)
        : base(context, "Details", raiseCommandChangesAction, sharedData, 1)
        {
            ExtractParameters(parameters);

            // SharedData is null only when no shared object is passed, as in the design-time
            // constructor, so no callbacks are wired then.
            if (SharedData != null)
            {
                SharedData.PropertyChanged += SharedData_PropertyChanged;

                SharedData.RequestedDueDateChangedAction = OnRequestedDueDateChanged;
                SharedData.NewDueDateChangedAction = OnNewDueDateChanged;
                SharedData.ExtendedByChangedAction = OnExtendedByChangedChanged;
                SharedData.ApprovedExtendedByChangedAction = OnApprovedExtendedByChangedChanged;

                // Counter-based work orders start with counter-interval extension switched on;
                // SetMaximumExtensionValues later copies this flag to every job.
                if (SharedData.IsCounterBased)
                {
                    SharedData.ExtendCounterInterval = true;
                }
            }

            // Without an interval type or global settings the limit keeps its default of 1.
            if (!string.IsNullOrWhiteSpace(_intervalTypeId) && VMService.ModuleService != null && VMService.ModuleService.GlobalSettings != null)
            {
                // Counter intervals (Hours, Strokes, Utilisation) read
                // CounterWorkOrderRescheduleMaxLimit; calendar intervals (Months, Days) read
                // PMWORescheduleMaxIntervalValueMonths. For example, Hours with a limit of 3 gives
                // 3, while Days with a setting of 0 keeps 1.
                if (_intervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Hours) ||
                    _intervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Strokes) ||
                    _intervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Utilisation))
                {
                    _maxResheduleCount = VMService.ModuleService.GlobalSettings.CounterWorkOrderRescheduleMaxLimit > 0 ? VMService.ModuleService.GlobalSettings.CounterWorkOrderRescheduleMaxLimit : _maxResheduleCount;
                }
                else if (_intervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Months) ||
                         _intervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Days))
                {
                    _maxResheduleCount = VMService.ModuleService.GlobalSettings.PMWORescheduleMaxIntervalValueMonths > 0 ? VMService.ModuleService.GlobalSettings.PMWORescheduleMaxIntervalValueMonths : _maxResheduleCount;
                }
            }

            // The task is not awaited, so the constructor returns once the first await in
            // GetStepDetails yields and the job list fills in later; RaiseCommandChanges at the
            // end of that method refreshes command state.
            Task task = GetStepDetails(jobs);
        }

        /// <summary>
        /// Design-time constructor: a design navigation context and no shared data, action or step
        /// commands.
        /// </summary>
        public ReportPerformanceDetailWizardStepViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Reschedule Request", null, null, 1)
        { }

        #endregion

        #region Methods

        /// <summary>
        /// Clears the collection-level flag and then each job's own flag before the base step
        /// clears its state.
        /// </summary>
        public override void ClearStepIsDirty()
        {
            if (AssociatedJobs != null)
            {
                AssociatedJobs.ClearIsDirty();
                if (AssociatedJobs.Any()) AssociatedJobs.ToList().ForEach(x => x.ClearIsDirty());
            }

            base.ClearStepIsDirty();
        }

        /// <summary>
        /// Moving forward only copies the job rows into the shared entity; no validation happens
        /// here.
        /// </summary>
        public override void GoNext()
        {
            UpdateSharedObject();
        }

        /// <summary>
        /// In view mode nothing is checked and the step is always valid.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;

            if (!(SharedData.IsViewMode))
            {
                // A Delay or Alternate reason needs a drydock period on the shared data; without
                // one the user is alerted and the step fails, but the remaining checks still run
                // below.
                if (!string.IsNullOrWhiteSpace(SharedData.PwrId) && (SharedData.PwrId == EnumsHelper.GetKeyValue(PPMWorkOrderReason.Delay) || SharedData.PwrId == EnumsHelper.GetKeyValue(PPMWorkOrderReason.Alternate)) && SharedData.DrydockDetail == null)
                {
                    string reasonDescription = null;
                    var reason = SharedData.ReasonsList.FirstOrDefault(x => x.PwrId == SharedData.PwrId);
                    if (reason != null)
                    {
                        reasonDescription = reason.PwrDescription;
                    }

                    string message = "Since the reschedule reason is {0} for extending the due date, it is mandatory to select the {1} period from the link or add the new entry under Vessel Details (Survey and Services).";
                    VMService.DialogService.Alert(string.Format(message, reasonDescription, reasonDescription));
                    isValid = false;
                }

                // The chain short-circuits, so a failing base check skips SharedData.Validate and
                // the job checks; &= keeps an earlier false from the reason check.
                isValid &= base.Validate() && SharedData != null && SharedData.Validate() && ValidateAssociatedJobs();
            }

            return isValid;
        }

        /// <summary>
        /// Null parameters leave every property and field at its default, which makes both
        /// extension limits 0 and the header and vessel details null.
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
        /// Rebuilds the shared entity's reschedule list from the job rows: every existing entry is
        /// first flagged deleted, then matching rows clear that flag again.
        /// </summary>
        public void UpdateSharedObject()
        {
            if (SharedData != null && SharedData.Entity != null)
            {
                // Guarantees a list exists so the lookups and Add calls below never see null.
                if (SharedData.Entity.WorkOrdersToReschedule == null) SharedData.Entity.WorkOrdersToReschedule = new List<RescheduleMappedWODetail>();

                if (SharedData.Entity.WorkOrdersToReschedule != null && SharedData.Entity.WorkOrdersToReschedule.Any())
                {
                    // Flagging everything first means any entry not matched below stays marked
                    // deleted.
                    SharedData.Entity.WorkOrdersToReschedule.ForEach(x => x.IsDeleted = true);
                }

                // In a request, when no row is selected the loop is skipped entirely and every
                // existing entry stays flagged deleted.
                if (SharedData.IsRescheduleRequest)
                {
                    if (AssociatedJobs != null && AssociatedJobs.Any(x => x.IsSelected))
                    {
                        foreach (var item in AssociatedJobs)
                        {
                            var wodToReschedule = SharedData.Entity.WorkOrdersToReschedule.FirstOrDefault(x => x.PwoId == item.PwoId);
                            if (item.IsSelected)
                            {
                                if (wodToReschedule != null)
                                {
                                    wodToReschedule.ExtendedBy = item.ExtendedBy;
                                    wodToReschedule.RequestedDueDate = item.RequestedDueDate;
                                    wodToReschedule.IsDeleted = false;
                                }
                                else
                                {
                                    // A selected row with no existing entry contributes its own
                                    // entity object, not a copy built here.
                                    SharedData.Entity.WorkOrdersToReschedule.Add(item.Entity);
                                }
                            }
                            else
                            {
                                if (wodToReschedule != null)
                                {
                                    // An entry with a PorId stays in the list flagged deleted; one
                                    // without is removed outright. Example: entry A has a PorId
                                    // and B has none, both unselected: A stays flagged deleted and
                                    // B disappears from the list.
                                    if (!string.IsNullOrWhiteSpace(wodToReschedule.PorId))
                                    {
                                        wodToReschedule.IsDeleted = true;
                                    }
                                    else
                                    {
                                        SharedData.Entity.WorkOrdersToReschedule.Remove(wodToReschedule);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Outside a request only rows that already have an entry are updated with the
                    // rescheduled interval and new due date; no entries are added or removed.
                    if (AssociatedJobs != null && AssociatedJobs.Any())
                    {
                        foreach (var item in AssociatedJobs)
                        {
                            var wodToReschedule = SharedData.Entity.WorkOrdersToReschedule.FirstOrDefault(x => x.PwoId == item.PwoId);
                            if (wodToReschedule != null)
                            {
                                wodToReschedule.RescheduledInterval = item.RescheduledInterval;
                                wodToReschedule.NewDueDate = item.NewDueDate;
                                wodToReschedule.IsDeleted = false;
                            }
                        }
                    }
                }

                // True when any row is critical, whether or not it is selected.
                SharedData.GetCriticalRA = AssociatedJobs != null && AssociatedJobs.Any(x => x.Iscritical);
            }
        }

        private bool CanNavigateViewExcludedJob()
        {
            return _excludedAssociatedJobs != null && _excludedAssociatedJobs.Any();
        }

        /// <summary>
        /// Re-checks the condition because Execute can be invoked without CanExecute being
        /// consulted.
        /// </summary>
        private void NavigateViewExcludedJob()
        {
            if (CanNavigateViewExcludedJob())
            {
                var parameters = GetRescheduleParameters();
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewAssociatedJobs(NavigationContext, parameters);
            }
        }

        /// <summary>
        /// Keys are read by the associated-jobs view; VesselId is null when no vessel header was
        /// supplied.
        /// </summary>
        private Dictionary<string, object> GetRescheduleParameters()
        {
            return new Dictionary<string, object>
            {
                {"SimultaneousJobsList",_excludedAssociatedJobs},
                {"VesselId", _vesselHeaderDetail?.VesselId}
            };
        }

        private void NavigateReviseHistory()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateRevisitRescheduleHistory(NavigationContext, _reviseRescheduleHistory);
        }

        /// <summary>
        /// Does nothing when no vessel detail is present, because GetSelectedVessel then returns
        /// null.
        /// </summary>
        private void NavigateComponentDetail()
        {
            var vessel = GetSelectedVessel();

            if (vessel != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(
                    ID,
                    null,
                    ComponentDetails?.ComponentId,
                    ID,
                    vessel,
                    null,
                    true,
                    false,
                    false,
                    null);
            }
        }

        /// <summary>
        /// Builds a Machinery menu item from the vessel detail's name and Id to identify the vessel
        /// for component navigation.
        /// </summary>
        private UserMenuItem GetSelectedVessel()
        {
            if (_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null)
            {
                return new UserMenuItem
                {
                    DisplayText = _vesselHeaderDetail.VesselDetail.Name,
                    Identifier = _vesselHeaderDetail.VesselDetail.Id,
                    UserMenuItemType = UserMenuItemType.Machinery
                };
            }
            return null;
        }
        #endregion

        #region Event Handlers

        private void SharedData_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
        }

        /// <summary>
        /// Only runs when the select-all flag actually changes through its setter;
        /// CheckIsSelectAllComponents writes the field directly and so never triggers this.
        /// </summary>
        private void OnIsSelectAllComponentsChanged()
        {
            if (AssociatedJobs != null && AssociatedJobs.Any())
            {
                AssociatedJobs.ToList().ForEach(component => component.UpdateComponentSelection(_isSelectAllComponents));
            }
        }

        /// <summary>
        /// Order matters: reasons must be loaded before the saved reason is re-applied, and the job
        /// list must exist before command state is refreshed.
        /// </summary>
        private async Task GetStepDetails(List<RescheduleMappedWODetail> workOrdersToReschedule)
        {
            await SharedData.GetWorkOrderReasons();

            // Re-applies the reason only for an existing reschedule record that already has a
            // reason chosen.
            if (!string.IsNullOrWhiteSpace(SharedData.PorId) && !string.IsNullOrWhiteSpace(SharedData.PwrId))
            {
                await SharedData.OnRescheduleReasonChangedAsync(SharedData.SelectedReason);
            }

            SetAssociatedJobs(workOrdersToReschedule);

            // The command may not have been created yet; if not, its first creation evaluates
            // CanExecute against the filled list anyway.
            if (_navigateViewExcludedJobCommand != null)
            {
                _navigateViewExcludedJobCommand.RaiseCanExecuteChanged();
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Builds AssociatedJobs in one of three ways: a reschedule request in view mode uses the
        /// saved entries, a request in edit mode uses the passed jobs, and any other case uses the
        /// saved entries with approved intervals. The jobs argument is only read in the request
        /// edit-mode branch.
        /// </summary>
        private void SetAssociatedJobs(List<RescheduleMappedWODetail> jobs)
        {
            _isloaded = false;

            // When SharedData is null this falls to the else branch, whose own null check then
            // leaves AssociatedJobs as an empty collection.
            if (SharedData != null && SharedData.IsRescheduleRequest)
            {
                // View mode shows exactly the saved entries, with no excluded-job split and no
                // sorting.
                if (SharedData.IsViewMode)
                {
                    if (SharedData != null && SharedData.Entity != null && SharedData.Entity.WorkOrdersToReschedule != null && SharedData.Entity.WorkOrdersToReschedule.Any())
                    {
                        AssociatedJobs = new SpecialisedObservableCollection<ReportPerformanceMappedWODetailViewModel>(NavigationContext,
                            SharedData.Entity.WorkOrdersToReschedule.Select(x =>
                            {
                                ReportPerformanceMappedWODetailViewModel model = new ReportPerformanceMappedWODetailViewModel(x, NavigationContext, false, SharedData.IsRescheduleRequest);
                                model.OnSelected = OnJobSelected;
                                model.VesselId = _vesselHeaderDetail != null ? _vesselHeaderDetail.VesselId : null;
                                return model;
                            }));
                    }
                    else
                    {
                        AssociatedJobs = new SpecialisedObservableCollection<ReportPerformanceMappedWODetailViewModel>(NavigationContext);
                    }
                }
                else
                {
                    // With no candidate jobs the list is empty and the excluded list is not
                    // touched.
                    if (jobs != null && jobs.Any())
                    {
                        // Ids that are already saved or that were pre-selected, used to sort those
                        // jobs right after the header work order.
                        List<string> pwoIds = new List<string>();

                        if (SharedData.Entity != null && SharedData.Entity.WorkOrdersToReschedule != null && SharedData.Entity.WorkOrdersToReschedule.Any())
                        {
                            pwoIds.AddRange(SharedData.Entity.WorkOrdersToReschedule.Select(x => x.PwoId).ToList());
                        }

                        if (!string.IsNullOrWhiteSpace(_selectedWorkOrderId))
                        {
                            pwoIds.Add(_selectedWorkOrderId);
                        }

                        string pwoId = null;

                        if (HeaderDetails != null && !string.IsNullOrWhiteSpace(HeaderDetails.PwoId))
                        {
                            pwoId = HeaderDetails.PwoId;
                        }

                        if (_excludedAssociatedJobs == null)
                        {
                            _excludedAssociatedJobs = new List<RescheduleMappedWODetail>();
                        }

                        // Setting the value to work orders to which it is pushed after the selected work order, used in Extended Date Calculations
                        if (SharedData.ExtendedBy != null && SharedData.RequestedInterval != null)
                        {
                            jobs.ForEach(x =>
                            {
                                x.ExtendedBy = SharedData.ExtendedBy;
                                x.RequestedInterval = SharedData.RequestedInterval;
                            });
                        }

                        // Cleared before refilling so a reload never keeps stale excluded jobs.
                        _excludedAssociatedJobs.Clear();
                        _excludedAssociatedJobs.AddRange(jobs.Where(x => !x.CanReschedule));

                        // OrderByDescending on a bool puts true first and LINQ ordering is stable.
                        // Example: jobs [X, Y, Z], header PwoId Z, and pwoIds containing Y, give
                        // Z, Y, X.
                        AssociatedJobs = new SpecialisedObservableCollection<ReportPerformanceMappedWODetailViewModel>(NavigationContext,
                                                      jobs.Where(x => x.CanReschedule)
                                                      .OrderByDescending(z => z.PwoId == pwoId)
                                                      .ThenByDescending(p => pwoIds != null && pwoIds.Any() && pwoIds.Contains(p.PwoId))
                                                      .Select(x =>
                                                      {
                                                          ReportPerformanceMappedWODetailViewModel model = new ReportPerformanceMappedWODetailViewModel(x, NavigationContext, false, SharedData.IsRescheduleRequest);
                                                          model.OnSelected = OnJobSelected;
                                                          model.VesselId = _vesselHeaderDetail != null ? _vesselHeaderDetail.VesselId : null;
                                                          return model;
                                                      }));
                    }
                    else
                    {
                        AssociatedJobs = new SpecialisedObservableCollection<ReportPerformanceMappedWODetailViewModel>(NavigationContext);
                    }
                    // For an approved reschedule the saved entries are appended after the
                    // candidate rows, with their intervals preset from the shared data.
                    if (SharedData.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Approved))
                    {
                        if (SharedData != null && SharedData.Entity != null && SharedData.Entity.WorkOrdersToReschedule != null && SharedData.Entity.WorkOrdersToReschedule.Any())
                        {
                            List<RescheduleMappedWODetail> jobsForApprovedExtendedDate = SharedData.Entity.WorkOrdersToReschedule.ToList();

                            if (jobsForApprovedExtendedDate == null)
                            {
                                jobsForApprovedExtendedDate = new List<RescheduleMappedWODetail>();
                            }

                            // Counter-based entries take the shared RescheduledInterval; calendar
                            // entries take ExtendedBy for both requested and rescheduled
                            // intervals.
                            jobsForApprovedExtendedDate.ForEach(x =>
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

                            AssociatedJobs.AddRange(jobsForApprovedExtendedDate.Select(x =>
                            {
                                ReportPerformanceMappedWODetailViewModel model = new ReportPerformanceMappedWODetailViewModel(x, NavigationContext, false, SharedData.IsRescheduleRequest);
                                model.OnSelected = OnJobSelected;
                                model.VesselId = _vesselHeaderDetail != null ? _vesselHeaderDetail.VesselId : null;
                                return model;
                            }));

                            // Shared limits and dates must be on each row before
                            // UpdateApprovedIntervalAndDate recalculates it.
                            SetMaximumExtensionValues();

                            AssociatedJobs.ToList().ForEach(x =>
                            {
                                x.UpdateApprovedIntervalAndDate(x.RescheduledInterval);
                                x.SetStartMarkDirty();
                            });
                        }
                    }
                }

                // Selection pass: the header work order, then the pre-selected one, then every
                // saved entry, are selected by PwoId; only the first row with a given PwoId is
                // affected.
                if (AssociatedJobs != null && AssociatedJobs.Any())
                {
                    if (HeaderDetails != null && !string.IsNullOrWhiteSpace(HeaderDetails.PwoId))
                    {
                        RescheduleMappedWODetailViewModel currentWoJob = AssociatedJobs.FirstOrDefault(component => component.PwoId == HeaderDetails.PwoId);

                        if (currentWoJob != null)
                        {
                            currentWoJob.SelectComponent();

                            // A request row with an extension but no requested due date gets its
                            // interval and date derived from ExtendedBy.
                            if (SharedData.IsRescheduleRequest
                                && !currentWoJob.RequestedDueDate.HasValue
                                && currentWoJob.ExtendedBy.HasValue)
                            {
                                currentWoJob.UpdateIntervalAndDate(currentWoJob.ExtendedBy);
                            }

                            // The header work order is always part of its own request, so its row
                            // cannot be deselected.
                            if (SharedData.IsRescheduleRequest)
                            {
                                currentWoJob.IsEnabled = false;
                            }
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(_selectedWorkOrderId))
                    {
                        RescheduleMappedWODetailViewModel selectedWO = AssociatedJobs.FirstOrDefault(component => component.PwoId == _selectedWorkOrderId);

                        if (selectedWO != null)
                        {
                            selectedWO.SelectComponent();

                            // Same rule as the header row, but the recalculation uses the row's
                            // RequestedInterval instead of ExtendedBy.
                            if (SharedData.IsRescheduleRequest
                                && !selectedWO.RequestedDueDate.HasValue
                                && selectedWO.ExtendedBy.HasValue)
                            {
                                selectedWO.UpdateIntervalAndDate(selectedWO.RequestedInterval);
                            }
                        }
                    }

                    if (SharedData != null && SharedData.Entity != null && SharedData.Entity.WorkOrdersToReschedule != null && SharedData.Entity.WorkOrdersToReschedule.Any())
                    {
                        foreach (var item in SharedData.Entity.WorkOrdersToReschedule)
                        {
                            RescheduleMappedWODetailViewModel component = AssociatedJobs.FirstOrDefault(x => x.PwoId == item.PwoId);

                            if (component != null) component.SelectComponent();
                        }
                    }

                    // Runs after all programmatic changes so SetStartMarkDirty sees the final
                    // loaded values; in view mode every row is also locked.
                    AssociatedJobs.ToList().ForEach(x =>
                    {
                        if (SharedData.IsViewMode)
                        {
                            x.IsEnabled = false;
                        }

                        x.SetStartMarkDirty();
                    });
                }
            }
            else
            {
                // Outside a request the rows are the saved entries, and the passed jobs list is
                // replaced by a copy of them.
                if (SharedData != null && SharedData.Entity != null && SharedData.Entity.WorkOrdersToReschedule != null && SharedData.Entity.WorkOrdersToReschedule.Any())
                {
                    jobs = SharedData.Entity.WorkOrdersToReschedule.ToList();

                    if (jobs == null)
                    {
                        jobs = new List<RescheduleMappedWODetail>();
                    }

                    // Counter-based entries take the shared RescheduledInterval; calendar entries
                    // take ExtendedBy for both intervals, so the approved recalculation below
                    // starts from the shared extension.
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

                    // These rows are created but not selected here, and they are not locked in
                    // view mode by this branch.
                    AssociatedJobs = new SpecialisedObservableCollection<ReportPerformanceMappedWODetailViewModel>(NavigationContext,
                        jobs.Select(x =>
                        {
                            ReportPerformanceMappedWODetailViewModel model = new ReportPerformanceMappedWODetailViewModel(x, NavigationContext, false, SharedData.IsRescheduleRequest);
                            model.OnSelected = OnJobSelected;
                            model.VesselId = _vesselHeaderDetail != null ? _vesselHeaderDetail.VesselId : null;
                            return model;
                        }));

                    SetMaximumExtensionValues();


                    AssociatedJobs.ToList().ForEach(x =>
                    {
                        x.UpdateApprovedIntervalAndDate(x.RescheduledInterval);
                        x.SetStartMarkDirty();
                    });
                }
                else
                {
                    AssociatedJobs = new SpecialisedObservableCollection<ReportPerformanceMappedWODetailViewModel>(NavigationContext);
                }
            }

            // Runs for every branch; the second SetMaximumExtensionValues call refreshes limits on
            // all rows, including those built in view mode. Enabling _isloaded last keeps the
            // build from counting as a user edit.
            CheckIsSelectAllComponents();
            SetMaximumExtensionValues();
            _isloaded = true;
        }

        /// <summary>
        /// Reads the backing field directly, so no property notification is involved; an empty or
        /// null list is left alone.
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

                    // Only selected rows in a request have their requested date recalculated;
                    // unselected rows keep their values.
                    if (job.IsSelected && SharedData != null && SharedData.IsRescheduleRequest)
                    {
                        job.UpdateRequestedDate();
                    }
                });
            }
        }

        /// <summary>
        /// Callback each job row invokes on selection; dirty tracking applies only after loading
        /// has finished, while the select-all flag and commands refresh every time.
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

        private void CheckIsSelectAllComponents()
        {
            if (AssociatedJobs != null && AssociatedJobs.Any())
            {
                // Writes the field and raises the notification itself, so the UI checkbox updates
                // without pushing selection back to every row. An empty list leaves the flag
                // unchanged.
                _isSelectAllComponents = AssociatedJobs.ToList().All(component => component.IsSelected == true);
                RaisePropertyChanged(() => IsSelectAllComponents);
            }
        }

        private bool CanShowMOCProcessFlow()
        {
            return true;
        }

        /// <summary>
        /// The guidance view model is built once and reused; later executions do nothing until
        /// Cleanup clears it.
        /// </summary>
        private void ShowMOCProcessFlow()
        {
            if (GuidanceDocumentDetail == null)
            {
                GuidanceDocumentDetail = new GuidanceDocumentDetailViewModel(NavigationContext,
                                                            new AttachmentParameters
                                                            {
                                                                DocumentSubModule = SubModule.ManageMasterDocument,
                                                                Category = DocumentCategory.PMWODueDate,
                                                                SourceId = EnumsHelper.GetKeyValue(DocumentCategoryType.VesselComponent),
                                                                DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.VesselComponent),
                                                                EtxId = "GLAS00000129",
                                                            });
            }
        }

        private bool ValidateAssociatedJobs()
        {
            bool isValid = true;

            if (SharedData != null && !SharedData.IsViewMode &&
                AssociatedJobs != null && AssociatedJobs.Any())
            {
                // A request validates only selected rows; otherwise every row is validated.
                if (SharedData.IsRescheduleRequest)
                {
                    AssociatedJobs.Where(x => x.IsSelected).ToList().ForEach(x =>
                    {
                        // Calling Validate before && means every row is validated even after one
                        // has failed.
                        isValid = x.Validate() && isValid;
                    });
                }
                else
                {
                    AssociatedJobs.ToList().ForEach(x =>
                    {
                        isValid = x.Validate() && isValid;
                    });
                }
            }

            return isValid;
        }

        /// <summary>
        /// The four callbacks fall into two groups: requested due date and extension changes
        /// recalculate the requested side, while new due date and approved extension changes
        /// recalculate the approved side.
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
        /// Pushes the shared settings into every row, selected or not, before recomputing from the
        /// shared RequestedInterval.
        /// </summary>
        private void SetAssociatedJobsRequestedDueDate()
        {
            if (AssociatedJobs != null && AssociatedJobs.Any())
            {
                AssociatedJobs.ToList().ForEach(x =>
                {
                    x.ExtendCounterInterval = SharedData.ExtendCounterInterval;
                    x.SetNewDueDateDirectly = SharedData.SetNewDueDateDirectly;
                    // Null when no drydock period is chosen on the shared data.
                    x.DrydockEndDate = SharedData.DrydockDetail?.EstimatedEndDate;
                    x.SelectedRequestedDueDate = SharedData.RequestedDueDate;
                    x.SelectedNewDueDate = SharedData.NewDueDate;
                    x.ExtendedBy = SharedData.ExtendedBy;
                    x.UpdateIntervalAndDate(SharedData.RequestedInterval);
                });
            }
        }

        /// <summary>
        /// Approved-side counterpart: passes the approved extension as ApproverExtendByDays and
        /// recomputes from the shared RescheduledInterval.
        /// </summary>
        private void SetAssociatedJobsApprovedDueDate()
        {
            if (AssociatedJobs != null && AssociatedJobs.Any())
            {
                AssociatedJobs.ToList().ForEach(x =>
                {
                    x.ExtendCounterInterval = SharedData.ExtendCounterInterval;
                    x.SetNewDueDateDirectly = SharedData.SetNewDueDateDirectly;
                    x.DrydockEndDate = SharedData.DrydockDetail?.EstimatedEndDate;
                    x.SelectedRequestedDueDate = SharedData.RequestedDueDate;
                    x.SelectedNewDueDate = SharedData.NewDueDate;
                    x.ApproverExtendByDays = SharedData.ApprovedExtendedBy;
                    x.UpdateApprovedIntervalAndDate(SharedData.RescheduledInterval);
                });
            }
        }

        /// <summary>
        /// Each owned child view model is cleaned up and then released; the shared data itself is
        /// not cleaned here, only unsubscribed.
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

            if (GuidanceDocumentDetail != null)
            {
                GuidanceDocumentDetail.Cleanup();
                GuidanceDocumentDetail = null;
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

            if (SharedData != null)
            {
                // Removes the handler added in the constructor so the shared object no longer
                // holds a reference back through that event.
                SharedData.PropertyChanged -= SharedData_PropertyChanged;
            }

            _navigateComponentDetailCommand = null;
            _navigateReviseHistoryCommand = null;
            _navigateViewExcludedJobCommand = null;
            _showMOCProcessFlowCommand = null;

            // Base cleanup runs last, after this step has released its own children.
            base.Cleanup();
        }

        #endregion
    }
}

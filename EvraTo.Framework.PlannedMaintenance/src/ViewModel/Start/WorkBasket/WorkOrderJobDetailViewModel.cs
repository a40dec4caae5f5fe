namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Framework.Common.ModuleNavigation.PlannedMaintenance;
    using Framework.Common.Services;
    using Framework.Common.Services.Default;
    using Framework.Common.ViewModel;
    using Framework.Common.Module.ViewModel.Data;
    using Common.Model.VesselDetails;
    using Contracts.Custom.PlannedMaintenance;
    using DataServices.Shared.Contracts.Common;
    using DataServices.Shared.Enumerations;
    using DataServices.Shared.Enumerations.Common;
    using DataServices.Shared.Enumerations.Vessel;
    using GalaSoft.MvvmLight.Command;
    using Common.Module.ViewModelBase;
    using GetWorkOrderHistoryLogRequest = EvraTo.Framework.Common.Model.VesselDetails.GetWorkOrderHistoryLogRequest;

    /// <summary>
    /// Class WorkOrderJobDetailViewModel.
    /// Implements the <see cref="BaseViewModel" />
    /// </summary>
    /// <seealso cref="BaseViewModel" />
    public class WorkOrderJobDetailViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// The selected work order
        /// </summary>
        private WorkBasketDetailResponseViewModel _selectedWorkOrder;

        /// <summary>
        /// Defines a value that indicates whether the spare part list is available
        /// </summary>
        private bool _isSpareDetailsVisible;

        /// <summary>
        /// Defines a value that indicates whether the rank list is available
        /// </summary>
        private bool _isRankHoursVisible;

        /// <summary>
        /// The work order details
        /// </summary>
        private WorkOrderDetailViewModel _workOrderDetails;

        /// <summary>
        /// The component name
        /// </summary>
        private string _componentName;

        /// <summary>
        /// The job name
        /// </summary>
        private string _jobName;

        /// <summary>
        /// The vessel identifier
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// The vessel name
        /// </summary>
        private string _vesselName;

        /// <summary>
        /// The total required spares
        /// </summary>
        private int _totalRequiredSpares;

        /// <summary>
        /// The critial spares
        /// </summary>
        private int _critialSpares;

        /// <summary>
        /// The ROB less than req spares
        /// </summary>
        private int _robLessThanReqSpares;

        /// <summary>
        /// The hours detail collection
        /// </summary>
        private SpecialisedObservableCollection<WorkOrderRankViewModel>
            _hoursDetailCollection;

        /// <summary>
        /// The related jobs detail list
        /// </summary>
        private SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel>
            _RelatedJobsDetailList;

        /// <summary>
        /// The work order history list
        /// </summary>
        private SpecialisedObservableCollection<WorkOrderHistoryLogViewModel>
            _workOrderHistoryList;

        /// <summary>
        /// The total man hours
        /// </summary>
        private float? _totalManHours;

        /// <summary>
        /// The left hours
        /// </summary>
        private int? _leftHours;

        /// <summary>
        /// The is component counter readings updated
        /// </summary>
        private bool _isComponentCounterReadingsUpdated;

        /// <summary>
        /// The selected vessel
        /// </summary>
        private UserMenuItem _selectedVessel;

        /// <summary>
        /// Defines a value that indicates whether the in running hours are available
        /// </summary>
        private bool _isLeftHoursVisible;

        /// <summary>
        /// Defines a value that indicates whether jsa is required
        /// </summary>
        private bool _isJsaRequired;

        /// <summary>
        /// Defines a value that indicates whether jsa is permited
        /// </summary>
        private bool _isJsaPermit;

        /// <summary>
        /// Defines a value that indicates whether service requisition is required
        /// </summary>
        private bool _isServiceRequisitionRequired;

        /// <summary>
        /// The job details command
        /// </summary>
        private RelayCommand _jobDetailsCommand;

        /// <summary>
        /// The view spares command
        /// </summary>
        private RelayCommand _viewSparesCommand;

        /// <summary>
        /// The view report form command
        /// </summary>
        private RelayCommand _viewReportFormCommand;

        /// <summary>
        /// The view history command
        /// </summary>
        private RelayCommand<string> _viewHistoryCommand;

        /// <summary>
        /// The view counter history command
        /// </summary>
        private RelayCommand _viewCounterHistoryCommand;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether [spare details visible].
        /// </summary>
        /// <value><c>true</c> if [spare details visible]; otherwise, <c>false</c>.</value>
        /// <example>IsSpareDetailsVisible = false</example>
        public bool IsSpareDetailsVisible
        {
            get
            {
                return _isSpareDetailsVisible;
            }

            set
            {
                Set(() => IsSpareDetailsVisible, ref _isSpareDetailsVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [rank hours visible].
        /// </summary>
        /// <value><c>true</c> if [rank hours visible]; otherwise, <c>false</c>.</value>
        /// <example>IsRankHoursVisible = false 
        /// </example>
        public bool IsRankHoursVisible
        {
            get
            {
                return _isRankHoursVisible;
            }

            set
            {
                Set(() => IsRankHoursVisible, ref _isRankHoursVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets the work order details.
        /// </summary>
        /// <value>The work order details.</value>
        /// <example> WorkOrderDetails = new WorkOrderDetailViewModel() 
        /// </example>
        public WorkOrderDetailViewModel WorkOrderDetails
        {
            get
            {
                return _workOrderDetails;
            }

            set
            {
                Set(() => WorkOrderDetails, ref _workOrderDetails, value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the component.
        /// </summary>
        public string ComponentName
        {
            get
            {
                return _componentName;
            }

            set
            {
                Set(() => ComponentName, ref _componentName, value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the job.
        /// </summary>
        public string JobName
        {
            get
            {
                return _jobName;
            }

            set
            {
                Set(() => JobName, ref _jobName, value);
            }
        }

        /// <summary>
        /// Gets or sets the vessel identifier.
        /// </summary>
        public string VesselId
        {
            get
            {
                return _vesselId;
            }

            set
            {
                Set(() => VesselId, ref _vesselId, value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the vessel.
        /// </summary>
        public string VesselName
        {
            get
            {
                return _vesselName;
            }

            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }

        /// <summary>
        /// Gets the total required spares.
        /// </summary>
        public int TotalRequiredSpares
        {
            get
            {
                return _totalRequiredSpares;
            }
        }

        /// <summary>
        /// Gets the critial spares.
        /// </summary>
        public int CritialSpares
        {
            get
            {
                return _critialSpares;
            }
        }

        /// <summary>
        /// Gets the ROB less than req spares.
        /// </summary>
        public int ROBLessThanReqSpares
        {
            get
            {
                return _robLessThanReqSpares;
            }
        }

        /// <summary>
        /// Gets or sets the hours detail collection.
        /// </summary>
        public SpecialisedObservableCollection<WorkOrderRankViewModel> HoursDetailCollection
        {
            get
            {
                return _hoursDetailCollection;
            }

            set
            {
                Set(() => HoursDetailCollection, ref _hoursDetailCollection, value);
            }
        }

        /// <summary>
        /// Gets or sets the related jobs detail list.
        /// </summary>
        public SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel> RelatedJobsDetailList
        {
            get
            {
                return _RelatedJobsDetailList;
            }

            set
            {
                Set(() => RelatedJobsDetailList, ref _RelatedJobsDetailList, value);
            }
        }

        /// <summary>
        /// Gets or sets the work order history list.
        /// </summary>
        public SpecialisedObservableCollection<WorkOrderHistoryLogViewModel> WorkOrderHistoryList
        {
            get
            {
                return _workOrderHistoryList;
            }

            set
            {
                Set(() => WorkOrderHistoryList, ref _workOrderHistoryList, value);
            }
        }

        /// <summary>
        /// Gets the total man hours.
        /// </summary>
        public float? TotalManHours
        {
            get
            {
                return _totalManHours;
            }
        }

        /// <summary>
        /// Gets or sets the left hours.
        /// </summary>
        public int? LeftHours
        {
            get
            {
                return _leftHours;
            }

            set
            {
                Set(() => LeftHours, ref _leftHours, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is component counter readings updated].
        /// </summary>
        public bool IsComponentCounterReadingsUpdated
        {
            get
            {
                return _isComponentCounterReadingsUpdated;
            }

            set
            {
                Set(
                    () => IsComponentCounterReadingsUpdated, 
                    ref _isComponentCounterReadingsUpdated, 
                    value);
            }
        }

        /// <summary>
        /// Gets or sets the selected vessel.
        /// </summary>
        /// <value>The selected vessel.</value>
        public UserMenuItem SelectedVessel
        {
            get
            {
                return _selectedVessel;
            }

            set
            {
                Set(() => SelectedVessel, ref _selectedVessel, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether [left hours visible].
        /// </summary>
        /// <value><c>true</c> if [left hours visible]; otherwise, <c>false</c>.</value>
        public bool IsLeftHoursVisible
        {
            get
            {
                return _isLeftHoursVisible;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is jsa required.
        /// </summary>
        /// <value><c>true</c> if this instance is jsa required; otherwise, <c>false</c>.</value>
        /// <example>IsJsaRequired = false 
        /// </example>
        public bool IsJsaRequired
        {
            get
            {
                return _isJsaRequired;
            }

            set
            {
                Set(() => IsJsaRequired, ref _isJsaRequired, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is jsa permit.
        /// </summary>
        /// <value><c>true</c> if this instance is jsa permit; otherwise, <c>false</c>.</value>
        /// <example>IsJsaPermit = false 
        /// </example>
        public bool IsJsaPermit
        {
            get
            {
                return _isJsaPermit;
            }

            set
            {
                Set(() => IsJsaPermit, ref _isJsaPermit, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [service requisition required].
        /// </summary>
        /// <value><c>true</c> if [service requisition required]; otherwise, <c>false</c>.</value>
        /// <example>IsServiceRequisitionRequired = false</example>
        public bool IsServiceRequisitionRequired
        {
            get
            {
                return _isServiceRequisitionRequired;
            }

            set
            {
                Set(() => IsServiceRequisitionRequired, ref _isServiceRequisitionRequired, value);
            }
        }

        #endregion

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkOrderJobDetailViewModel" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="selectedWorkOrder">The selected work order.</param>
        public WorkOrderJobDetailViewModel(
            INavigationContext context,
            WorkBasketDetailResponseViewModel selectedWorkOrder)
            : base(context)
        {
            _selectedWorkOrder = selectedWorkOrder;
            // A null selection leaves the JSA and requisition flags false, and GetDetails then
            // loads nothing.
            if (_selectedWorkOrder != null)
            {
                IsJsaPermit = _selectedWorkOrder.JsaPermitRequired;
                IsJsaRequired = _selectedWorkOrder.JsaRequired;
                // A missing service-requisition value is treated as not required.
                IsServiceRequisitionRequired = _selectedWorkOrder.ServiceRequisitionRequired.HasValue ? _selectedWorkOrder.ServiceRequisitionRequired.Value : false;
            }
        }

        /// <summary>
        /// Work Order Job Detail View Model
        /// Initializes a new instance of the <see cref="WorkOrderJobDetailViewModel" /> class.
        /// </summary>
        public WorkOrderJobDetailViewModel()
            : base(NavigationContext.DesignContext())
        {
            // Sample data is filled in only for the designer; at run time this constructor leaves
            // every collection null.
            if (IsInDesignMode)
            {
                var navigationContext = NavigationContext.DesignContext();
                List<WorkOrderHistoryLogViewModel> workOrderHistoryListTemp =
                    new List<WorkOrderHistoryLogViewModel>();

                workOrderHistoryListTemp.Add(
                    new WorkOrderHistoryLogViewModel(
                        new WorkOrderHistoryLog
                        {
                            DueDate = DateTime.Now.Date.AddDays(-5),
                            CompletionDate = DateTime.Now.Date.AddDays(-5),
                            LastUpdatedBy = "Sample User",
                            LastUpdatedDate = DateTime.Now.Date.AddDays(-5)
                        }, 
                        NavigationContext.DesignContext()));

                workOrderHistoryListTemp.Add(
                    new WorkOrderHistoryLogViewModel(
                        new WorkOrderHistoryLog
                        {
                            DueDate = DateTime.Now.Date.AddDays(-4),
                            CompletionDate = DateTime.Now.Date.AddDays(-2),
                            LastUpdatedBy = "Sample User",
                            LastUpdatedDate = DateTime.Now.Date.AddDays(-2)
                        }, 
                        NavigationContext.DesignContext()));

                WorkOrderHistoryList = new SpecialisedObservableCollection<WorkOrderHistoryLogViewModel>(
                    navigationContext, 
                    workOrderHistoryListTemp);

                ComponentName = "Main Engine";
                JobName = "ME Emergency Console Control";
                IsSpareDetailsVisible = true;
                IsRankHoursVisible = true;
                WorkOrderDetails = new WorkOrderDetailViewModel(
                    new WorkOrderDetail
                        {
                            DueDate = DateTime.Now,
                            EstimatedManHours = 4,
                            IntervalValue = 16000,
                            JobDescription = "Job Description",
                            JobTypeDescription = "Class",
                            ResponsibilityRankShortCode = "C/E",
                            ScheduleTaskId = "GLAS00008695",
                            DueDateIntervalType = "H",
                            WorkOrderStatusCode = EnumsHelper.GetDescription(JobStatus.Open)
                        }, 
                    NavigationContext.DesignContext());

                RelatedJobsDetailList = new SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel>(
                    NavigationContext.DesignContext(), 
                    new List<RelatedJobsDetailResponseViewModel>
                        {
                            new RelatedJobsDetailResponseViewModel(
                                new RelatedJobsDetailResponse
                                    {
                                        DueDate = DateTime.Now,
                                        Interval = 12,
                                        IntervalType = "Month",
                                        JobName = "BATTERY - RENEW",
                                        JobType = "Renew"
                                    }, 
                                NavigationContext.DesignContext()),
                            new RelatedJobsDetailResponseViewModel(
                                new RelatedJobsDetailResponse
                                    {
                                        DueDate = DateTime.Now,
                                        Interval = 1,
                                        IntervalType = "Month",
                                        JobName = "EPIRB TESTS - INSPECT",
                                        JobType = "Inspection"
                                    }, 
                                NavigationContext.DesignContext())
                        });

                HoursDetailCollection = new SpecialisedObservableCollection<WorkOrderRankViewModel>(
                    NavigationContext.DesignContext(),
                    new List<WorkOrderRankViewModel>
                        {
                            new WorkOrderRankViewModel(
                                new WorkOrderRank
                                    {
                                        RankDescription = "Sr. Trainee Wiper",
                                        ManHours = 4
                                    }, 
                                NavigationContext.DesignContext()),
                            new WorkOrderRankViewModel(
                                new WorkOrderRank
                                    {
                                        RankDescription = "Engine Driver",
                                        ManHours = 6
                                    }, 
                                NavigationContext.DesignContext())
                        });
                // Mirrors the run-time total: 4 + 6 gives 10 sample man hours.
                _totalManHours = HoursDetailCollection.Select(x => x.ManHours).Sum();
                RaisePropertyChanged(() => TotalManHours);

                _totalRequiredSpares = 3;
                _critialSpares = 1;
                _robLessThanReqSpares = 1;

                RaisePropertyChanged(() => TotalRequiredSpares);
                RaisePropertyChanged(() => CritialSpares);
                RaisePropertyChanged(() => ROBLessThanReqSpares);
            }
        }

        #endregion // Ctor

        #region Command

        /// <summary>
        /// Gets the job details command.
        /// </summary>
        /// <value>The job details command.</value>
        public RelayCommand JobDetailsCommand
        {
            get
            {
                return _jobDetailsCommand ?? (_jobDetailsCommand = new RelayCommand(JobDetails));
            }
        }

        /// <summary>
        /// Gets the view spares command.
        /// </summary>
        /// <value>The view spares command.</value>
        public RelayCommand ViewSparesCommand
        {
            get
            {
                return _viewSparesCommand
                       ?? (_viewSparesCommand =
                               new RelayCommand(ViewSpares, CanViewSpares));
            }
        }

        /// <summary>
        /// Gets the view report form command.
        /// </summary>
        /// <value>The view report form command.</value>
        public RelayCommand ViewReportFormCommand
        {
            get
            {
                return _viewReportFormCommand
                       ?? (_viewReportFormCommand = new RelayCommand(ViewReportForm));
            }
        }

        /// <summary>
        /// Gets the view history command.
        /// </summary>
        /// <value>The view history command.</value>
        public RelayCommand<string> ViewHistoryCommand
        {
            get
            {
                return _viewHistoryCommand
                       ?? (_viewHistoryCommand = new RelayCommand<string>(
                               workOrderHistoryId => ViewHistory(
                                                   workOrderHistoryId)));
            }
        }

        /// <summary>
        /// Gets the view counter history command.
        /// </summary>
        /// <value>The view counter history command.</value>
        public RelayCommand ViewCounterHistoryCommand
        {
            get
            {
                return _viewCounterHistoryCommand
                       ?? (_viewCounterHistoryCommand =
                               new RelayCommand(ViewCounterHistory));
            }
        }

        #endregion // Command

        #region PublicMethod

        /// <summary>
        /// Resets this instance.
        /// </summary>
        /// <example> Reset(); 
        /// </example>
        public void Reset()
        {
            // Clears the displayed values so the instance can be reused for another work order.
            JobName = string.Empty;
            ComponentName = string.Empty;
            if (WorkOrderDetails != null)
            {
                WorkOrderDetails = null;
            }

            if (RelatedJobsDetailList != null)
            {
                RelatedJobsDetailList.CleanupItems();
                RelatedJobsDetailList.Clear();
            }

            if (HoursDetailCollection != null)
            {
                HoursDetailCollection.CleanupItems();
                // Unlike the other two lists, this one is cleaned up but not cleared.
                HoursDetailCollection.Cleanup();
            }

            if (WorkOrderHistoryList != null)
            {
                WorkOrderHistoryList.CleanupItems();
                WorkOrderHistoryList.Clear();
            }

            // Only TotalManHours is raised; the spare counters are zeroed in their fields without
            // notifying the view.
            _totalManHours = 0;
            _totalRequiredSpares = 0;
            _critialSpares = 0;
            _robLessThanReqSpares = 0;

            RaisePropertyChanged(() => TotalManHours);
        }

        /// <summary>
        /// Gets the details.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns>Task.</returns>
        /// <example>await GetDetails(cancellationToken)</example>
        public async Task GetDetails(CancellationToken token)
        {
            // Without a selected work order or a non-blank WorkOrderId nothing is loaded, and the
            // properties keep whatever values they already held.
            if (_selectedWorkOrder != null && !string.IsNullOrWhiteSpace(_selectedWorkOrder.WorkOrderId))
            {
                JobName = _selectedWorkOrder.JobName;
                ComponentName = _selectedWorkOrder.ComponentName;
                LeftHours = _selectedWorkOrder.LeftHours;
                // Visibility follows LeftHours alone: a null value hides the running-hours
                // display, while zero still shows it.
                _isLeftHoursVisible = LeftHours != null;
                RaisePropertyChanged(() => IsLeftHoursVisible);
                // AddIsBusy is paired with RemoveIsBusy in the finally block below, so the busy
                // indicator is released even when a load throws or is cancelled.
                AddIsBusy();
                try
                {
                    // The five loads run concurrently and each sets its own properties, so none
                    // may depend on another's result. A cancellation inside any of them is
                    // swallowed there, so only an OperationCanceledException from WhenAll itself
                    // reaches the empty catch here; any other exception still propagates after the
                    // busy count is released.
                    await
                        Task.WhenAll(
                            GetWorkOrderDetails(_selectedWorkOrder.WorkOrderId, token),
                            GetSpareDetails(_selectedWorkOrder.ScheduleTaskId, token),
                            GetRelatedJobDetails(_selectedWorkOrder, token),
                            GetWorkOrderHistory(_selectedWorkOrder.WorkOrderId, token),
                            GetWorkOrderResponsibleRanks(
                                _selectedWorkOrder.ScheduleTaskId,
                                token));
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // Raised even when no work order was loaded, so the spares button reflects
            // CanViewSpares, which depends only on whether a selected work order exists.
            _viewSparesCommand?.RaiseCanExecuteChanged();
        }

        #endregion // public Method

        #region PrivateMethod

        /// <summary>
        /// View report form.
        /// </summary>
        /// <example>ViewReportForm();</example>
        private void ViewReportForm()
        {
            var reportDetails = new ReportFormParameters();
            reportDetails.ParentTable = FormParentTable.WorkBasket;
            // Each work-order value falls back to null or false when nothing is loaded, so the
            // report form can open before or without details.
            reportDetails.GroupingId = WorkOrderDetails != null
                                           ? WorkOrderDetails.PjlId
                                           : null;

            reportDetails.GroupTable = FormGroupTable.PMS;
            reportDetails.IsDataMigrationRequired = WorkOrderDetails != null
                                               ? WorkOrderDetails.ReportFormDataMigrationRequired
                                               : false;

            reportDetails.VesselName = VesselName;            
            reportDetails.ComponentName = _selectedWorkOrder != null ? _selectedWorkOrder.ComponentName : null;
            reportDetails.JobName = _selectedWorkOrder != null ? _selectedWorkOrder.JobName : null;
            // The vessel id comes from SelectedVessel, not the VesselId property.
            reportDetails.VesselId = _selectedVessel != null ? _selectedVessel.Identifier : null;
            reportDetails.ComponentId = _selectedWorkOrder != null ? _selectedWorkOrder.ComponentId : null;
            reportDetails.WorkOrderId = _selectedWorkOrder != null ? _selectedWorkOrder.WorkOrderId : null;

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportForm(
                NavigationContext,
                reportDetails);
        }

        /// <summary>
        /// Determines whether this instance can view spares.
        /// </summary>
        /// <returns><c>true</c> if this instance can view spares; otherwise, <c>false</c>.</returns>
        /// <example>CanViewSpares();</example>
        private bool CanViewSpares()
        {
            return _selectedWorkOrder != null;
        }

        /// <summary>
        /// View spares list.
        /// </summary>
        /// <example>ViewSpares();</example>
        private void ViewSpares()
        {
            // No null check is made here because CanViewSpares allows execution only while
            // _selectedWorkOrder is set.
            var navigationParameter = new PMSNavigationParameter
                                          {
                                                ScheduleTaskId = _selectedWorkOrder.ScheduleTaskId,
                                                VesselId = _selectedVessel != null ? _selectedVessel.Identifier : null,
                                                ComponentId = _selectedWorkOrder.ComponentId,
                                                WorkOrderId = _selectedWorkOrder.WorkOrderId
                                              };
            VMService.ModuleNavigationService.PlannedMaintenance.
                NavigateWorkOrderRequiredSpares(
                    NavigationContext, 
                    navigationParameter);
        }

        /// <summary>
        /// Jobs the details.
        /// </summary>
        /// <example>JobDetails();</example>
        private void JobDetails()
        {
            // Needs the loaded details as well as the selection, since the details entity is what
            // is passed on.
            if (WorkOrderDetails != null && _selectedWorkOrder != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.
                    NavigateWorkOrderJobDescription(
                        NavigationContext, 
                        WorkOrderDetails.Entity, _selectedWorkOrder.JobId);
            }
        }

        /// <summary>
        /// Work Order Responsible Rank
        /// Gets the work order responsible ranks.
        /// </summary>
        /// <param name="scheduleTaskId">The schedule task identifier.</param>
        /// <param name="token">The token.</param>
        /// <returns>Task.</returns>
        /// <example>await GetWorkOrderResponsibleRanks(scheduleTaskId, token);</example>
        private async Task GetWorkOrderResponsibleRanks(
            string scheduleTaskId,
            CancellationToken token)
        {
            List<WorkOrderRank> workOrderRanks = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(scheduleTaskId))
                {
                    workOrderRanks = await VMService.DataService.
                                         SSMarineWorkBasketAPI.
                                         GetWorkOrderResponsibleRanks(
                                             scheduleTaskId,
                                             token);
                }
            }
            catch (OperationCanceledException)
            {
            }

            // With no ranks the existing collection, IsRankHoursVisible and TotalManHours keep
            // their values, unlike history and related jobs, which are reset to empty.
            if (workOrderRanks != null && workOrderRanks.Any())
            {
                IsRankHoursVisible = true;
                HoursDetailCollection =
                    new SpecialisedObservableCollection<WorkOrderRankViewModel>
                        (NavigationContext, 
                         workOrderRanks.Select(
                            x => new WorkOrderRankViewModel(
                                     x, 
                                     NavigationContext)));

                // The total is the sum over all ranks, for example 4 + 6 = 10 man hours; it is
                // stored in the backing field, so it has to be raised by hand.
                _totalManHours = HoursDetailCollection.Select(x => x.ManHours).Sum();
                RaisePropertyChanged(() => TotalManHours);
            }
        }

        /// <summary>
        /// Gets the work order history.
        /// </summary>
        /// <param name="workOrderId">The work order identifier.</param>
        /// <param name="token">The token.</param>
        /// <returns>Task.</returns>
        /// <example>await GetWorkOrderHistory(workOrderId, token);</example>
        private async Task GetWorkOrderHistory(
            string workOrderId,
            CancellationToken token)
        {
            List<WorkOrderHistoryLog> data = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(workOrderId))
                {
                    data = await VMService.DataService.VesselServiceCoreAPI.
                               GetWorkOrderHistoryLog(
                                   new GetWorkOrderHistoryLogRequest
                                       {
                                           WorkOrderId = workOrderId,
                                           NumberOfHistoryRecords = null
                                       }, 
                                   token);
                }
            }
            catch (OperationCanceledException)
            {
            }

            // An empty or cancelled history result still replaces the list with an empty
            // collection instead of leaving it null.
            if (data != null && data.Any())
            {
                WorkOrderHistoryList =
                    new SpecialisedObservableCollection<WorkOrderHistoryLogViewModel>(
                        NavigationContext,
                        data.Select(
                            x => new WorkOrderHistoryLogViewModel(
                                     x,
                                     NavigationContext)));
            }
            else
            {
                WorkOrderHistoryList = new SpecialisedObservableCollection<WorkOrderHistoryLogViewModel>(
                    NavigationContext);
            }
        }

        /// <summary>
        /// Gets the related job details.
        /// </summary>
        /// <param name="selectedWorkOrder">The selected work order.</param>
        /// <param name="token">The token.</param>
        /// <returns>Task.</returns>
        /// <example>await GetRelatedJobDetails(selectedWorkOrder, token);</example>
        private async Task GetRelatedJobDetails(
            WorkBasketDetailResponseViewModel selectedWorkOrder,
            CancellationToken token)
        {
            var request = new RelatedJobsDetailRequest
                              {
                                  ComponentId = selectedWorkOrder.ComponentId,
                                  IntervaltypeId = selectedWorkOrder.FrequencyTypeId,
                                  VesselId = _selectedVessel != null ? _selectedVessel.Identifier : null,
                                  WorkOrderId = selectedWorkOrder.WorkOrderId
                              };
            // Interval is set only when Frequency has a value; otherwise the request keeps its
            // default.
            if (selectedWorkOrder.Frequency.HasValue)
            {
                request.Interval = selectedWorkOrder.Frequency.Value;
            }

            List<RelatedJobsDetailResponse> relatedJobDetail = null;
            try
            {
                // Statutory jobs never request related jobs, so they always end up with an empty
                // list. The request is built from selectedWorkOrder before this check, so a null
                // work order fails above, not here.
                if (request != null && selectedWorkOrder != null &&
                    selectedWorkOrder.JobTypeId != EnumsHelper.GetKeyValue(JobType.Statutory))
                {
                    relatedJobDetail = await VMService.DataService.VesselPMSService.
                                           GetRelatedJobsDetail(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }

            // A failed, skipped or empty call still assigns a new empty collection, so the view
            // never binds to a previous job's related jobs.
            if (relatedJobDetail != null && relatedJobDetail.Any())
            {
                RelatedJobsDetailList =
                    new SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel>(
                        NavigationContext,
                        relatedJobDetail.Select(
                            x => new RelatedJobsDetailResponseViewModel(
                                     x,
                                     NavigationContext)));
            }
            else
            {
                RelatedJobsDetailList = new SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel>(
                    NavigationContext);
            }
        }

        /// <summary>
        /// Gets the spare details.
        /// </summary>
        /// <param name="scheduleTaskId">The schedule task identifier.</param>
        /// <param name="token">The token.</param>
        /// <returns>Task.</returns>
        /// <example>await GetSpareDetails(scheduleTaskId, token);</example>
        private async Task GetSpareDetails(string scheduleTaskId, CancellationToken token)
        {
            // With a blank schedule task id the counters and their notifications are left
            // untouched.
            if (!string.IsNullOrWhiteSpace(scheduleTaskId))
            {
                // The counters are zeroed before the call, so a failed, cancelled or empty result
                // shows zero spares instead of the previous job's numbers.
                _totalRequiredSpares = 0;
                _critialSpares = 0;
                _robLessThanReqSpares = 0;
                List<SearchPartResponse> relatedSpareDetail = null;
                try
                {
                    if (!string.IsNullOrWhiteSpace(scheduleTaskId))
                    {
                        relatedSpareDetail =
                            await VMService.DataService.VesselServiceCoreAPI.
                                GetRequiredSparesDetail(scheduleTaskId, token);
                    }
                }
                catch (OperationCanceledException)
                {
                }

                // IsSpareDetailsVisible is only ever set to true here; an empty result leaves it
                // at its earlier value.
                if (relatedSpareDetail != null && relatedSpareDetail.Any())
                {
                    IsSpareDetailsVisible = true;
                    _totalRequiredSpares = relatedSpareDetail.Count;
                    // IsCritical is compared with true, so a null flag is counted as not critical.
                    _critialSpares = relatedSpareDetail.Where(x => x.IsCritical == true).Count();
                    // Spares with either quantity missing are never counted. Example: ROB 2 and
                    // required 5 counts, ROB 5 and required 5 does not, ROB null and required 5
                    // does not.
                    _robLessThanReqSpares =
                        relatedSpareDetail.Where(x => (x.QuantityROB != null) && (x.QuantityRequired!=null) && (x.QuantityROB< x.QuantityRequired))
                            .Count();
                }

                // Raised for the backing fields set above, since these read-only properties have
                // no setter to notify on their own.
                RaisePropertyChanged(() => TotalRequiredSpares);
                RaisePropertyChanged(() => CritialSpares);
                RaisePropertyChanged(() => ROBLessThanReqSpares);
            }
        }

        /// <summary>
        /// Gets the work order details.
        /// </summary>
        /// <param name="workOrderId">The work order identifier.</param>
        /// <param name="token">The token.</param>
        /// <returns>Task.</returns>
        /// <example>await GetWorkOrderDetails(workOrderId, token);</example>
        private async Task GetWorkOrderDetails(string workOrderId, CancellationToken token)
        {
            WorkOrderDetail workOrderDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(workOrderId))
                {
                    workOrderDetail = await VMService.DataService.VesselServiceCoreAPI.
                                          GetWorkOrderDetail(workOrderId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }

            // A null or cancelled result leaves WorkOrderDetails as it was, so the job-details and
            // report-form paths must still handle null.
            if (workOrderDetail != null)
            {
                WorkOrderDetails = new WorkOrderDetailViewModel(
                    workOrderDetail,
                    NavigationContext);
            }
        }

        /// <summary>
        /// View history.
        /// </summary>
        /// <example>ViewHistory();</example>
        /// <param name="workOrderHistoryId">The work order history identifier.</param>
        private void ViewHistory(string workOrderHistoryId)
        {
            // Navigation needs both a selected work order and a vessel; otherwise the command does
            // nothing.
            if (_selectedWorkOrder != null && _selectedVessel != null)
            {
                var navigationParameter = new PMSNavigationParameter
                                              {
                                                  WorkOrderId
                                                      =
                                                      _selectedWorkOrder.WorkOrderId,
                                                  ScheduleTaskId
                                                      =
                                                      _selectedWorkOrder.ScheduleTaskId,
                                                  ComponentId
                                                      =
                                                      _selectedWorkOrder.ComponentId,
                                                  ParentId = ID,
                                                  ShowBlueRibbonActions
                                                      =
                                                      true,
                                                  WorkOrderHistoryId =
                                                      workOrderHistoryId,
                                                  SelectedVessel = SelectedVessel
                                              };
                VMService.ModuleNavigationService.PlannedMaintenance.
                    NavigateWorkOrder(navigationParameter);
            }
        }

        /// <summary>
        /// Determines whether this instance can view counter history.
        /// </summary>
        /// <returns><c>true</c> if this instance can view counter history; otherwise, <c>false</c>.</returns>
        /// <example>CanViewCounterHistory();</example>
        private bool CanViewCounterHistory()
        {
            // Reads WorkOrderDetails without a null check; it needs loaded details whenever it is
            // evaluated.
            return !string.IsNullOrWhiteSpace(WorkOrderDetails.ComponentId) &&
                   !string.IsNullOrWhiteSpace(WorkOrderDetails.PprId);
        }

        /// <summary>
        /// Views the counter history detail.
        /// </summary>
        /// <example>ViewCounterHistory();</example>
        private void ViewCounterHistory()
        {
            // Uses SelectedVessel and WorkOrderDetails, so the command does nothing until both
            // are set.
            if (SelectedVessel == null || WorkOrderDetails == null)
            {
                return;
            }

            VMService.ModuleNavigationService.PlannedMaintenance.
                NavigateComponentCounterEditRunningHourDetails(
                    NavigationContext,
                    SelectedVessel.Identifier,
                    WorkOrderDetails.ComponentId,
                    WorkOrderDetails.PprId,
                    ID,
                    true);
        }

        #endregion 

        #region Public Methods

        /// <summary>
        /// Cleanup.
        /// </summary>
        /// <example>Cleanup()</example>
        public override void Cleanup()
        {
            // Each child is cleaned up before its reference is dropped, so its own resources are
            // released before the property change reaches the view.
            if (WorkOrderDetails != null)
            {
                WorkOrderDetails.Cleanup();
                WorkOrderDetails = null;
            }

            if (RelatedJobsDetailList != null)
            {
                RelatedJobsDetailList.Cleanup();
                RelatedJobsDetailList = null;
            }

            if (HoursDetailCollection != null)
            {
                HoursDetailCollection.Cleanup();
                HoursDetailCollection = null;
            }

            if (WorkOrderHistoryList != null)
            {
                WorkOrderHistoryList.Cleanup();
                WorkOrderHistoryList = null;
            }

            if (_jobDetailsCommand != null)
            {
                _jobDetailsCommand = null;
            }

            if (_viewSparesCommand != null)
            {
                _viewSparesCommand = null;
            }

            if (_viewReportFormCommand != null)
            {
                _viewReportFormCommand = null;
            }
            
            // Commands are dropped so their delegates stop holding this instance; the getters
            // would create new ones if read again.
            _viewCounterHistoryCommand = null;
            base.Cleanup();
        }

        #endregion // Public Methods
    }
}

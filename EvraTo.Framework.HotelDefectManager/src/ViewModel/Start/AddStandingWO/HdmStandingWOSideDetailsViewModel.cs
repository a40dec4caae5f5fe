using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Model.VesselHDM;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddStandingWO
{
    /// <summary>
    /// Detail ViewModel for the Timer Creation. Right side details of selected Standing Work Order
    /// </summary>
    public class HdmStandingWOSideDetailsViewModel : BaseDetailsViewModel<TriggerStandingWorkOrderViewModel>
    {
        #region Private Fields

        /// <summary>
        /// Hold Value for Selected Work Order
        /// </summary>
        private TriggerStandingWorkOrderViewModel _selectedWorkOrder;

        /// <summary>
        /// Hold Value for Vessel Id
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Hold Value for Vessel Name
        /// </summary>
        private string _vesselName;

        /// <summary>
        /// Hold Value for Work Order History List
        /// </summary>
        private SpecialisedObservableCollection<HotelDefectWOMaintenanceHistoryDetail> _workOrderHistoryList;

        /// <summary>
        /// Hold value for Component Name
        /// </summary>
        private string _componentName;

        /// <summary>
        /// Hold value for Job Name
        /// </summary>
        private string _jobName;

        /// <summary>
        /// Hold value for Total Required Spares
        /// </summary>
        private int _totalRequiredSpares;

        /// <summary>
        /// Hold value for Critical Spares 
        /// </summary>
        private int _critialSpares;

        /// <summary>
        /// Hold value for ROB Lesser than Required Spares
        /// </summary>
        private int _robLessThanReqSpares;

        /// <summary>
        /// Hold value for Hours Details
        /// </summary>
        private SpecialisedObservableCollection<HDMWorkOrderMappedRanks> _hoursDetailCollection;

        /// <summary>
        /// Hold value for Related Jobs Details
        /// </summary>
        private SpecialisedObservableCollection<HDMRelatedJobDetail> _RelatedJobsDetailList;

        /// <summary>
        /// Hold value for selected vessel
        /// </summary>
        private UserMenuItem _selectedVessel;

        /// <summary>
        /// Hold value for total man hours sum
        /// </summary>
        private decimal? _totalManHours;

        /// <summary>
        /// Hold value for Work Order Details
        /// </summary>
        private HotelDefectWorkOrderDetailViewModel _workOrderDetails;

        /// <summary>
        /// Hold value for visibility of Spare Details tab.
        /// </summary>
        private bool _isSpareDetailsVisible;

        /// <summary>
        /// Hold value for visibility of Hours Details tab.
        /// </summary>
        private bool _isRankHoursVisible;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets Work Order History List
        /// </summary>
        public SpecialisedObservableCollection<HotelDefectWOMaintenanceHistoryDetail> WorkOrderHistoryList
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
        /// Gets Component Name  
        /// </summary>
        public string ComponentName
        {
            get
            {
                return _componentName;
            }
        }

        /// <summary>
        /// Gets Job Name  
        /// </summary>
        public string JobName
        {
            get
            {
                return _jobName;
            }
        }

        /// <summary>
        /// Gets Total Required Spares  
        /// </summary>
        public int TotalRequiredSpares
        {
            get
            {
                return _totalRequiredSpares;
            }
        }

        /// <summary>
        /// Gets Critical Spares  
        /// </summary>
        public int CritialSpares
        {
            get
            {
                return _critialSpares;
            }
        }

        /// <summary>
        /// Gets Rob Less Than Rquired Spares  
        /// </summary>
        public int ROBLessThanReqSpares
        {
            get
            {
                return _robLessThanReqSpares;
            }
        }

        /// <summary>
        /// Gets Hours Details Collection  
        /// </summary>
        public SpecialisedObservableCollection<HDMWorkOrderMappedRanks> HoursDetailCollection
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
        /// Gets RelatedJobsDetailList  
        /// </summary>
        public SpecialisedObservableCollection<HDMRelatedJobDetail> RelatedJobsDetailList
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
        /// Gets Selected Vessel
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                Set(() => SelectedVessel, ref _selectedVessel, value);
            }
        }

        /// <summary>
        /// Gets Total Man Hours
        /// </summary>
        public decimal? TotalManHours
        {
            get
            {
                return _totalManHours;
            }
        }

        /// <summary>
        /// Gets WorkOrderDetails
        /// </summary>
        public HotelDefectWorkOrderDetailViewModel WorkOrderDetails
        {
            get { return _workOrderDetails; }
            set
            {
                Set(() => WorkOrderDetails, ref _workOrderDetails, value);
            }
        }

        /// <summary>
        /// Gets IsSpareDetailsVisible
        /// </summary>
        public bool IsSpareDetailsVisible
        {
            get { return _isSpareDetailsVisible; }
            set
            {
                Set(() => IsSpareDetailsVisible, ref _isSpareDetailsVisible, value);
            }
        }

        /// <summary>
        /// Gets IsRankHoursVisible
        /// </summary>
        public bool IsRankHoursVisible
        {
            get { return _isRankHoursVisible; }
            set
            {
                Set(() => IsRankHoursVisible, ref _isRankHoursVisible, value);
            }
        }

        #endregion

        #region CommandBindings

        /// <summary>
        /// Holds Job Details Command
        /// </summary>
        private RelayCommand _jobDetailsCommand;

        /// <summary>
        /// Gets Job Details Command
        /// </summary>
        public RelayCommand JobDetailsCommand
        {
            get { return _jobDetailsCommand ?? (_jobDetailsCommand = new RelayCommand(JobDetails)); }
        }

        /// <summary>
        /// Holds View Spares Command
        /// </summary>
        private RelayCommand _viewSparesCommand;

        /// <summary>
        /// Gets View Spares Command
        /// </summary>
        public RelayCommand ViewSparesCommand
        {
            get { return _viewSparesCommand ?? (_viewSparesCommand = new RelayCommand(ViewSpares, CanViewSpares)); }
        }

        /// <summary>
        /// Holds View Report Form Command
        /// </summary>
        private RelayCommand _viewReportFormCommand;

        /// <summary>
        /// Gets View Report Form Command
        /// </summary>
        public RelayCommand ViewReportFormCommand
        {
            get { return _viewReportFormCommand ?? (_viewReportFormCommand = new RelayCommand(ViewReportForm)); }
        }

        /// <summary>
        /// Holds View History Command
        /// </summary>
        private RelayCommand<string> _viewHistoryCommand;

        /// <summary>
        /// Gets View History Command
        /// </summary>
        public RelayCommand<string> ViewHistoryCommand
        {
            get { return _viewHistoryCommand ?? (_viewHistoryCommand = new RelayCommand<string>(ViewHistory)); }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the HdmStandingWOSideDetailsViewModel class.
        /// </summary>
        public HdmStandingWOSideDetailsViewModel(INavigationContext context, bool isVisible) : base(context)
        {
            IsVisible = isVisible;
        }

        /// <summary>
        ///  Design Time Constructor
        /// </summary>
        public HdmStandingWOSideDetailsViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Data Methods

        /// <summary>
        /// Refresh 
        /// </summary>
        /// <param name="entity">Selected standing work order</param>
        /// <param name="token">Cancellation Token</param>
        protected override async Task Refresh(TriggerStandingWorkOrderViewModel entity, CancellationToken token)
        {
            // A null entity skips loading but still refreshes the spares command state below, so
            // the button greys out when nothing is selected.
            if (entity != null)
            {
                // The entity is kept so the spares command, job details and report form can read
                // its PwoId and component name after the await returns.
                _selectedWorkOrder = entity;
                _jobName = entity.JobName;
                _componentName = entity.ComponentName;
                RaisePropertyChanged(() => JobName);
                RaisePropertyChanged(() => ComponentName);

                // The busy count is raised before the await and always lowered in finally, so a
                // cancelled or failed load never leaves the panel stuck busy.
                AddIsBusy();
                try
                {
                    await GetWorkOrderDetails(_selectedWorkOrder.PwoId, token);
                    await GetRelatedJobDetails(_selectedWorkOrder, token);
                }
                catch (OperationCanceledException)
                {
                    // Do nothing
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // The command is created lazily on first binding; raising CanExecuteChanged only once
            // it exists avoids creating it just to notify.
            if (_viewSparesCommand != null)
            {
                ViewSparesCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Reset 
        /// </summary>
        protected override void Reset()
        {
            // Fields are written directly and notified together at the end, so the view sees one
            // consistent reset rather than a series of partial states.
            _jobName = "";
            _componentName = "";
            if (RelatedJobsDetailList != null)
            {
                RelatedJobsDetailList.CleanupItems();
                RelatedJobsDetailList.Clear();
            }

            if (HoursDetailCollection != null)
            {
                HoursDetailCollection.CleanupItems();
                // Unlike the other two lists, this one is cleaned up rather than cleared; it is
                // always replaced by a new collection on the next load.
                HoursDetailCollection.Cleanup();
            }

            if (WorkOrderHistoryList != null)
            {
                WorkOrderHistoryList.CleanupItems();
                WorkOrderHistoryList.Clear();
            }

            if (WorkOrderDetails != null)
            {
                WorkOrderDetails = null;
            }

            _isSpareDetailsVisible = false;
            _isRankHoursVisible = false;
            // Zero is shown after a reset, while a loaded order with no mapped ranks shows null
            // instead, so the two cases can be told apart.
            _totalManHours = 0;
            _totalRequiredSpares = 0;
            _critialSpares = 0;
            _robLessThanReqSpares = 0;
            RaisePropertyChanged(() => TotalManHours);
            RaisePropertyChanged(() => JobName);
            RaisePropertyChanged(() => ComponentName);
            RaisePropertyChanged(() => TotalRequiredSpares);
            RaisePropertyChanged(() => CritialSpares);
            RaisePropertyChanged(() => ROBLessThanReqSpares);
            RaisePropertyChanged(() => IsSpareDetailsVisible);
            RaisePropertyChanged(() => IsRankHoursVisible);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Method to View Report Form.
        /// </summary>
        private void ViewReportForm()
        {
            var rfParameters = new ReportFormParameters();
            rfParameters.ParentTable = FormParentTable.HOTEL_DEFECT;
            // WorkOrderDetails is null until a side detail has loaded, so the grouping id and job
            // name may be null when the form opens early.
            rfParameters.GroupingId = WorkOrderDetails?.PjlId;
            rfParameters.GroupTable = FormGroupTable.HOTEL_DEFECT_JOB;
            // _vesselName is never assigned in this class, so the report form receives whatever
            // default it holds.
            rfParameters.VesselName = _vesselName;
            rfParameters.ComponentName = _selectedWorkOrder?.ComponentName;
            rfParameters.JobName = WorkOrderDetails?.JobName;
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportForm(this.NavigationContext, rfParameters);
        }

        /// <summary>
        /// Method to determine if can view spares.
        /// </summary>
        private bool CanViewSpares()
        {
            // Both the selection and the loaded WorkOrderDetails are checked, so the command stays
            // disabled while the details are missing.
            return _selectedWorkOrder != null && WorkOrderDetails != null && WorkOrderDetails.Entity != null;
        }

        /// <summary>
        /// Method to View Spares.
        /// </summary>
        private void ViewSpares()
        {
            if (WorkOrderDetails != null && WorkOrderDetails.Entity != null)
            {
                VMService.ModuleNavigationService.HotelDefectManager.NavigateWorkOrderSpareDetails(this.NavigationContext, WorkOrderDetails.Entity);
            }
        }

        /// <summary>
        /// Method to View Job Details.
        /// </summary>
        private void JobDetails()
        {
            // Both the loaded detail and the selection are needed because navigation passes the
            // detail entity together with the selected order's PwoId.
            if (WorkOrderDetails != null && _selectedWorkOrder != null)
            {
                VMService.ModuleNavigationService.HotelDefectManager.NavigateWorkOrderJobDescription(this.NavigationContext, WorkOrderDetails.Entity,
                                                                                                    _selectedWorkOrder.PwoId);
            }
        }

        /// <summary>
        /// Method to Get Work Order Responsible Ranks.
        /// </summary>
        private void GetWorkOrderResponsibleRanks()
        {
            // Callers must ensure WorkOrderDetails and its Entity are non-null; only the
            // MappedRanks list itself is checked here.
            if (WorkOrderDetails.Entity.MappedRanks != null && WorkOrderDetails.Entity.MappedRanks.Any())
            {
                IsRankHoursVisible = true;

                // Set HoursDetailCollection
                HoursDetailCollection = new SpecialisedObservableCollection<HDMWorkOrderMappedRanks>(NavigationContext, WorkOrderDetails.Entity.MappedRanks);

                // Nullable decimals are summed with null entries skipped, so ranks 2.5, null and
                // 1.5 give 4.0; if every entry is null the sum is 0, not null.
                _totalManHours = HoursDetailCollection.Select(x => x.ManHours).Sum();

                RaisePropertyChanged(() => TotalManHours);
            }
            else
            {
                IsRankHoursVisible = false;
                // Null rather than zero marks "no ranks mapped", which differs from a reset panel
                // showing 0.
                _totalManHours = null;
                RaisePropertyChanged(() => TotalManHours);
                // Set HoursDetailCollection
                HoursDetailCollection = new SpecialisedObservableCollection<HDMWorkOrderMappedRanks>(NavigationContext);
            }
        }

        /// <summary>
        /// Method to Get Work Order History.
        /// </summary>
        private void GetWorkOrderHistory()
        {
            // An empty collection, not null, is assigned when there is no history, so bindings
            // always have a list to show.
            if (WorkOrderDetails.Entity.MaintenanceHistoryDetail != null && WorkOrderDetails.Entity.MaintenanceHistoryDetail.Any())
            {
                // Set HistoryCollection
                WorkOrderHistoryList = new SpecialisedObservableCollection<HotelDefectWOMaintenanceHistoryDetail>(NavigationContext,
                                                                        WorkOrderDetails.Entity.MaintenanceHistoryDetail);
            }
            else
            {
                // Set empty HistoryCollection
                WorkOrderHistoryList = new SpecialisedObservableCollection<HotelDefectWOMaintenanceHistoryDetail>(NavigationContext);
            }
        }

        /// <summary>
        /// Method to Get Related Task
        /// </summary>
        /// <param name="selectedWorkOrder">selected work order</param>
        /// <param name="token">Cancellation Token.</param>
        private async Task GetRelatedJobDetails(TriggerStandingWorkOrderViewModel selectedWorkOrder,
                                                CancellationToken token)
        {
            var request = new RelatedJobsDetailRequest()
            {
                VesselId = _selectedVessel.Identifier,
                WorkOrderId = selectedWorkOrder.PwoId,
            };

            List<HDMRelatedJobDetail> relatedJobDetail = null;

            // Only cancellation is caught; any other service error propagates to the caller.
            try
            {
                relatedJobDetail = await VMService.DataService.VesselHDMService.GetHDMRelatedJobs(request, token);
            }
            catch (OperationCanceledException)
            {
                // Do nothing
            }

            // A null result from cancellation and an empty result both end in an empty collection.
            if (relatedJobDetail != null && relatedJobDetail.Any())
            {
                RelatedJobsDetailList = new SpecialisedObservableCollection<HDMRelatedJobDetail>(NavigationContext, relatedJobDetail);
            }
            else
            {
                RelatedJobsDetailList = new SpecialisedObservableCollection<HDMRelatedJobDetail>(NavigationContext);
            }
        }

        /// <summary>
        /// Method to Get Spare Details.
        /// </summary>
        private void GetSpareDetails()
        {
            // Counters are cleared first so an order without spares does not keep the previous
            // order's figures; they are only notified when spares exist.
            _totalRequiredSpares = 0;
            _critialSpares = 0;
            _robLessThanReqSpares = 0;
            IsSpareDetailsVisible = false;

            if (WorkOrderDetails.Entity.RequiredSpares != null && WorkOrderDetails.Entity.RequiredSpares.Any())
            {
                IsSpareDetailsVisible = true;
                _totalRequiredSpares = WorkOrderDetails.Entity.RequiredSpares.Count;
                // IsCritical is compared to true so a nullable flag counts only when explicitly
                // set; for example, five spares with two flagged gives 2.
                _critialSpares = WorkOrderDetails.Entity.RequiredSpares.Where(x => x.IsCritical == true).Count();
                // Counts spares whose stock on board is below the quantity needed; for example,
                // ROB 1 against 3 needed counts, while 3 against 3 does not.
                _robLessThanReqSpares = WorkOrderDetails.Entity.RequiredSpares.Where(x => x.ROB < x.QuantityNeeded).Count();

                RaisePropertyChanged(() => TotalRequiredSpares);
                RaisePropertyChanged(() => CritialSpares);
                RaisePropertyChanged(() => ROBLessThanReqSpares);
            }
        }

        /// <summary>
        /// Method to Get Work Order Details.
        /// </summary>
        /// <param name="workOrderId">work Order Id.</param>
        /// <param name="token">Cancellation Token.</param>
        private async Task GetWorkOrderDetails(string workOrderId, CancellationToken token)
        {
            HotelDefectWorkOrderDetail workOrderDetail = null;

            try
            {
                // A blank id skips the request, leaving workOrderDetail null, so the previous
                // WorkOrderDetails stays in place.
                if (!string.IsNullOrWhiteSpace(workOrderId))
                {
                    // SelectedVessel must be set before a refresh with a non-blank id, because its
                    // Identifier is read without a null check.
                    var request = new GetHotelDefectWOSideDetailRequest()
                    {
                        VesselId = _selectedVessel.Identifier,
                        HdwId = workOrderId
                    };

                    workOrderDetail = await VMService.DataService.VesselHDMService.GetHotelDefectWOSideDetail(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothing
            }

            if (workOrderDetail != null)
            {
                ////Initialize WorkOrderDetails                
                WorkOrderDetails = new HotelDefectWorkOrderDetailViewModel(workOrderDetail, NavigationContext, false);

                // The spare, history and rank helpers read WorkOrderDetails.Entity without checks,
                // so they run only when the entity is present.
                if (WorkOrderDetails != null && WorkOrderDetails.Entity != null)
                {
                    GetSpareDetails();
                    GetWorkOrderHistory();
                    GetWorkOrderResponsibleRanks();
                }
            }
        }

        /// <summary>
        /// Method to view History.
        /// </summary>
        /// <param name="workOrderHistoryId">work Order History Id.</param>
        private void ViewHistory(string workOrderHistoryId)
        {
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Gets the Clean up Method
        /// </summary>
        public override void Cleanup()
        {
            // The selected order and the loaded details are cleaned up before the base, because
            // this view model holds them as well as the base.
            if (_workOrderHistoryList != null)
            {
                _workOrderHistoryList.Cleanup();
                _workOrderHistoryList = null;
            }

            if (_selectedWorkOrder != null)
            {
                _selectedWorkOrder.Cleanup();
                _selectedWorkOrder = null;
            }

            if (_workOrderDetails != null)
            {
                _workOrderDetails.Cleanup();
                _workOrderDetails = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}

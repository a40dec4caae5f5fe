/*
 * Backs a side panel that shows the details of one hotel defect work order picked from a work
 * basket. The order comes in through the constructor, and SelectedVessel must be set before
 * GetDetails runs, because both data requests read its Identifier. GetDetails fetches the
 * work-order side detail and then the related jobs, one after the other, under the busy indicator.
 * The loaded detail then fills the spare counts, the maintenance history and the rank man-hours.
 * Commands open the job description, spares, report form and history screens using the loaded
 * detail and the selected order, and Reset and Cleanup release what was loaded.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.SideDetails
{
    public class HdmWorkOrderSideDetailsViewModel : BaseViewModel
    {
        #region "Fields"

        /// <summary>
        /// The work order chosen in the basket, set only by the constructor; its HdwId keys the
        /// detail and related-jobs requests as well as the job-description and history navigation.
        /// </summary>
        private EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager.HotelDefectWorkBasketResponseViewModel _selectedWorkOrder;
        private bool _isSpareDetailsVisible;
        private bool _isRankHoursVisible;
        private HotelDefectWorkOrderDetailViewModel _workOrderDetails;
        private string _componentName;
        private string _jobName;
        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// These three counters back read-only properties, so every write to them must be followed
        /// by an explicit RaisePropertyChanged for bound views to update.
        /// </summary>
        private int _totalRequiredSpares;
        private int _critialSpares;
        private int _robLessThanReqSpares;
        private SpecialisedObservableCollection<HDMWorkOrderMappedRanks> _hoursDetailCollection;
        private SpecialisedObservableCollection<HDMRelatedJobDetail> _RelatedJobsDetailList;
        private SpecialisedObservableCollection<HotelDefectWOMaintenanceHistoryDetail> _workOrderHistoryList;
        /// <summary>
        /// Holds the sum of the mapped ranks' man-hours; it is set to null when the loaded detail
        /// has no mapped ranks.
        /// </summary>
        private decimal? _totalManHours;
        private int? _leftHours;
        private bool _isComponentCounterReadingsUpdated;
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Backs the read-only IsLeftHoursVisible; GetDetails sets it to false and raises the
        /// change before loading.
        /// </summary>
        private bool _isLeftHoursVisible;
        #endregion

        #region "Property"

        public bool IsSpareDetailsVisible
        {
            get { return _isSpareDetailsVisible; }
            set { Set(() => IsSpareDetailsVisible, ref _isSpareDetailsVisible, value); }
        }

        public bool IsRankHoursVisible
        {
            get { return _isRankHoursVisible; }
            set { Set(() => IsRankHoursVisible, ref _isRankHoursVisible, value); }
        }

        public HotelDefectWorkOrderDetailViewModel WorkOrderDetails
        {
            get { return _workOrderDetails; }
            set { this.Set(() => this.WorkOrderDetails, ref _workOrderDetails, value); }
        }

        public string ComponentName
        {
            get { return _componentName; }
            set { this.Set(() => this.ComponentName, ref _componentName, value); }
        }

        public string JobName
        {
            get { return _jobName; }
            set { this.Set(() => this.JobName, ref _jobName, value); }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set { this.Set(() => this.VesselId, ref _vesselId, value); }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set { this.Set(() => this.VesselName, ref _vesselName, value); }
        }

        /// <summary>
        /// The property has no setter; GetSpareDetails and the design constructor write the field
        /// and raise the change themselves.
        /// </summary>
        public int TotalRequiredSpares
        {
            get { return _totalRequiredSpares; }
        }

        public int CritialSpares
        {
            get { return _critialSpares; }

        }

        public int ROBLessThanReqSpares
        {
            get { return _robLessThanReqSpares; }
        }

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
        /// Read-only; it is recalculated by GetWorkOrderResponsibleRanks and by Reset, both of
        /// which raise the change notification by hand.
        /// </summary>
        public decimal? TotalManHours
        {
            get { return _totalManHours; }
        }

        public int? LeftHours
        {
            get { return _leftHours; }
            set
            {
                Set(() => this.LeftHours, ref _leftHours, value);
                
            }
        }

        /// <summary>
        /// This value is not loaded here; it is only forwarded to the history screen as
        /// IsComponentCounterUpdated when ViewHistory navigates.
        /// </summary>
        public bool IsComponentCounterReadingsUpdated
        {
            get { return _isComponentCounterReadingsUpdated; }
            set
            {
                Set(() => this.IsComponentCounterReadingsUpdated, ref _isComponentCounterReadingsUpdated, value);
            }
        }

        /// <summary>
        /// Its Identifier becomes VesselId in both service requests, and the whole item is passed
        /// on to the history navigation, so it must be assigned before GetDetails.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        public bool IsLeftHoursVisible
        {
            get { return this._isLeftHoursVisible; }
        }
        #endregion

        #region "Constructor"

        /// <summary>
        /// Only stores the order; nothing is fetched until GetDetails is awaited.
        /// </summary>
        public HdmWorkOrderSideDetailsViewModel(INavigationContext context, EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager.HotelDefectWorkBasketResponseViewModel selectedWorkOrder)
            : base(context)
        {
            _selectedWorkOrder = selectedWorkOrder;
        }

        /// <summary>
        /// Designer-only constructor. Every sample value is assigned inside the IsInDesignMode
        /// check, so at run time this constructor leaves all collections null.
        /// </summary>
        public HdmWorkOrderSideDetailsViewModel()
            : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                INavigationContext context = NavigationContext.DesignContext();

                this.WorkOrderHistoryList = new SpecialisedObservableCollection<HotelDefectWOMaintenanceHistoryDetail>(context, new List<HotelDefectWOMaintenanceHistoryDetail> {
                    new HotelDefectWOMaintenanceHistoryDetail()
                    {
                        DueDate = DateTime.Now.Date.AddDays(-5),
                        CompletionDate = DateTime.Now.Date.AddDays(-5),
                        LastUpdatedBy = "Jordan Avery",
                        LastUpdatedDate = DateTime.Now.Date.AddDays(-5)
                    } ,
                    new HotelDefectWOMaintenanceHistoryDetail()
                    {
                        DueDate = DateTime.Now.Date.AddDays(-4),
                        CompletionDate = DateTime.Now.Date.AddDays(-2),
                        LastUpdatedBy = "Jordan Avery",
                        LastUpdatedDate = DateTime.Now.Date.AddDays(-2)
                    } });

                ComponentName = "Main Engine";
                JobName = "ME Emergency Console Control";

                this.IsSpareDetailsVisible = true;
                this.IsRankHoursVisible = true;

                this.WorkOrderDetails = new HotelDefectWorkOrderDetailViewModel(
                   new HotelDefectWorkOrderDetail
                   {
                       DueDate = DateTime.Now,
                       IntervalValue = 16000,
                       JobDescription = "Job Description",
                       Type = "Class",
                       ResponsibilityShortCode = "C/E",
                       IntervalType = "H",
                       StatusShortCode = EnumsHelper.GetDescription<HotelDefectWorkOrderStatus>(HotelDefectWorkOrderStatus.Overdue),
                   },
                   NavigationContext.DesignContext());

                this.RelatedJobsDetailList = new SpecialisedObservableCollection<HDMRelatedJobDetail>(NavigationContext.DesignContext(), new List<HDMRelatedJobDetail>() {
                    new HDMRelatedJobDetail(){ DueDate = DateTime.Now, Interval = 12, IntervalType = "Month", WorkOrderName = "BATTERY - RENEW", JobType= "Renew" },
                    new HDMRelatedJobDetail(){ DueDate = DateTime.Now, Interval = 1, IntervalType = "Month", WorkOrderName = "EPIRB TESTS - INSPECT", JobType = "Inspection" },
                });

                const int regularRank = 4;
                const int promotedRank = 6;

                this.HoursDetailCollection = new SpecialisedObservableCollection<HDMWorkOrderMappedRanks>(NavigationContext.DesignContext(), new List<HDMWorkOrderMappedRanks>() {
                    new HDMWorkOrderMappedRanks() { Rank = "Sr. Trainee Wiper", ManHours = regularRank },
                    new HDMWorkOrderMappedRanks() { Rank = "Engine Driver", ManHours = promotedRank }
                });

                // The two sample ranks carry 4 and 6 man-hours, so TotalManHours shows 10 in the
                // designer.
                this._totalManHours = this.HoursDetailCollection.Select(x => x.ManHours).Sum();
                RaisePropertyChanged(() => this.TotalManHours);

                // Written to fields because the properties have no setters; the following
                // notifications are what make the designer show 3, 1 and 1.
                this._totalRequiredSpares = 3;
                this._critialSpares = 1;
                this._robLessThanReqSpares = 1;
                RaisePropertyChanged(() => this.TotalRequiredSpares);
                RaisePropertyChanged(() => this.CritialSpares);
                RaisePropertyChanged(() => this.ROBLessThanReqSpares);
            }
        }

        #endregion

        #region "Commands"

        private RelayCommand _jobDetailsCommand;
        public RelayCommand JobDetailsCommand
        {
            // Created lazily on first read; after Cleanup has nulled the field, a later read would
            // build a fresh command.
            get { return _jobDetailsCommand ?? (_jobDetailsCommand = new RelayCommand(JobDetails)); }
        }

        private RelayCommand _viewSparesCommand;
        public RelayCommand ViewSparesCommand
        {
            // Enablement comes from CanViewSpares, and GetDetails calls RaiseCanExecuteChanged
            // after loading so the button state follows the new detail.
            get { return _viewSparesCommand ?? (_viewSparesCommand = new RelayCommand(ViewSpares, CanViewSpares)); }
        }




        #endregion

        #region "Public Method"

        private RelayCommand _viewReportFormCommand;

        public RelayCommand ViewReportFormCommand
        {
            get { return _viewReportFormCommand ?? (_viewReportFormCommand = new RelayCommand(ViewReportForm)); }
        }


        private RelayCommand<string> _viewHistoryCommand;
        public RelayCommand<string> ViewHistoryCommand
        {
            // The string argument is the history entry id, forwarded unchanged as
            // WorkOrderHistoryId.
            get { return _viewHistoryCommand ?? (_viewHistoryCommand = new RelayCommand<string>(ViewHistory)); }
        }


        /// <summary>
        /// Prepares the panel for reuse without disposing it. The related-jobs and history
        /// collections are emptied in place, so bound views keep the same instances, while the
        /// selected order and vessel are left untouched.
        /// </summary>
        public void Reset()
        {
            this.JobName = "";
            this.ComponentName = "";

            if (this.WorkOrderDetails != null)
            {
                this.WorkOrderDetails = null;
            }

            if (this.RelatedJobsDetailList != null)
            {
                this.RelatedJobsDetailList.CleanupItems();
                this.RelatedJobsDetailList.Clear();

            }

            if (this.HoursDetailCollection != null)
            {
                // Items are cleaned up before the collection itself is cleaned up, the same order
                // that is used for the other lists.
                this.HoursDetailCollection.CleanupItems();
                this.HoursDetailCollection.Cleanup();
            }

            if (this.WorkOrderHistoryList != null)
            {
                this.WorkOrderHistoryList.CleanupItems();
                this.WorkOrderHistoryList.Clear();
            }

            // default(decimal) converts to 0, so after Reset TotalManHours reads 0 rather than the
            // null set when no ranks exist.
            this._totalManHours = default(decimal);
            this._totalRequiredSpares = 0;
            this._critialSpares = 0;
            this._robLessThanReqSpares = 0;

            RaisePropertyChanged(() => this.TotalManHours);
        }

        /// <summary>
        /// Loading runs only when an order with a non-blank HdwId was supplied. AddIsBusy and
        /// RemoveIsBusy are paired through finally, so the busy state is always released, including
        /// on cancellation, which is swallowed rather than passed to the caller.
        /// </summary>
        public async Task GetDetails(CancellationToken token)
        {
            _isLeftHoursVisible = false;
            this.RaisePropertyChanged(() => this.IsLeftHoursVisible);
            if (this._selectedWorkOrder != null && !string.IsNullOrWhiteSpace(this._selectedWorkOrder.HdwId))
            {
                AddIsBusy();

                try
                {
                    // The order matters: related jobs are requested only after the detail call
                    // returns. Both calls catch their own OperationCanceledException, so a
                    // cancelled detail request still leads to the related-jobs request.
                    await GetWorkOrderDetails(this._selectedWorkOrder.HdwId, token);
                    await GetRelatedJobDetails(token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }


            }

            // The backing field is checked instead of the property, so the command is not created
            // only to raise CanExecuteChanged when nothing has ever bound to it.
            if (this._viewSparesCommand != null)
            {
                this.ViewSparesCommand.RaiseCanExecuteChanged();
            }


        }
        #endregion

        #region "Private Methods"
        /// <summary>
        /// Builds report-form parameters from the loaded detail and the selected order. The
        /// null-conditional reads leave GroupingId, ComponentName and JobName null when nothing has
        /// loaded, instead of throwing.
        /// </summary>
        private void ViewReportForm()
        {
            ReportFormParameters formParameters = new ReportFormParameters();
            formParameters.ParentTable = FormParentTable.HotelDefect;
            formParameters.GroupingId = this.WorkOrderDetails?.PjlId;
            formParameters.GroupTable = FormGroupTable.WOVessel;
            formParameters.VesselName = this.VesselName;
            formParameters.ComponentName = _selectedWorkOrder?.EquipmentName;
            formParameters.JobName = this.WorkOrderDetails?.JobName;
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportForm(NavigationContext, formParameters);
        }

        /// <summary>
        /// Enabled once an order was supplied and its detail has loaded.
        /// </summary>
        private bool CanViewSpares()
        {
            return this._selectedWorkOrder != null && this.WorkOrderDetails != null && this.WorkOrderDetails.Entity != null;
        }

        /// <summary>
        /// Repeats the CanViewSpares condition, so calling Execute directly does nothing while no
        /// detail entity is loaded.
        /// </summary>
        private void ViewSpares()
        {
            if (this.WorkOrderDetails != null && this.WorkOrderDetails.Entity != null)
            {
                this.VMService.ModuleNavigationService.HotelDefectManager.NavigateWorkOrderSpareDetails(NavigationContext, this.WorkOrderDetails.Entity);
            }
        }

        /// <summary>
        /// Requires both a loaded detail view model and a selected order, and passes the order's
        /// HdwId along with the detail entity.
        /// </summary>
        private void JobDetails()
        {
            if (this.WorkOrderDetails != null && this._selectedWorkOrder != null)
            {
                this.VMService.ModuleNavigationService.HotelDefectManager.NavigateWorkOrderJobDescription(
                    NavigationContext, this.WorkOrderDetails.Entity, this._selectedWorkOrder.HdwId);
            }
        }

        /// <summary>
        /// Called only after WorkOrderDetails.Entity is known to be non-null. When mapped ranks
        /// exist, the panel shows them and sums their ManHours; for example, ranks with 2 and 3
        /// hours give a TotalManHours of 5.
        /// </summary>
        private void GetWorkOrderResponsibleRanks()
        {
            if (this.WorkOrderDetails.Entity.MappedRanks != null && this.WorkOrderDetails.Entity.MappedRanks.Any())
            {
                this.IsRankHoursVisible = true;
                this.HoursDetailCollection = new SpecialisedObservableCollection<HDMWorkOrderMappedRanks>(NavigationContext, this.WorkOrderDetails.Entity.MappedRanks);
                this._totalManHours = this.HoursDetailCollection.Select(x => x.ManHours).Sum();
                this.RaisePropertyChanged(() => this.TotalManHours);
            }
            else
            {
                // In this branch HoursDetailCollection is not replaced, so it keeps whatever it
                // held before while the section is hidden.
                this.IsRankHoursVisible = false;
                this._totalManHours = default(decimal?);
                this.RaisePropertyChanged(() => this.TotalManHours);
            }
        }

        /// <summary>
        /// Both branches assign a new collection, so after a detail loads, WorkOrderHistoryList is
        /// never null, even when there is no history.
        /// </summary>
        private void GetWorkOrderHistory()
        {
            if (this.WorkOrderDetails.Entity.MaintenanceHistoryDetail != null && this.WorkOrderDetails.Entity.MaintenanceHistoryDetail.Any())
            {
                this.WorkOrderHistoryList = new SpecialisedObservableCollection<HotelDefectWOMaintenanceHistoryDetail>(NavigationContext, this.WorkOrderDetails.Entity.MaintenanceHistoryDetail);
            }
            else
            {
                this.WorkOrderHistoryList = new SpecialisedObservableCollection<HotelDefectWOMaintenanceHistoryDetail>(NavigationContext);
            }
        }

        /// <summary>
        /// Loads related jobs for the selected work order on the selected vessel. On
        /// cancellation or an empty result the list becomes a new empty collection instead of null.
        /// </summary>
        private async Task GetRelatedJobDetails(CancellationToken token)
        {
            // Reads _selectedVessel.Identifier directly, so the vessel must already be set; the
            // order's HdwId identifies the work order.
            RelatedJobsDetailRequest request = new RelatedJobsDetailRequest()
            {
                VesselId = _selectedVessel.Identifier,
                WorkOrderId = _selectedWorkOrder.HdwId,

            };

            List<HDMRelatedJobDetail> relatedJobDetail = null;
            try
            {
                relatedJobDetail = await VMService.DataService.VesselHDMService.GetHDMRelatedJobs(request, token);
            }
            catch (OperationCanceledException)
            {
            }

            // A null result covers both a cancelled request and a service that returned nothing;
            // either way the list is replaced with an empty collection.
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
        /// Counters are zeroed and the section is hidden before the check, so a detail without
        /// spares never shows counts from an earlier order. For example, three spares with one
        /// marked critical and one whose ROB is 2 against 5 needed give the counts 3, 1 and 1.
        /// </summary>
        private void GetSpareDetails()
        {
            this._totalRequiredSpares = 0;
            this._critialSpares = 0;
            this._robLessThanReqSpares = 0;
            this.IsSpareDetailsVisible = false;

            if (this.WorkOrderDetails.Entity.RequiredSpares != null && this.WorkOrderDetails.Entity.RequiredSpares.Any())
            {
                this.IsSpareDetailsVisible = true;

                this._totalRequiredSpares = this.WorkOrderDetails.Entity.RequiredSpares.Count;
                this._critialSpares = this.WorkOrderDetails.Entity.RequiredSpares.Where(x => x.IsCritical).Count();
                // The comparison is strict, so a spare whose ROB exactly equals QuantityNeeded is
                // not counted as short.
                this._robLessThanReqSpares = this.WorkOrderDetails.Entity.RequiredSpares.Where(x => x.ROB < x.QuantityNeeded).Count();

                this.RaisePropertyChanged(() => this.TotalRequiredSpares);
                this.RaisePropertyChanged(() => this.CritialSpares);
                this.RaisePropertyChanged(() => this.ROBLessThanReqSpares);
            }
        }
        /// <summary>
        /// A blank id skips the request entirely. If the request is cancelled or returns null, the
        /// existing WorkOrderDetails and its derived lists stay as they were.
        /// </summary>
        private async Task GetWorkOrderDetails(string workOrderId, CancellationToken token)
        {
            HotelDefectWorkOrderDetail workOrderDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(workOrderId))
                {
                    workOrderDetail = await VMService.DataService.VesselHDMService.GetHotelDefectWOSideDetail(new GetHotelDefectWOSideDetailRequest() { VesselId = _selectedVessel.Identifier, HdwId = workOrderId }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (workOrderDetail != null)
            {
                this.WorkOrderDetails = new HotelDefectWorkOrderDetailViewModel(workOrderDetail, NavigationContext, false);

                // The three helpers all read Entity, which is why they run only inside this null
                // check; they fill the spare counts, the history and the rank hours in that order.
                if (this.WorkOrderDetails != null && this.WorkOrderDetails.Entity != null)
                {
                    this.GetSpareDetails();
                    this.GetWorkOrderHistory();
                    this.GetWorkOrderResponsibleRanks();
                }
            }
        }

        /// <summary>
        /// Navigation happens only when an order was supplied. The model combines the order's ids,
        /// status and reschedule count with this view model's ID as the parent, the selected vessel
        /// and the chosen history entry.
        /// </summary>
        private void ViewHistory(string workOrderHistoryId)
        {
            if (this._selectedWorkOrder != null)
            {
                NavigateWorkOrderViewModel navigateWorkOrderViewModel = new NavigateWorkOrderViewModel()
                {
                    WorkOrderId = this._selectedWorkOrder.HdwId,
                    ParentId = this.ID,
                    ComponentId = _selectedWorkOrder.PtrId,
                    WorkOrderStatusId = _selectedWorkOrder.StatusId,
                    SelectedVessel = this._selectedVessel,
                    WorkOrderHistoryId = workOrderHistoryId,
                    RescheduleCount = this._selectedWorkOrder.RescheduleCount,
                    IsComponentCounterUpdated = this._isComponentCounterReadingsUpdated,
                };

                VMService.ModuleNavigationService.HotelDefectManager.NavigateWorkOrder(navigateWorkOrderViewModel);
            }
        }

        /// <summary>
        /// Each child view model and collection is cleaned up before its property is set to null,
        /// so views see the change. The command fields are dropped, and base.Cleanup runs last,
        /// after this class's own state has been released.
        /// </summary>
        public override void Cleanup()
        {
            if (this.WorkOrderDetails != null)
            {
                this.WorkOrderDetails.Cleanup();
                this.WorkOrderDetails = null;
            }

            if (this.RelatedJobsDetailList != null)
            {
                this.RelatedJobsDetailList.Cleanup();
                this.RelatedJobsDetailList = null;
            }

            if (this.HoursDetailCollection != null)
            {
                this.HoursDetailCollection.Cleanup();
                this.HoursDetailCollection = null;
            }

            if (this.WorkOrderHistoryList != null)
            {
                this.WorkOrderHistoryList.Cleanup();
                this.WorkOrderHistoryList = null;
            }

            if (this._jobDetailsCommand != null)
            {
                _jobDetailsCommand = null;
            }

            if (this._viewSparesCommand != null)
            {
                this._viewSparesCommand = null;
            }


            if (_viewReportFormCommand != null)
            {
                _viewReportFormCommand = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}

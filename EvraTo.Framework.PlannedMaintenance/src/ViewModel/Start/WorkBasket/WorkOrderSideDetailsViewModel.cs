/*
 * Chooses and loads the side panel shown for a work order selected in the work basket. Refresh
 * looks at the order's indication type and then its status to pick one of four child view models:
 * certificate, defect, reported, or plain job details. It stores a new instance in SideDetails,
 * hands it vessel context and awaits its GetDetails. Reset passes through to whichever child is
 * current, and Cleanup drops the reference. SelectedVessel and IsComponentCounterReadingsUpdated
 * are copied into a child only when it is created, so they must be set before Refresh to take
 * effect.
 */
using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using System.Threading;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Custom.DefectManager;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    public class WorkOrderSideDetailsViewModel : BaseDetailsViewModel<WorkBasketDetailResponseViewModel>
    {
        #region VARIABLE DECLARATION
        /// <summary>
        /// Typed as the common base so it can hold any of the four children that Refresh creates;
        /// Reset type-tests it to reach the matching Reset.
        /// </summary>
        private BaseViewModel _sideDetails;
        /// <summary>
        /// Set by the constructor or the VesselId setter, and read only when building a defect
        /// panel.
        /// </summary>
        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// Copied into non-defect children, and only when a vessel is selected; changing it later
        /// does not update a child that already exists.
        /// </summary>
        private bool _isComponentCounterReadingsUpdated;
        /// <summary>
        /// Acts as the gate for copying vessel context into non-defect children: while it is null,
        /// they keep their own defaults.
        /// </summary>
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// True only after Refresh handled a Defect indication type; every other branch sets it
        /// back to false.
        /// </summary>
        private bool _isDefectWorkOrder;
        #endregion

        #region PROPERTY DECLARATION
        public BaseViewModel SideDetails
        {
            get
            {
                return _sideDetails;
            }
            set
            {
                Set(() => SideDetails, ref _sideDetails, value);
            }
        }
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
        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }
        public bool IsComponentCounterReadingsUpdated
        {
            get
            {
                return _isComponentCounterReadingsUpdated;
            }
            set
            {
                Set(() => IsComponentCounterReadingsUpdated, ref _isComponentCounterReadingsUpdated, value);
            }
        }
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
        public bool IsDefectWorkOrder
        {
            get
            {
                return _isDefectWorkOrder;
            }
            set
            {
                Set(() => IsDefectWorkOrder, ref _isDefectWorkOrder, value);
            }
        }
        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// SideDetails starts as a job detail panel over an empty response, so something is bound
        /// before the first Refresh; GetDetails is not called here. The vessel id goes straight
        /// into the field, so no change notification fires for VesselId.
        /// </summary>
        public WorkOrderSideDetailsViewModel(INavigationContext context, string vesselId,bool isDetailVisible) : base(context)
        {
            this.IsVisible = isDetailVisible;
            _vesselId = vesselId;
            SideDetails = new WorkOrderJobDetailViewModel(NavigationContext, new WorkBasketDetailResponseViewModel());
        }
        
        /// <summary>
        /// Builds against the design-time navigation context, with no vessel and the default side
        /// panel.
        /// </summary>
        public WorkOrderSideDetailsViewModel() : base(Framework.Common.Services.Default.NavigationContext.DesignContext())
        { }

        #endregion

        #region FUNCTION DECLARATION

        /// <summary>
        /// A null selection leaves SideDetails unchanged. Indication type takes priority over
        /// status: a certificate-repair order gets the certificate panel whatever its status. Only
        /// orders that are neither certificate nor defect fall to the status check, for example
        /// status Submitted giving the reported panel and any other status giving the job panel.
        /// </summary>
        protected override async Task Refresh(WorkBasketDetailResponseViewModel selectedWorkOrder, CancellationToken token)
        {
            if(selectedWorkOrder != null)
            {   
                if(!string.IsNullOrWhiteSpace(selectedWorkOrder.WorkOrderIndicationTypeId))
                {
                    // The type ids are matched by plain string equality against EnumsHelper keys,
                    // so an id that differs in any way from a key counts as an unknown type and
                    // drops to the status check.
                    if(selectedWorkOrder.WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.CertificateRepair))
                    {
                        IsDefectWorkOrder = false;
                        await SetWorkOrderCertificateSideDetails(selectedWorkOrder, token);
                    }
                    else if(selectedWorkOrder.WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Defect))
                    {
                        IsDefectWorkOrder = true;
                        await SetDefectWorkOrderSideDetails(selectedWorkOrder, token);
                    }
                    else
                    {
                        IsDefectWorkOrder = false;
                        if (IsReportedWorkOrder(selectedWorkOrder.WorkOrderStatusId))
                        {
                            await SetReportedWorkOrderDetails(selectedWorkOrder, token);
                        }
                        else
                        {
                            await SetWorkOrderSideDetails(selectedWorkOrder, token);
                        }
                    }
                }
                else
                {
                    // A blank or whitespace indication type is handled exactly like an unknown
                    // type: only the status decides the panel.
                    IsDefectWorkOrder = false;
                    if (IsReportedWorkOrder(selectedWorkOrder.WorkOrderStatusId))
                    {
                        await SetReportedWorkOrderDetails(selectedWorkOrder, token);
                    }
                    else
                    {
                        await SetWorkOrderSideDetails(selectedWorkOrder, token);
                    }
                }
            }
        }

        /// <summary>
        /// Forwards the reset to the current child without replacing it. If SideDetails is null or
        /// of some other type, the last branch's as-cast yields null and nothing happens.
        /// </summary>
        protected override void Reset()
        {

            if (SideDetails is DefectSideDetailsViewModel)
            {
                DefectSideDetailsViewModel viewModel = SideDetails as DefectSideDetailsViewModel;
                if (viewModel != null)
                {
                    viewModel.Reset();
                }
            }

            else if (SideDetails is WorkOrderJobDetailViewModel)
            {
                WorkOrderJobDetailViewModel viewModel = SideDetails as WorkOrderJobDetailViewModel;
                if (viewModel != null)
                {
                    viewModel.Reset();
                }
            }
            else if (SideDetails is WorkOrderCertificateDetailsViewModel)
            {
                WorkOrderCertificateDetailsViewModel viewModel = SideDetails as WorkOrderCertificateDetailsViewModel;
                if (viewModel != null)
                {
                    viewModel.Reset();
                }
            }
            else
            {
                ReportedWOSideDetailsViewModel viewModel = SideDetails as ReportedWOSideDetailsViewModel;
                if (viewModel != null)
                {
                    viewModel.Reset();
                }
            }
        }

        /// <summary>
        /// Set work order defect side details.
        /// </summary>
        private async Task SetDefectWorkOrderSideDetails(WorkBasketDetailResponseViewModel selectedWorkOrder, CancellationToken token)
        {
            // The defect panel gets the defect work order id, this view model's vessel id and the
            // COC flag, but not SelectedVessel or the counter-readings flag.
            SideDetails = new DefectSideDetailsViewModel(NavigationContext, selectedWorkOrder.DwoId, this._vesselId,selectedWorkOrder.IsCocRequired);
            DefectSideDetailsViewModel details = SideDetails as DefectSideDetailsViewModel;
            // Only status, component and system area are passed on, mapped to StatusId, PtrId and
            // PgrId. ListEntity is assigned before GetDetails is awaited.
            details.ListEntity = new DefectWorkBasketResponseViewModel(
                new DefectWorkBasketResponse
                {
                    StatusId = selectedWorkOrder.WorkOrderStatusId,
                    PtrId = selectedWorkOrder.ComponentId,
                    PgrId = selectedWorkOrder.SystemAreaId,
                },
                 NavigationContext) ;
            if (details != null)
            {
                await details.GetDetails(token);
            }
        }

        /// <summary>
        /// Set work order side details.
        /// </summary>
        private async Task SetWorkOrderSideDetails(WorkBasketDetailResponseViewModel selectedWorkOrder, CancellationToken token)
        {
            // The job detail panel wraps the selected response object itself rather than a copy
            // built here.
            SideDetails = new WorkOrderJobDetailViewModel(NavigationContext, selectedWorkOrder);
            WorkOrderJobDetailViewModel details = SideDetails as WorkOrderJobDetailViewModel;
            // Vessel and counter-reading context are passed on only when a vessel is selected, so
            // the flag alone is never copied.
            if (details != null && _selectedVessel != null)
            {
                details.SelectedVessel = _selectedVessel;
                details.IsComponentCounterReadingsUpdated = _isComponentCounterReadingsUpdated;
            }
            if (details != null)
            {
                await details.GetDetails(token);
            }
        }

        /// <summary>
        /// Set work order certificate side details.
        /// </summary>
        private async Task SetWorkOrderCertificateSideDetails(WorkBasketDetailResponseViewModel selectedWorkOrder, CancellationToken token)
        {
            // Same pattern as the job panel, for certificate-repair orders: create, copy context
            // if a vessel is selected, then load.
            SideDetails = new WorkOrderCertificateDetailsViewModel(NavigationContext, selectedWorkOrder);
            WorkOrderCertificateDetailsViewModel details = SideDetails as WorkOrderCertificateDetailsViewModel;
            if (details != null && _selectedVessel != null)
            {
                details.SelectedVessel = _selectedVessel;
                details.IsComponentCounterReadingsUpdated = _isComponentCounterReadingsUpdated;
            }
            if (details != null)
            {
                await details.GetDetails(token);
            }
        }

        /// <summary>
        /// Set reported wo side details.
        /// </summary>
        private async Task SetReportedWorkOrderDetails(WorkBasketDetailResponseViewModel selectedWorkOrder, CancellationToken token)
        {
            // Used for orders whose status IsReportedWorkOrder accepts, when the indication type
            // is not certificate or defect.
            SideDetails = new ReportedWOSideDetailsViewModel(NavigationContext, selectedWorkOrder);
            ReportedWOSideDetailsViewModel details = SideDetails as ReportedWOSideDetailsViewModel;
            // Same gate as the other non-defect panels: both values are copied only together, and
            // only with a selected vessel.
            if (details != null && _selectedVessel != null)
            {
                details.SelectedVessel = _selectedVessel;
                details.IsComponentCounterReadingsUpdated = _isComponentCounterReadingsUpdated;
            }
            if (details != null)
            {
                await details.GetDetails(token);
            }
        }

        /// <summary>
        /// Check for reported workorder
        /// </summary>
        private bool IsReportedWorkOrder(string statusId)
        {
            // Exactly three statuses count as reported: Submitted, WaitingOnShipTechnician and
            // InReview. Any other value, null included, returns false and leads to the plain job
            // panel.
            return (statusId == EnumsHelper.GetKeyValue(JobStatus.Submitted) ||
                    statusId == EnumsHelper.GetKeyValue(JobStatus.WaitingOnShipTechnician) ||
                    statusId == EnumsHelper.GetKeyValue(JobStatus.InReview));
        }

        /// <summary>
        /// Cleanup function
        /// </summary>
        public override void Cleanup()
        {
            // Clears the backing field directly, bypassing Set, so no change notification is
            // raised for SideDetails before the base cleanup runs.
            if (_sideDetails != null)
            {
                _sideDetails = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}

/*
 * Backs a detail view for one work order. It shows an office job description built locally from
 * the work order and a vessel job description fetched from the vessel service by job id. The
 * constructor registers a handler for string messages sent with this view model's ID as token, and
 * any such message refetches the vessel description. The commands open the description editor, the
 * conditional trigger dialog and an HSE assessment screen, passing this.ID to the screens that
 * take one. Cleanup unregisters that handler first, then releases the work order and header view
 * models it was given and drops its commands.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder.CBMJobs
{
    /// <summary>
    /// Holds the two job descriptions together with the work order and header view models handed in
    /// by its creator.
    /// </summary>
    public class ThermographicWorkOrderDetailsViewModel : BaseViewModel
    {
        #region Private Members
        private string _workOrderId;
        /// <summary>
        /// Keys both the vessel description load and the two description editors. When it is blank,
        /// none of them runs.
        /// </summary>
        private string _jobId;
        private string _scheduleTaskId;
        private string _officeJobDescription;
        #endregion

        #region Public Properties
        
        /// <summary>
        /// Define <see cref="OfficeJobDescription" />
        /// </summary>
        public string OfficeJobDescription
        {
            get { return _officeJobDescription; }
            set { Set(() => OfficeJobDescription, ref _officeJobDescription, value); }
        }

        private ReportWorkOrderViewModel _workOrderDetail;
        /// <summary>
        /// Assigned through its backing field in the constructor, so no change notification is
        /// raised for that first value.
        /// </summary>
        public ReportWorkOrderViewModel WorkOrderDetail
        {
            get { return _workOrderDetail; }
            set { Set(() => WorkOrderDetail, ref _workOrderDetail, value); }
        }

        private WorkOrderHeaderDetailViewModel _headerDetails;
        /// <summary>
        /// Like WorkOrderDetail, it is set directly in the constructor and cleaned up by this view
        /// model.
        /// </summary>
        public WorkOrderHeaderDetailViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }
        private string _vesselJobDescription;
        /// <summary>
        /// Define <see cref="VesselJobDescription" />
        /// </summary>
        public string VesselJobDescription
        {
            get { return _vesselJobDescription; }
            set { Set(() => VesselJobDescription, ref _vesselJobDescription, value); }
        }

        private RelayCommand _updateOfficeDescriptionCommand;
        /// <summary>
        /// Gets the UpdateOfficeDescriptionCommand.
        /// </summary>
        public RelayCommand UpdateOfficeDescriptionCommand
        {
            get
            {
                // UpdateOfficeDescription does nothing when the office text is blank.
                // UpdateVesselDescription opens the editor even for empty text.
                return _updateOfficeDescriptionCommand ?? (_updateOfficeDescriptionCommand = new RelayCommand(UpdateOfficeDescription));
            }
        }

        private RelayCommand _updateVesselDescriptionCommand;
        /// <summary>
        /// Gets the UpdateVesselDescriptionCommand.
        /// </summary>
        public RelayCommand UpdateVesselDescriptionCommand
        {
            get
            {
                return _updateVesselDescriptionCommand ?? (_updateVesselDescriptionCommand = new RelayCommand(UpdateVesselDescription));
            }
        }

        private RelayCommand _conditionalTriggerCommand;
        /// <summary>
        /// Gets the ConditionalTriggerCommand.
        /// </summary>
        public RelayCommand ConditionalTriggerCommand
        {
            get
            {
                // ConditionalTrigger opens the dialog only when the work order has both a
                // component id and a schedule task id.
                return _conditionalTriggerCommand ?? (_conditionalTriggerCommand = new RelayCommand(ConditionalTrigger));
            }
        }

        private RelayCommand _viewHseAssessmentCommand;
        public RelayCommand ViewHseAssessmentCommand
        {
            // Which screen opens depends on the work order's own PmsWorkOrdersCanUseRiskAssessment
            // flag; no vessel configuration is loaded here.
            get { return _viewHseAssessmentCommand ?? (_viewHseAssessmentCommand = new RelayCommand(ViewHseAssessment)); }
        }
        #endregion
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ThermographicWorkOrderDetailsViewModel"/> class.
        /// </summary>
        public ThermographicWorkOrderDetailsViewModel()
            : base()
        {
            // Design-time sample data only. No service is called and no messages are registered on
            // this path.
            if (base.IsInDesignMode)
            {
                WorkOrderDetail = new ReportWorkOrderViewModel(new ReportWorkOrder()
                {
                    ApproverRank = "Chief Engineer",
                    OfficeApprovalRequired = true, 
                    ResponsibilityRank = "1st Officer", 
                    ResponsibleDepartment = "Deck/Navigation"
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());

                HeaderDetails = new WorkOrderHeaderDetailViewModel(new WorkOrderHeaderDetail()
                {
                    ComponentName = "Main Engine", 
                    MakerName = "Wu Xi Hailian Marine Fittings Co., Ltd.", 
                    JobName = "ME Performance Check", 
                    Model = "Model", 
                    Designer = "Designer", 
                    AlternateNumber = "B100A6", 
                    AlternateType = "BGN/UIN" 
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                VesselJobDescription = "This is vessel job description";
                OfficeJobDescription = "*********This is office job description";
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ThermographicWorkOrderDetailsViewModel"/> class.
        /// </summary>
        /// <param name="context">The context<see cref="INavigationContext"/></param>
        /// <param name="jobId">The jobId<see cref="string"/></param>
        /// <param name="scheduleTaskId">The scheduleTaskId<see cref="string"/></param>
        public ThermographicWorkOrderDetailsViewModel(INavigationContext context, string jobId, string workOrderId, string scheduleTaskId, ReportWorkOrderViewModel workOrderDetails, WorkOrderHeaderDetailViewModel headerDetails)
            : base(context)
        {
            // Using this.ID as token means only messages sent with this view model's ID reach the
            // handler. The string payload is not read.
            Messenger.Default.Register<string>(this, this.ID, new Action<string>(GetUpdatedVesselJobDescription));
            _jobId = jobId;
            _workOrderId = workOrderId;
            _scheduleTaskId = scheduleTaskId;
            // Written straight to the backing fields, so no property-changed notifications are
            // raised for these values.
            _workOrderDetail = workOrderDetails;
            _headerDetails = headerDetails;
            // Called after the ids and view models are stored, because RefreshDetails reads
            // WorkOrderDetail and _jobId.
            Initialise();
        }
        #endregion

        #region Methods
        //Initialise the view model.
        private async void Initialise()
        {
            // Awaits the refresh inside this method, but the constructor that calls it does not
            // wait for it.
            await RefreshDetails();
        }

        private void GetUpdatedVesselJobDescription(string obj)
        {
            AddIsBusy();
            // Refetches the vessel description by _jobId without awaiting the returned task. The
            // busy marker is added and removed around starting it.
            var task = GetVesselJobDescription(CreateCurrentCancelationToken());
            RemoveIsBusy();
        }

        private string GetOfficeJobDescription()
        {
            // The guideline text always comes first, followed by an HTML line break and then the
            // description. A null guideline leaves only the break.
            string jobDescription = WorkOrderDetail.JobGuidelineText + "<br/>";
            // Text that already starts with an HTML doctype is appended unchanged. Other non-blank
            // text is converted to HTML first, so guideline "Check seals" with description
            // "Replace gasket" gives "Check seals<br/>" followed by the formatted gasket text. A
            // null description appends nothing.
            if (!string.IsNullOrWhiteSpace(WorkOrderDetail.JobDescription) && !WorkOrderDetail.JobDescription.StartsWith("<!DOCTYPE html"))
            {
                jobDescription += SharedFunctions.GetJobDescriptionInHtmlFormat(WorkOrderDetail.JobDescription);
            }
            else
            {
                jobDescription += WorkOrderDetail.JobDescription;
            }
            return jobDescription;
        }

        private void UpdateVesselDescription()
        {
            if (!string.IsNullOrWhiteSpace(_jobId))
            {
                // Passes true as the last argument, where the office editor passes false. The
                // current vessel text is passed so the editor starts from it.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateUpdateWorkOrderDescription(NavigationContext, this.ID, _jobId, VesselJobDescription, true);
            }
        }

        private void UpdateOfficeDescription()
        {
            if (!string.IsNullOrWhiteSpace(_jobId) && !string.IsNullOrWhiteSpace(OfficeJobDescription))
            {
                // Passes the built office text, which includes the guideline and line break, along
                // with this.ID.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateUpdateWorkOrderDescription(NavigationContext, this.ID, _jobId, OfficeJobDescription, false);
            }
        }

        /// <summary>
        /// Defines the method to be called when the ConditionalTrigger is invoked.
        /// </summary>
        private void ConditionalTrigger()
        {
            // Both PtrId and PstId are required. Otherwise the command does nothing.
            if (WorkOrderDetail != null && !string.IsNullOrWhiteSpace(WorkOrderDetail.PtrId) && !string.IsNullOrWhiteSpace(WorkOrderDetail.PstId))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateConditionalTriggerDailogue(NavigationContext,
                                                                                                       baseID: this.ID,
                                                                                                       componentId: WorkOrderDetail.PtrId,
                                                                                                       pstId: WorkOrderDetail.PstId);
            }
        }

        private async Task RefreshDetails()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            try
            {
                // The office description is built first, locally from the work order, with no
                // service call. The vessel description is then loaded.
                if (WorkOrderDetail != null)
                {
                    OfficeJobDescription = GetOfficeJobDescription();
                }

                // Runs even when WorkOrderDetail is null, because the vessel description depends
                // only on _jobId.
                await GetVesselJobDescription(cancelToken);
            }
            finally
            {
                // Decrements the busy count even if the vessel load throws.
                RemoveIsBusy();
            }
        }

        private async Task GetVesselJobDescription(CancellationToken cancelToken)
        {
            try
            {
                // When _jobId is blank, or the load is cancelled, VesselJobDescription keeps its
                // current value.
                if (!string.IsNullOrWhiteSpace(_jobId))
                {
                    VesselJobDescription = await VMService.DataService.VesselServiceCoreAPI.GetVesselJobDescription(_jobId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
        }
        private void ViewHseAssessment()
        {
            // Nothing is opened without a work order.
            if (WorkOrderDetail == null)
            {
                return;
            }
            else if (WorkOrderDetail.PmsWorkOrdersCanUseRiskAssessment)
            {
                // SourceId is the work order's own PwoId and both source types are WorkOrder, so
                // the assessment is linked to the work order itself and not to a history record.
                PMSNavigationParameter navigationParameters = new PMSNavigationParameter()
                {
                    ScheduleTaskId = WorkOrderDetail.PstId,
                    VesselId = WorkOrderDetail.VesId,
                    ComponentId = WorkOrderDetail.PtrId,
                    WorkOrderId = WorkOrderDetail.PwoId,
                    SourceId = _workOrderDetail.PwoId,
                    SourceTypeId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(RiskAssessmentSource.WorkOrder),
                    SafetyPrecautionSourceTypeId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(SafetyPrecautionSource.WorkOrder),
                    IsInViewMode = true
                };

                VMService.ModuleNavigationService.Common.NavigateToLinkHSEAssessment(this.NavigationContext, navigationParameters);
            }
            else
            {
                // Otherwise the planned-maintenance HSE view opens, with this view model's ID as
                // parent and no source type.
                PMSNavigationParameter navigationParameters = new PMSNavigationParameter()
                {
                    ScheduleTaskId = WorkOrderDetail.PstId,
                    VesselId = WorkOrderDetail.VesId,
                    ComponentId = WorkOrderDetail.PtrId,
                    WorkOrderId = WorkOrderDetail.PwoId,
                    ParentId = this.ID,
                    IsInViewMode = true
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToViewHSEAssessment(this.NavigationContext, navigationParameters);
            }
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Cleanup the memory
        /// </summary>
        public override void Cleanup()
        {
            // Unregisters first, so a message arriving during cleanup cannot start a reload while
            // the objects are being released.
            UnregisterMessengers();
            CleanupObjects();
            CleanupCommands();
            base.Cleanup();
        }

        /// <summary>
        /// Cleanup the object
        /// </summary>
        private void CleanupObjects()
        {
            if (_workOrderDetail != null)
            {
                // The work order and header view models passed to the constructor are cleaned up
                // here, so the caller must not use them after this view model is cleaned up.
                _workOrderDetail.Cleanup();
                _workOrderDetail = null;
            }

            if (_headerDetails != null)
            {
                _headerDetails.Cleanup();
                _headerDetails = null;
            }
        }

        /// <summary>
        /// Cleanup the command
        /// </summary>
        private void CleanupCommands()
        {
            // Commands are only set to null. The lazy getters would build new ones if they were
            // read again.
            if (_updateOfficeDescriptionCommand != null)
            {
                _updateOfficeDescriptionCommand = null;
            }

            if (_updateVesselDescriptionCommand != null)
            {
                _updateVesselDescriptionCommand = null;
            }

            if (_conditionalTriggerCommand != null)
            {
                _conditionalTriggerCommand = null;
            }

            if (_viewHseAssessmentCommand != null)
            {
                _viewHseAssessmentCommand = null;
            }

        }

        /// <summary>
        /// Unregister the all messenger instance from given recepient
        /// </summary>
        private void UnregisterMessengers()
        {
            // Uses the same message type, recipient and this.ID token as the registration in the
            // constructor.
            Messenger.Default.Unregister<string>(this, this.ID, new Action<string>(GetUpdatedVesselJobDescription));
        }
      
        #endregion
    }
}

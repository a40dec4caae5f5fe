/*
 * Wizard step titled "Job Details" in the rounds work order wizard, wrapping an
 * RWDJobDetailViewModel. On the first selection it builds that child from the step's navigation
 * parameters and loads it. Once loading is done, edits to the vessel guidelines mark this step
 * dirty and invoke ExternalChanges. SaveVesselGuidelines sends the edited guideline text for the
 * job to the vessel service and shows a success alert. Cleanup cleans up and releases both child
 * view models.
 */
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RWDJobDetail;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RoundsWorkOrder
{
    public class RoundJobDetailWizardViewModel : WizardStepViewModel<RoundsReportWorkOrderViewModel>
    {
        /// <summary>
        /// Invoked, when set, every time the child reports a vessel guideline change after its
        /// initial load.
        /// </summary>
        public Action ExternalChanges;
        private PMSNavigationParameter _parameters;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private RWDJobDetailViewModel _jobDetailView;

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        public RWDJobDetailViewModel JobDetailView
        {
            get
            {
                return _jobDetailView;
            }
            set
            {
                Set(() => JobDetailView, ref _jobDetailView, value);
            }
        }
        public bool IsInViewMode { get; set; }

        /// <summary>
        /// Keeps the navigation parameter. The child view model is created later, in OnSelected,
        /// rather than here.
        /// </summary>
        public RoundJobDetailWizardViewModel(INavigationContext context,Action raiseCommandChangesAction, int stepNumber, PMSNavigationParameter parameters, RoundsReportWorkOrderViewModel sharedData) : base(context, "Job Details", raiseCommandChangesAction, sharedData, stepNumber)
        {
            _parameters = parameters;
        }

        public RoundJobDetailWizardViewModel() : base(NavigationContext.DesignContext(), "Job Details", null, null, 1)
        {
            if (IsInDesignMode)
            {
                JobDetailView = new RWDJobDetailViewModel();
            }
        }

        /// <summary>
        /// The local flag is always true, so the result equals the base validation.
        /// </summary>
        public override bool Validate()
        {
            bool res = true;
            return base.Validate() && res;
        }
        public override void GoNext()
        {
            if (SharedData != null)
            {
                if (_jobDetailView != null)
                {
                }
            }
            base.GoNext();
        }
        protected override void OnSelected()
        {
            // The load is started but not awaited, so base.OnSelected runs while the texts are
            // still being fetched.
            Task initialiseJobDetailTask = InitialiseJobDetailsView();
            base.OnSelected();
        }
        private async Task InitialiseJobDetailsView()
        {
            // Only the first selection creates and loads the child; later selections reuse it
            // without refetching. This path reads _parameters, which only the main constructor
            // sets.
            if (_jobDetailView == null)
            {
                PMSNavigationParameter parameters = new PMSNavigationParameter
                {
                    VesselId = _parameters.VesselId,
                    JobId = _parameters.JobId,
                    WorkOrderId = _parameters.WorkOrderId,
                    WorkOrderHistoryId = _parameters.WorkOrderHistoryId
                };
                // Wiring the callback before RefreshAsync is safe because the child ignores
                // guideline changes until its first refresh completes.
                JobDetailView = new RWDJobDetailViewModel(NavigationContext, parameters)
                {
                    OnVesselGuidelineChanged = RaiseExternalChange
                };
                await JobDetailView.RefreshAsync();
            }
        }

        /// <summary>
        /// Marks the step dirty first, then notifies any external listener.
        /// </summary>
        private void RaiseExternalChange()
        {
            AddIsDirty();
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        public async Task SaveVesselGuidelines()
        {
            this.AddIsBusy();
            // Replaces the step's current cancellation token with a freshly created one before the
            // save call.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;
            try
            {
                // Nothing is sent when there is no child or when CheckHTMLTextBlank treats the
                // guideline text as blank; response then stays null and no alert appears.
                if(JobDetailView != null && !JobDetailView.VesselGuidelines.CheckHTMLTextBlank())
                {
                    // Saves under the job id from the navigation parameter, with RefetchAfterSave
                    // false.
                    response = await VMService.DataService.VesselServiceCoreAPI.SaveVesselJobDescription(new EvraTo.Framework.Common.Model.VesselDetails.SaveVesselJobDescriptionRequest
                    {
                        PjbId = _parameters.JobId,
                        VesselJobDescription = JobDetailView.VesselGuidelines,
                        RefetchAfterSave = false
                    }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }
            // A cancelled call or a response without OperationSuccess ends silently; only success
            // produces the alert.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Vessel job description updated successfully.");
            }
        }

        /// <summary>
        /// Cleans up each child before nulling it, then the base.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_jobDetailView != null)
            {
                _jobDetailView.Cleanup();
                _jobDetailView = null;
            }
            base.Cleanup();
        }
    }
}

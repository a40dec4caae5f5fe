/*
 * Submits the monthly lube oil report of one vessel and LOS for approval. RefreshAsync runs its
 * steps in order: it reads the ids and callback, refreshes the vessel header, and fetches the
 * latest submission data. It then builds a SubmitForApprovalRequestViewModel prefilled with the
 * last sample landed date and the last analysis report onboard date. SubmitForApprovalCommand is
 * enabled once that request is dirty. On execute the request is validated and its entity is sent.
 * Success shows a message, invokes the callback, clears dirty state and closes the view.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption
{
    public class SubmitLubeOilMonthlyReportViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Comes from the navigation parameter and is invoked with true only after a successful
        /// submission.
        /// </summary>
        private Action<bool> OnSave;

        private string _vesselId;
        private string _losId;
        /// <summary>
        /// Stays null on the first load if either id is blank or the fetch is cancelled;
        /// InitialiseSubmitRequest copes with this through null-conditional reads.
        /// </summary>
        private MonthlyReportSubmissionData _monthlyReportSubmissionData;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        private SubmitForApprovalRequestViewModel _submitRequest;

        #region Public Properties

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public SubmitForApprovalRequestViewModel SubmitRequest
        {
            get { return _submitRequest; }
            set { Set(() => SubmitRequest, ref _submitRequest, value); }
        }

        #endregion

        #region Commands

        private RelayCommand _submitForApprovalCommand;
        public RelayCommand SubmitForApprovalCommand
        {
            get
            {
                return _submitForApprovalCommand ?? (_submitForApprovalCommand = new RelayCommand(
                    SubmitForApproval, CanSubmitForApproval));
            }
        }

        #endregion

        public SubmitLubeOilMonthlyReportViewModel()
            : base("Submit For Approval", "Submit For Approval", null)
        {

            #region InDesignMode

            if (IsInDesignMode)
            {

                // Code runs in Blend --> create design time data.

            }

            #endregion
        }

        public override async Task RefreshAsync(object parameter)
        {
            ExtractNavigationParameters(parameter);
            // The order matters: InitialiseSubmitRequest reads _monthlyReportSubmissionData, so it
            // must follow the awaited fetch.
            await GetVesselHeaderDetail();
            await GetMonthlyReportLatestSubmissionData();
            InitialiseSubmitRequest();
        }

        public override void RaiseCommandChanges()
        {
            // Reading the property creates the command if needed, so the can-execute change is
            // raised on every call.
            if (SubmitForApprovalCommand != null)
                SubmitForApprovalCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        private void ExtractNavigationParameters(object parameter)
        {
            if (parameter is LubeOilNavigationParameter navParam)
            {
                _vesselId = navParam.VesselId;
                _losId = navParam.LosId;
                OnSave = navParam.OnSave;
            }
        }

        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            try
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetMonthlyReportLatestSubmissionData()
        {
            AddIsBusy();
            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                // The service is called only when both ids are non-blank; otherwise the earlier
                // submission data is left as it is.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_losId))
                {
                    var request = new LubeOilGradeConsumptionRequest
                    {
                        VesselId = _vesselId,
                        LosId = _losId,
                    };
                    _monthlyReportSubmissionData = await VMService.DataService.VesselPMSService.GetMonthlyReportLatestSubmissionData(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                // request cancelled
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void InitialiseSubmitRequest()
        {
            var newItem = new SubmitForApprovalRequest
            {
                VesselId = _vesselId,
                LosId = _losId,
                LastSampleLandedDate = _monthlyReportSubmissionData?.LastSampleLandedDate,
                LastAnalysisReportOnboardDate = _monthlyReportSubmissionData?.LastAnalysisReportOnboardDate
            };
            // Each refresh builds a new request view model and subscribes to it, so any edit
            // re-evaluates the submit command.
            SubmitRequest = new SubmitForApprovalRequestViewModel(newItem, NavigationContext);
            SubmitRequest.PropertyChanged += SubmitRequest_PropertyChanged;
        }

        private void SubmitRequest_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private bool CanSubmitForApproval()
        {
            // The button stays disabled until the user changes something on the freshly built
            // request.
            return SubmitRequest != null && SubmitRequest.IsDirty;
        }

        private void SubmitForApproval()
        {
            // If validation fails nothing is sent and the view stays as it is.
            if (SubmitRequest != null && SubmitRequest.Validate())
            {
                var task = SubmitForApprovalAsync();
            }
        }

        private async Task SubmitForApprovalAsync()
        {
            AddIsBusy();
            // A default token is never signalled, so this submission cannot be cancelled through
            // the view model's current token.
            var cancelToken = new CancellationToken();

            UpdateResponse<bool> response = null;
            try
            {
                response = await VMService.DataService.VesselPMSService.SubmitMonthlyLubeOilReportForApproval(SubmitRequest.Entity, cancelToken);
            }
            catch (OperationCanceledException)
            {
                // request cancelled
            }
            finally
            {
                RemoveIsBusy();
            }

            // Success requires a response whose Result is true; a cancelled or false result leaves
            // the view open and dirty.
            if (response != null && response.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Selected monthly lube oil report submitted for approval successfully.");
                OnSave?.Invoke(true);
                if (NavigationContext != null)
                {
                    // Both this context and its parent are cleared, so neither reports pending
                    // changes when CloseAfterSave runs.
                    NavigationContext.ClearIsDirty();
                    if (NavigationContext.ParentNavigationContext != null)
                        NavigationContext.ParentNavigationContext.ClearIsDirty();
                }
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Cleans up the header and request view models, then drops the command and callback before
        /// the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_submitRequest != null)
            {
                _submitRequest.Cleanup();
                _submitRequest = null;
            }

            _submitForApprovalCommand = null;
            OnSave = null;
            base.Cleanup();
        }
    }
}

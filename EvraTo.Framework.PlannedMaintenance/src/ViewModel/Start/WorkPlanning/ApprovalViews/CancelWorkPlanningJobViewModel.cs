/*
 * Backs the view that cancels a work planning job. RefreshAsync copies the ids, the user authority
 * detail, a saved callback and the source type from the navigation parameter into fields. It then
 * loads the vessel header, the work planning header and the current user in parallel, and picks a
 * Note by source type. SaveCommand checks the Reason rule and, if it passes, builds a cancel
 * request from those fields and sends it. Success shows an alert, calls the callback and
 * broadcasts a history refresh; after success or failure the view closes.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.ApprovalViews
{
    /// <summary>
    /// The state this view model needs is filled by RefreshAsync, and SaveCommand can only build a
    /// request once both the vessel id and the work planning id have been copied in.
    /// </summary>
    public class CancelWorkPlanningJobViewModel : BaseNavigationViewModel
    {
        #region Private Members
        /// <summary>
        /// Comes from the navigation parameter and is called with true only after a successful
        /// cancel; Cleanup clears it.
        /// </summary>
        private Action<bool> OnWorkPlanningJobSaved;
        private PMSNavigationParameter _pmsParameters;
        private string _vesselId;
        private string _workPlanningId;
        private string _parentNavigationId;
        private WorkPlanningCurrentUserDetail _userAuthorityDetail;
        /// <summary>
        /// Compared in RefreshAsync with the ShipPlan and AdhocJob source keys to choose the Note
        /// text.
        /// </summary>
        private string _sourceTypeId;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private WorkPlanningHeaderDetailResponseViewModel _workPlanningHeaderDetail;
        private string _reason;
        private User _userDetail;
        private string _note;
        private RelayCommand _saveCommand;
        #endregion

        #region Property
        /// <summary>
        /// Gets or sets the vessel selected.
        /// </summary>
        /// <value>
        /// The vessel selected.
        /// </value>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Gets or sets the work planning header detail.
        /// </summary>
        /// <value>
        /// The work planning header detail.
        /// </value>
        public WorkPlanningHeaderDetailResponseViewModel WorkPlanningHeaderDetail
        {
            get { return _workPlanningHeaderDetail; }
            set { Set(() => WorkPlanningHeaderDetail, ref _workPlanningHeaderDetail, value); }
        }

        /// <summary>
        /// Gets or sets the reason.
        /// </summary>
        /// <value>
        /// The reason.
        /// </value>
        public string Reason
        {
            get { return _reason; }
            set
            {
                // Set returns true only when the value really changed, so assigning the same text
                // again does not mark the view dirty.
                if (Set(() => Reason, ref _reason, value))
                {
                    AddIsDirty();
                }
            }
        }

        /// <summary>
        /// Gets or sets the user detail.
        /// </summary>
        /// <value>
        /// The user detail.
        /// </value>
        public User UserDetail
        {
            get { return _userDetail; }
            set { Set(() => UserDetail, ref _userDetail, value); }
        }

        /// <summary>
        /// Text shown to the user, set by RefreshAsync from the source type; it is neither
        /// validated nor sent with the request.
        /// </summary>
        public string Note
        {
            get { return _note; }
            set { Set(() => Note, ref _note, value); }
        }

        /// <summary>
        /// Gets or sets the save Work Planning Job command.
        /// </summary>
        /// <value>
        /// The save Work Planning Job command.
        /// </value>
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first read and cached; once Cleanup nulls the field, the next read
                // builds a new command.
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(Save));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CancelWorkPlanningJobViewModel" /> class.
        /// </summary>
        public CancelWorkPlanningJobViewModel() : base("Cancel COW", "Cancel COW")
        {
            // For a null, empty or whitespace-only Reason the rule yields the message; any other
            // text yields an empty string.
            AddPropertyValidation(() => Reason, () => string.IsNullOrWhiteSpace(_reason) ? " Reason cannot be blank." : string.Empty);

            // Design time only: gives the designer a vessel header with no navigation context and
            // no loading.
            if (IsInDesignMode)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel();
            }
        }
        #endregion

        #region Overridden Methods

        /// <summary>
        /// Refreshes the asynchronous.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public override async Task RefreshAsync(object parameter)
        {
            // A parameter of another type casts to null, and ExtractParameters then leaves the
            // fields from any earlier refresh as they were.
            _pmsParameters = parameter as PMSNavigationParameter;
            ExtractParameters(_pmsParameters);

            // If a load throws anything other than a cancellation, the exception reaches the
            // caller here and the Note below is not set.
            await GetViewDataAsync();

            // Note depends only on the source type; for any other source it keeps its previous
            // value, which is null on the first refresh.
            if (_sourceTypeId == EnumsHelper.GetKeyValue(WorkPlanningSource.ShipPlan))
            {
                Note = "Canceling work on the COW for a planned work order will move this work order and all related work orders back to Planning (Review Pending).";
            }
            else if (_sourceTypeId == EnumsHelper.GetKeyValue(WorkPlanningSource.AdhocJob))
            {
                Note = "Canceling the COW for an Adhoc job will cancel the Adhoc job.";
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Gets the view data asynchronous.
        /// </summary>
        /// <returns></returns>
        private async Task GetViewDataAsync()
        {
            // Paired with RemoveIsBusy in finally, so the busy state is cleared even when a load
            // throws or is cancelled.
            AddIsBusy();

            // The load and the save both release and recreate the same current token, so starting
            // one releases the token the other was given.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                // The three loads run at the same time; only cancellation is swallowed here.
                await Task.WhenAll(
                    GetVesselHeaderDetail(),
                    GetWorkPlanningHeaderDetail(cancelToken),
                    GetLoggedInUserDetails(cancelToken));
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Gets the logged in user details.
        /// </summary>
        /// <param name="token">The token.</param>
        private async Task GetLoggedInUserDetails(CancellationToken token)
        {
            try
            {
                // Set through the property, so bindings are notified; the token is not passed on
                // to this call.
                UserDetail = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Gets the details.
        /// </summary>
        /// <returns></returns>
        private async Task GetWorkPlanningHeaderDetail(CancellationToken cancelToken)
        {
            WorkPlanningHeaderDetailResponse WorkPlanningHeaderDetails = null;
            try
            {
                // Without both ids the service is not called, and WorkPlanningHeaderDetail keeps
                // its previous value.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_workPlanningId))
                {
                    WorkPlanningHeaderDetails = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningHeaderDetail(_vesselId, _workPlanningId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            // A null or cancelled result leaves the existing header view model in place rather
            // than clearing it.
            if (WorkPlanningHeaderDetails != null)
            {
                WorkPlanningHeaderDetail = new WorkPlanningHeaderDetailResponseViewModel(WorkPlanningHeaderDetails, NavigationContext);
            }
        }

        /// <summary>
        /// Gets the vessel details.
        /// </summary>
        /// <returns></returns>
        private async Task GetVesselHeaderDetail()
        {
            // Reuses the existing header view model, including the design-time one, and only
            // points it at the current vessel before refreshing it.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            await VesselHeaderDetail.RefreshDetail();
        }
        /// <summary>
        /// Extracts the parameters.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void ExtractParameters(PMSNavigationParameter parameter)
        {
            _pmsParameters = parameter;
            // A null parameter leaves every field unchanged.
            if (_pmsParameters != null)
            {
                _vesselId = _pmsParameters.VesselId;
                _parentNavigationId = _pmsParameters.ParentId;
                _workPlanningId = _pmsParameters.WorkPlanningId;
                _userAuthorityDetail = _pmsParameters.UserAuthorityDetail;
                OnWorkPlanningJobSaved = _pmsParameters.OnWorkPlanningJobSaved;
                _sourceTypeId = _pmsParameters.SourceTypeId;
            }
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        private void Save()
        {
            // Nothing is sent unless validation passes; the save is started without being awaited,
            // so the command returns at once and SaveData reports its own outcome.
            if (Validate())
            {
                _ = SaveData();
            }
        }

        /// <summary>
        /// Saves the data.
        /// </summary>
        /// <returns>Response</returns>
        private async Task SaveData()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            // The request is built before the call. Without both ids it is null, no call is made,
            // response stays null and the error branch runs; for example, an empty _workPlanningId
            // leads to "Failed to cancel work." and then the view closes.
            var request = GetCancelWorkPlanningJobRequest();
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> response = null;
            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.SSWorkPlanningAPI.CancelWorkPlanningJob(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
                // response stays null, so the failure alert below is shown.
            }
            finally
            {
                RemoveIsBusy();
            }

            // Result must be exactly true; a null response, a false result or a cancelled call all
            // lead to the error alert.
            if (response != null && response.Result == true)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Work cancelled successfully.");
                if (OnWorkPlanningJobSaved != null)
                {
                    OnWorkPlanningJobSaved(true);
                }
                // MvvmLight broadcast to recipients registered for bool with this token, so
                // history lists can reload.
                Messenger.Default.Send<bool>(true, "RefreshWorkPlanningHistoryList");

            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to cancel work.");
            }

            // Runs after both outcomes, so the view also closes when the cancel failed.
            CloseAfterSave();
        }

        /// <summary>
        /// Gets the cancel work planning job request.
        /// </summary>
        /// <returns></returns>
        private CancelWorkPlanningJobRequest GetCancelWorkPlanningJobRequest()
        {
            // IsNullOrEmpty lets a whitespace-only id through here, although the header load skips
            // such ids; a missing authority or user detail leaves crew, rank, user and role fields
            // null but still yields a request.
            if (!string.IsNullOrEmpty(_workPlanningId) && !string.IsNullOrEmpty(_vesselId))
            {
                return new CancelWorkPlanningJobRequest
                {
                    CrwId = _userAuthorityDetail?.CrwId,
                    CrwIdTp = _userAuthorityDetail?.CrwTempId,
                    RankId = _userAuthorityDetail?.RankId,
                    PpwId = _workPlanningId,
                    VesselId = _vesselId,
                    Remarks = _reason,
                    UserId = _userDetail?.UserId,
                    RoleId = _userDetail?.PrimaryRole?.RoleId,
                };
            }

            return null;
        }

        /// <summary>
        /// Performs the cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // Child view models are cleaned up and dropped before base.Cleanup; the callback is
            // nulled so this view model no longer holds on to the caller.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_workPlanningHeaderDetail != null)
            {
                _workPlanningHeaderDetail.Cleanup();
                _workPlanningHeaderDetail = null;
            }

            _saveCommand = null;
            OnWorkPlanningJobSaved = null;
            base.Cleanup();
        }
        #endregion

    }
}

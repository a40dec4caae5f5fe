/*
 * A view model that stops a work planning job on a vessel. RefreshAsync reads the vessel id, work
 * planning id, caller callback, crew authority detail and source type from a
 * PMSNavigationParameter. It then loads the vessel header, the work planning header and the
 * current user together, and picks an explanatory note by source type. StopWork requires a
 * non-blank reason, then sends a stop request built from the crew authority detail and the
 * logged-in user. On success it alerts, calls the caller's callback and broadcasts a
 * history-refresh message; the view closes after success or failure.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.ApprovalViews
{
    public class StopAdhocJobViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Supplied by the caller through the navigation parameter. It is invoked with true only
        /// after a successful stop and is cleared in Cleanup.
        /// </summary>
        private Action<bool> OnWorkPlanningJobSaved;
        private PMSNavigationParameter _pmsParameters;
        private string _vesselId;
        private string _workPlanningId;
        private string _parentNavigationId;
        /// <summary>
        /// Supplies the crew id, temporary crew id and rank for the stop request; when null, those
        /// fields are sent as null.
        /// </summary>
        private WorkPlanningCurrentUserDetail _userAuthorityDetail;
        /// <summary>
        /// Compared against the key values of WorkPlanningSource.Planned and AdhocJob to choose the
        /// note; any other value leaves Note unset.
        /// </summary>
        private string _sourceTypeId;
        #endregion

        #region Properties
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private WorkPlanningHeaderDetailResponseViewModel _workPlanningHeaderDetail;
        public WorkPlanningHeaderDetailResponseViewModel WorkPlanningHeaderDetail
        {
            get { return _workPlanningHeaderDetail; }
            set { Set(() => WorkPlanningHeaderDetail, ref _workPlanningHeaderDetail, value); }
        }
        /// <summary>
        /// Get set Reason
        /// </summary>
        private string _reason;
        public string Reason
        {
            get { return _reason; }
            set
            {
                if (Set(() => Reason, ref _reason, value))
                {
                    // Marks the form dirty only on a real change; the reason becomes the request's
                    // Remarks.
                    AddIsDirty();
                }
            }
        }

        private User _userDetail;
        public User UserDetail
        {
            get { return _userDetail; }
            set { Set(() => UserDetail, ref _userDetail, value); }
        }

        private string _note;
        public string Note
        {
            get { return _note; }
            set { Set(() => Note, ref _note, value); }
        }

        private RelayCommand _stopWorkCommand;
        public RelayCommand StopWorkCommand
        {
            // No CanExecute is given, so the command is always enabled; the reason check happens
            // inside StopWork.
            get { return _stopWorkCommand ?? (_stopWorkCommand = new RelayCommand(StopWork)); }
        }

        #endregion

        #region Constructor
        public StopAdhocJobViewModel()
            : base(Strings.StopWorkHeader, Strings.StopWorkHeader)
        {
            // Blank or whitespace-only reasons fail validation.
            AddPropertyValidation(() => Reason, () => string.IsNullOrWhiteSpace(_reason) ? " Reason" + Strings.ValidationMessageCannotBeBlank : string.Empty);
            if (IsInDesignMode)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Parameters are extracted before loading because every loader reads _vesselId or
        /// _workPlanningId.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            _pmsParameters = parameter as PMSNavigationParameter;
            ExtractParameters(_pmsParameters);
            await GetViewDataAsync();
            if (_sourceTypeId == EnumsHelper.GetKeyValue(WorkPlanningSource.Planned))
            {
                Note = "Stopping work on the COW for a planned work order will move this work order and all related work orders back to Planning (Review Pending).";
            }
            else if (_sourceTypeId == EnumsHelper.GetKeyValue(WorkPlanningSource.AdhocJob))
            {
                Note = "Stopping work on the COW for an Adhoc job will stop the Adhoc job.";
            }
        }

        /// <summary>
        /// Replaces any previous cancellation token, then runs the three loads concurrently.
        /// Cancellation is swallowed, and the busy indicator is removed in every case. The vessel
        /// header load is not given the token.
        /// </summary>
        private async Task GetViewDataAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            try
            {
                await Task.WhenAll(GetVesselHeaderDetail(), GetWorkPlanningHeaderDetail(cancelToken), GetLoggedInUserDetails(cancelToken));
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// UserDetail supplies the UserId and primary role's RoleId for the stop request; a
        /// cancelled lookup leaves it unchanged.
        /// </summary>
        private async Task GetLoggedInUserDetails(CancellationToken token)
        {
            try
            {
                UserDetail = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            { }
        }

        /// <summary>
        /// Calls the API only when both ids are present; otherwise, or on cancellation, the
        /// existing header view model is kept.
        /// </summary>
        private async Task GetWorkPlanningHeaderDetail(CancellationToken cancelToken)
        {
            WorkPlanningHeaderDetailResponse WorkPlanningHeaderDetails = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_workPlanningId))
                {
                    WorkPlanningHeaderDetails = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningHeaderDetail(_vesselId, _workPlanningId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }

            if (WorkPlanningHeaderDetails != null)
            {
                WorkPlanningHeaderDetail = new WorkPlanningHeaderDetailResponseViewModel(WorkPlanningHeaderDetails, NavigationContext);
            }
        }

        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            VesselHeaderDetail.VesselId = _vesselId;
            await VesselHeaderDetail.RefreshDetail();
        }

        /// <summary>
        /// A null parameter leaves all fields as they were.
        /// </summary>
        private void ExtractParameters(PMSNavigationParameter parameter)
        {
            _pmsParameters = parameter;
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
        /// The save is started without being awaited, so the command returns immediately.
        /// </summary>
        private void StopWork()
        {
            if(this.Validate())
            {
                _ = SaveData();
            }
        }

        /// <summary>
        /// The request is built before the call; if either id is missing it is null, the API is
        /// skipped and the failure alert follows. Every exception from the call is caught here.
        /// </summary>
        private async Task SaveData()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            StopWorkPlanningJobRequest request = GetStopWorkPlanningJobRequest();
            UpdateResponse<bool> response = null;
            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.SSWorkPlanningAPI.StopWorkPlanningJob(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {

            }
            catch (Exception)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled or failed call, a null response or a false result all count as failure.
            if (response != null && response.Result == true)
            {
                _ = VMService.DialogService.AlertOnUI(MessageType.Success, Strings.StopWorkSuccessMessage);
                if (OnWorkPlanningJobSaved != null)
                {
                    OnWorkPlanningJobSaved(true);
                }
                // Broadcasts on the RefreshWorkPlanningHistoryList token so history lists
                // registered for it can reload.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(true, EvraTo.Framework.Common.MessengerRepo.Tokens.RefreshWorkPlanningHistoryList);
            }
            else
            {
                _ = VMService.DialogService.AlertOnUI(MessageType.Fail, Strings.StopWorkFailureMessage);
            }
            // Runs after both success and failure alerts, so the view always closes once a save
            // attempt ends.
            CloseAfterSave();
        }

        private StopWorkPlanningJobRequest GetStopWorkPlanningJobRequest()
        {
            // Returns null when either id is empty. The role id is null when there is no user or
            // the user has no primary role.
            if (!string.IsNullOrEmpty(_workPlanningId) && !string.IsNullOrEmpty(_vesselId))
            {
                return new StopWorkPlanningJobRequest()
                {
                    CrwId = _userAuthorityDetail != null ? _userAuthorityDetail.CrwId : null,
                    CrwIdTp = _userAuthorityDetail != null ? _userAuthorityDetail.CrwTempId : null,
                    RankId = _userAuthorityDetail != null ? _userAuthorityDetail.RankId : null,
                    PpwId = _workPlanningId,
                    VesselId = _vesselId,
                    Remarks = _reason,
                    UserId = _userDetail != null ? _userDetail.UserId : null,
                    RoleId = _userDetail != null ? _userDetail.PrimaryRole != null ? _userDetail.PrimaryRole.RoleId : null : null
                };
            }
            return null;
        }



        public override void Cleanup()
        {
            // Cleans up and releases both child view models, drops the command and the caller's
            // callback, then runs the base cleanup.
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

            _stopWorkCommand = null;
            OnWorkPlanningJobSaved = null;
            base.Cleanup();
        }
        #endregion
    }
}

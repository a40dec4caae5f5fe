/*
 * Backs the view that completes an adhoc job. RefreshAsync takes the ids, the user authority
 * detail and a saved callback from the navigation parameter, then loads the vessel header, the
 * work planning header and the current user in parallel. CompleteWorkCommand checks the remark and
 * the completion date; the date rule reads the loaded header's actual start date, so its lower
 * bound applies only once that header is present. If the checks pass, a request built from the
 * fields is sent. Success shows an alert and passes the job id to the callback, and the view
 * closes after either outcome.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.ApprovalViews
{
    /// <summary>
    /// Approval process Complete work details
    /// </summary>
    public class CompleteAdhocJobViewModel : BaseNavigationViewModel
    {
        #region Private Members
        /// <summary>
        /// Receives the work planning id after a successful completion; it is taken from the
        /// parameter's OnWorkPlanningDetailsSaved.
        /// </summary>
        private Action<string> OnWorkPlanningJobSaved;
        private PMSNavigationParameter _pmsParameters;
        private string _vesselId;
        private string _workPlanningId;
        private string _parentNavigationId;
        private WorkPlanningCurrentUserDetail _userAuthorityDetail;
        /// <summary>
        /// Filled straight into the field with no change notification, and read only when the
        /// request is built.
        /// </summary>
        private EvraTo.DataServices.Shared.Contracts.Common.User _userDetail;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private WorkPlanningHeaderDetailResponseViewModel _workPlanningHeaderDetail;
        private string _lessonLearned;
        /// <summary>
        /// Nullable so that a date not yet chosen is caught by validation; it is sent as
        /// CompletionDate.
        /// </summary>
        private DateTime? _selectedCompletionDate;

        private RelayCommand _completeWorkCommand;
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
        /// Gets or sets the lesson learned.
        /// </summary>
        /// <value>
        /// The lesson learned.
        /// </value>
        public string LessonLearned
        {
            get { return _lessonLearned; }
            set
            {
                // Only a real change marks the view dirty, because Set returns false for an equal
                // value.
                if (Set(() => LessonLearned, ref _lessonLearned, value))
                {
                    AddIsDirty();
                }
            }
        }

        public DateTime? SelectedCompletionDate
        {
            get
            {
                return _selectedCompletionDate;
            }
            set
            {
                if (Set(() => SelectedCompletionDate, ref _selectedCompletionDate, value))
                {
                    AddIsDirty();
                }
            }
        }

        /// <summary>
        /// Gets the complete work command.
        /// </summary>
        /// <value>
        /// The complete work command.
        /// </value>
        public RelayCommand CompleteWorkCommand
        {
            get
            {
                // Created on first read and cached; after Cleanup nulls the field, a new command
                // is built on the next read.
                return _completeWorkCommand
                    ?? (_completeWorkCommand = new RelayCommand(CompleteWork));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CompleteAdhocJobViewModel" /> class.
        /// </summary>
        public CompleteAdhocJobViewModel() : base("Complete","Complete")
        {
            // Registered before any data is loaded; the date rule reads WorkPlanningHeaderDetail
            // each time it runs, not when it is registered.
            CreateValidations();
            if (IsInDesignMode)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel();
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            _pmsParameters = parameter as PMSNavigationParameter;
            // ExtractParameters casts the raw parameter again and overwrites _pmsParameters with
            // the same result.
            ExtractParameters(parameter);
            await GetViewDataAsync();
        }
        /// <summary>
        /// create validation
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => LessonLearned, () => string.IsNullOrWhiteSpace(_lessonLearned) ? "Remark cannot be blank" : string.Empty);
            // With no date the first message is given. With no header loaded the lifted comparison
            // is false, so no lower bound applies. A completion date one day before
            // ActualStartDate gives the second message; the same day gives none.
            AddPropertyValidation(() => SelectedCompletionDate, () => !SelectedCompletionDate.HasValue ? "Completion date cannot be blank."
            : SelectedCompletionDate < WorkPlanningHeaderDetail?.ActualStartDate ? "Completion date cannot be less than actual start date." : string.Empty);
        }
        /// <summary>
        /// Gets the view data asynchronous.
        /// </summary>
        /// <returns></returns>
        private async Task GetViewDataAsync()
        {
            // Paired with RemoveIsBusy in finally, so the busy state is cleared even on an
            // exception or a cancellation.
            AddIsBusy();

            // The load and the save both release and recreate the same current token, so starting
            // one releases the token the other was given.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                // The loads run at the same time; exceptions other than cancellation reach the
                // RefreshAsync caller once busy is cleared.
                await Task.WhenAll(
                    GetVesselHeaderDetail(),
                    GetWorkPlanningHeaderDetail(cancelToken),
                    GetLoggedInUserDetails(cancelToken)
                    );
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
                // The token is not passed to this call, and the result goes to the field without
                // notifying bindings.
                _userDetail = await VMService.UserSessionData.GetCurrentUser();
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
                // Without both ids no call is made and the previous header stays; if it never
                // loads, the completion date has no lower bound.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_workPlanningId))
                {
                    WorkPlanningHeaderDetails = await  VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningHeaderDetail(_vesselId, _workPlanningId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            // A null or cancelled result leaves the existing header view model in place.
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
            // Reuses any existing vessel header view model and only points it at the current
            // vessel before refreshing it.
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
        private void ExtractParameters(object parameter)
        {
            _pmsParameters = parameter as PMSNavigationParameter;
            // A parameter of another type, or null, leaves all fields unchanged.
            if (_pmsParameters != null)
            {
                _vesselId = _pmsParameters.VesselId;
                _parentNavigationId = _pmsParameters.ParentId;
                _workPlanningId = _pmsParameters.WorkPlanningId;
                _userAuthorityDetail = _pmsParameters.UserAuthorityDetail;
                OnWorkPlanningJobSaved = _pmsParameters.OnWorkPlanningDetailsSaved;
            }
        }
        /// <summary>
        /// Completes the work.
        /// </summary>
        private void CompleteWork()
        {
            // Nothing is sent unless validation passes; SaveData runs without being awaited, so
            // the command returns at once.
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
            // Built before the call; without both ids it is null, no call is made and response
            // stays null.
            var request = GetCompleteWorkPlanningJobRequest();
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> response = null;
            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.SSWorkPlanningAPI.CompleteWorkPlanningJob(request, cancelToken);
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

            // Only Result true counts as success. A null response or a cancelled or failed call
            // shows the error.
            if (response != null && response.Result == true)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Work completed successfully.");
                if (OnWorkPlanningJobSaved != null)
                {
                    // request cannot be null here, because response is only assigned inside the
                    // request != null branch.
                    OnWorkPlanningJobSaved(request.PpwId);
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to complete work.");
            }

            // Runs after both outcomes, so the view closes even when completion failed.
            CloseAfterSave();
        }

        /// <summary>
        /// Gets the Complete Work Planning Job Request.
        /// </summary>
        /// <returns></returns>
        private CompleteWorkPlanningJobRequest GetCompleteWorkPlanningJobRequest()
        {
            // IsNullOrEmpty lets a whitespace-only id through; a missing authority or user detail
            // leaves those request fields null instead of stopping the request.
            if (!string.IsNullOrEmpty(_workPlanningId) && !string.IsNullOrEmpty(_vesselId))
            {
                return new CompleteWorkPlanningJobRequest
                {
                    CrwId = _userAuthorityDetail?.CrwId,
                    CrwIdTp = _userAuthorityDetail?.CrwTempId,
                    RankId = _userAuthorityDetail?.RankId,
                    PpwId = _workPlanningId,
                    VesselId = _vesselId,
                    Remarks = _lessonLearned,
                    CompletionDate=SelectedCompletionDate,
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
            // Clears the field directly, bypassing the property, so no change notification or
            // dirty mark is raised.
            if (_lessonLearned !=null)
            {
                _lessonLearned = null;
            }
            _completeWorkCommand = null;
            // Dropping the callback stops a cleaned view model from holding on to the caller.
            OnWorkPlanningJobSaved = null;
            base.Cleanup();
        }
        #endregion
    }
}

/*
 * Backs the add, edit, copy and view screens for an ad hoc job: it refreshes command availability,
 * validates the job before a non-draft save, copies the chosen performing-authority crew member to
 * and from SharedObject, and reads navigation parameters into fields. SharedObject holds the job
 * state and the error list that validation and crew selection write to. SetTitle and the loaders
 * read fields that ExtractParameters fills, such as _isCopy, _workPlanningId and _vesselId.
 * GetViewDataAsync first loads the work order and job detail one after another, then runs the
 * remaining lookups in parallel under one busy indicator and a fresh cancellation token.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    #region Using Directives

    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Contracts.Custom.Vessel;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common.Module.ViewModel;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
    using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
    using EvraTo.Framework.Common.Model.Common;
    using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

    #endregion

    public partial class AddEditAdhocJobViewModel : BaseNavigationViewModel
    {
        #region Command Methods

        /// <summary>
        /// Raises command action changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Only commands whose backing field is already set are asked to re-query CanExecute;
            // unset ones are skipped.
            if (_saveAsDraftCommand != null) SaveAsDraftCommand.RaiseCanExecuteChanged();
            if (_submitForApprovalCommand != null) SubmitForApprovalCommand.RaiseCanExecuteChanged();
            if (_printJobDetailReportCommand != null) _printJobDetailReportCommand.RaiseCanExecuteChanged();

            // The base refresh runs after these three commands have been refreshed.
            base.RaiseCommandChanges();
        }

        #endregion

        #region Validate Methods

        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            // The extra checks run only in the initial stage and outside draft mode; in every
            // other case the result is whatever base.Validate returns.
            var valid = true;
            if (_isInitialStage)
            {

                if (SharedObject != null && !SharedObject.IsDraftMode)
                {
                    // A missing sub-view counts as valid. The sub-view check sits on the left of
                    // "&& valid", so every sub-view's Validate still runs, and can report its
                    // errors, even after an earlier check has failed.
                    valid = ((ChecklistView != null && ChecklistView.Validate()) || ChecklistView == null) && valid;

                    valid = ((_requirementLinksView != null && _requirementLinksView.Validate()) || _requirementLinksView == null) && valid;

                    valid = ((_taskBreakdownView != null && _taskBreakdownView.Validate()) || _taskBreakdownView == null) && valid;

                    // If ErrorList is null this rule is skipped and valid is unchanged. Otherwise
                    // it fails when no precaution is selected and the free text is blank. For
                    // example, two unselected items and OtherSafetyPrecaution "  " add the message
                    // and set valid to false.
                    if (SharedObject.ErrorList != null && ((SafetyPrecautionList == null || !SafetyPrecautionList.Any(x => x.IsSelected)) && string.IsNullOrWhiteSpace(OtherSafetyPrecaution)))
                    {
                        SharedObject.ErrorList.Add("At least one safety precaution should be selected.");
                        valid = false;
                    }
                }
            }
            // base.Validate is on the left, so it is called on every path, including draft mode.
            return base.Validate() && valid;
        }

        #endregion

        #region "Private Methods"

        /// <summary>
        /// sets the perfoming authority for work order
        /// </summary>
        public void SetPerformingAuthorityForWorkOrder()
        {
            // The selection is rebuilt only when a rank id is stored. The rebuilt item carries
            // only surname, forename, both crew ids, rank id and rank code; the middle name and
            // full name are not set on it.
            if (CrewLookup != null && !String.IsNullOrWhiteSpace(this.SharedObject.PerformingAuthorityRnkId))
            {
                CrewLookup.SelectedItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(new OnboardCrewSearchResponseViewModel(new OnboardCrewSearchResponse()
                {
                    LastName = SharedObject.PerformingAuthoritySurname,
                    FirstName = SharedObject.PerformingAuthorityForename,
                    CrewId = SharedObject.PerformingAuthorityCrwId,
                    CrewTempId = SharedObject.PerformingAuthorityCrwIdTp,
                    RankId = SharedObject.PerformingAuthorityRnkId,
                    RankShortCode = SharedObject.PerformingAuthorityRank
                }, NavigationContext, false));
            }
        }

        /// <summary>
        /// Selected Performing Authority Crew Changed
        /// </summary>
        /// <param name="selectedCrew">Selected Crew</param>
        private void SelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrew)
        {
            // The lookup is updated first, then the selection's details are copied into
            // SharedObject.
            if (CrewLookup != null)
            {
                CrewLookup.SelectedItem = selectedCrew;
            }
            // A selection whose Entity is null is handled the same as clearing the selection.
            if (selectedCrew != null && selectedCrew.Entity != null)
            {
                SharedObject.PerformingAuthorityCrwId = selectedCrew.Entity.CrewId;
                SharedObject.PerformingAuthorityFullName = selectedCrew.Entity.FullName;
                SharedObject.PerformingAuthoritySurname = selectedCrew.Entity.LastName;
                SharedObject.PerformingAuthorityForename = selectedCrew.Entity.FirstName;
                SharedObject.PerformingAuthorityMiddlename = selectedCrew.Entity.MiddleName;
                SharedObject.PerformingAuthorityRnkId = selectedCrew.Entity.RankId;
                SharedObject.PerformingAuthorityCrwIdTp = selectedCrew.Entity.CrewTempId;
                SharedObject.PerformingAuthorityRank = selectedCrew.Entity.RankShortCode;
                // NewCrewId is derived from the two ids copied just above, so this call must
                // follow those assignments.
                SetNewCrewId();
            }
            else
            {
                SharedObject.PerformingAuthorityCrwId = null;
                SharedObject.PerformingAuthorityFullName = null;
                SharedObject.PerformingAuthoritySurname = null;
                SharedObject.PerformingAuthorityForename = null;
                SharedObject.PerformingAuthorityMiddlename = null;
                SharedObject.PerformingAuthorityRnkId = null;
                SharedObject.PerformingAuthorityCrwIdTp = null;
                SharedObject.PerformingAuthorityRank = null;
                // Setting NewCrewId to null directly matches what SetNewCrewId would produce with
                // both ids blank.
                SharedObject.NewCrewId = null;
            }
        }

        /// <summary>
        /// Sets the new crew id
        /// </summary>
        public void SetNewCrewId()
        {
            // NewCrewId takes whichever of the permanent and temporary ids is present on its own.
            // For example, CrwId "" and CrwIdTp "T1" give "T1", while "C1" together with "T1", or
            // two blank ids, give null.
            if (String.IsNullOrWhiteSpace(this.SharedObject.PerformingAuthorityCrwId) && !String.IsNullOrWhiteSpace(this.SharedObject.PerformingAuthorityCrwIdTp))
            {
                SharedObject.NewCrewId = this.SharedObject.PerformingAuthorityCrwIdTp;
            }
            else if (!String.IsNullOrWhiteSpace(this.SharedObject.PerformingAuthorityCrwId) && String.IsNullOrWhiteSpace(this.SharedObject.PerformingAuthorityCrwIdTp))
            {
                SharedObject.NewCrewId = SharedObject.PerformingAuthorityCrwId;
            }
            else
            {
                SharedObject.NewCrewId = null;
            }
        }

        /// <summary>
        /// Extracts the parameters.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void ExtractParameters(Object parameter)
        {

            // Any parameter that is not a PMSNavigationParameter leaves _pmsParameters null and
            // all the other fields unchanged.
            _pmsParameters = parameter as PMSNavigationParameter;
            if (_pmsParameters != null)
            {

                _vesselId = _pmsParameters.VesselId;
                _parentNavigationId = _pmsParameters.ParentId;
                _workPlanningId = _pmsParameters.WorkPlanningId;
                _workPlanningStatusId = _pmsParameters.StatusId;
                _isInViewMode = _pmsParameters.IsInViewMode;
                // The field is assigned directly rather than through the property, so the change
                // is raised here by hand.
                this.RaisePropertyChanged(() => IsInViewMode);
                _userAuthorityDetail = _pmsParameters.UserAuthorityDetail;
                OnWorkPlanningJobSaved = _pmsParameters.OnWorkPlanningDetailsSaved;
                _isCopy = _pmsParameters.IsCopy;
                _sourceId = _pmsParameters.SourceId;
                _sourceTypeId = _pmsParameters.SourceTypeId;
                _scheduleTaskId = _pmsParameters.ScheduleTaskId;
                _jobId = _pmsParameters.JobId;
                _isCrewCertificateRequiredForControlOfWork = _pmsParameters.IsCrewCertificateRequiredForControlOfWork;

            }
        }

        /// <summary>
        /// Sets the title.
        /// </summary>
        private void SetTitle()
        {
            // Copy mode takes precedence over view mode. After that, a non-blank work-planning id
            // separates edit from add; for example, not copy, not view, id "abc" gives "Edit Adhoc
            // Job".
            if (_isCopy)
                this.Title = "Copy Adhoc Job";
            else
                this.Title = this.IsInViewMode ? "View Adhoc Job" : (!String.IsNullOrWhiteSpace(_workPlanningId) ? "Edit Adhoc Job" : "Add Adhoc Job");
        }

        private async Task GetViewDataAsync()
        {
            // The job detail is loaded on its own and awaited before the parallel loads start,
            // outside the busy and cancellation scope below, after the work order it is planned
            // from.
            await GetWorkOrderDetails(GetCurrentCancellationToken());
            // A copy loads its detail through the copy path, and every other mode loads the ad hoc
            // job itself.
            if (_isCopy)
                await GetWorkPlanningDetailForCopyAsync();
            else
                await OnLoadAdHocJobAsync();
            this.AddIsBusy();
            // The token used by the earlier loads is released before a new one is created, so the
            // parallel loads below share only the new token.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                // The loads run concurrently and GetVesselHeaderDetail takes no token.
                // Cancellation is swallowed, any other exception propagates after the finally
                // block removes the busy state.
                await Task.WhenAll(
                   GetVesselHeaderDetail(),
                   GetSafetyPrecautions(cancelToken),
                   GetWorkPlanningLocations(cancelToken),
                   GetMaintenanceAttributeDetail(cancelToken),
                   GetLoggedInUserDetails(cancelToken),
                   GetJsaAttributeDetailAsync(cancelToken),
                   GetCOWJobReopenDetailsAsync(cancelToken));
            }
            catch (OperationCanceledException) { }
            finally { this.RemoveIsBusy(); }
        }

        /// <summary>
        /// Gets the COW job reopen details async
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetCOWJobReopenDetailsAsync(CancellationToken token)
        {
            // The request is built from fields set by ExtractParameters.
            var request = new COWJobReopenDetailRequest()
            {
                PpwId = _workPlanningId,
                VesselId = _vesselId
            };
            // This busy entry is nested inside the one added by GetViewDataAsync and is removed in
            // the finally block.
            AddIsBusy();
            try
            {
                // With no work-planning id, as when adding a job, no call is made and
                // ReopenedJobDetails keeps its previous value.
                if(request != null && !String.IsNullOrWhiteSpace(request.PpwId))
                {
                    this.ReopenedJobDetails = await VMService.DataService.VesselPMSService.GetCOWJobReopenDetails(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Gets the login user details
        /// </summary>
        private async Task GetLoggedInUserDetails(CancellationToken token)
        {
            try
            {
                // The token is not passed to GetCurrentUser, and only cancellation exceptions are
                // caught here.
                _userDetails = await this.VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException) { }
        }

        #endregion

    }
}

/*
 * Loads and checks the data for a control-of-work planning dialog. ExtractParameters copies the
 * navigation parameter into fields, and GetViewDataAsync then uses those fields to fetch data in
 * up to two parallel batches: work-order data for unplanned-work sources first, then header,
 * safety precaution, location, attribute and user data. Choosing a crew member writes the
 * performing-authority fields on SharedObject and derives NewCrewId from them. Validate joins the
 * child views' checks with a safety precaution rule. Each load pairs AddIsBusy with RemoveIsBusy
 * in a finally block and ignores OperationCanceledException, so a cancelled load leaves the
 * earlier values in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.PMSJobs;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance.SafetyPrecaution;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using System.Windows;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Enumerations;
using GalaSoft.MvvmLight.Command;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Contracts.Data;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Custom.CertificateRequirement;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    public partial class PlanCOWDialogViewModel : BaseNavigationViewModel
    {
        #region Method

        #region Load and Event

        /// <summary>
        /// Rebuilds the crew lookup selection from the performing-authority values already on
        /// SharedObject, so a stored choice shows again when the dialog opens. It does nothing when
        /// the lookup is missing or the rank id is blank. Only surname, forename, both crew ids,
        /// rank id and rank code are copied into the new search response.
        /// </summary>
        public void SetPerformingAuthorityForWorkOrder()
        {
            // Set crew details loaded from db
            if (CrewLookup != null && !string.IsNullOrWhiteSpace(SharedObject.PerformingAuthorityRnkId))
                CrewLookup.SelectedItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(new OnboardCrewSearchResponseViewModel(new OnboardCrewSearchResponse
                {
                    LastName = SharedObject.PerformingAuthoritySurname,
                    FirstName = SharedObject.PerformingAuthorityForename,
                    CrewId = SharedObject.PerformingAuthorityCrwId,
                    CrewTempId = SharedObject.PerformingAuthorityCrwIdTp,
                    RankId = SharedObject.PerformingAuthorityRnkId,
                    RankShortCode = SharedObject.PerformingAuthorityRank
                }, NavigationContext, false));
        }
        //get the selected crewId and populate
        private void SelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrew)
        {
            // Keeps the lookup's selected item in step with the crew passed in, including null.
            if (CrewLookup != null)
                CrewLookup.SelectedItem = selectedCrew;
            // A selection counts only when it wraps an entity; a wrapper with a null entity clears
            // the fields just like a null selection.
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
                // Runs after both crew ids are written, because NewCrewId is derived from the
                // pair.
                SetNewCrewId();
            }
            else
            {
                // Clearing sets NewCrewId directly instead of calling SetNewCrewId, with the same
                // result, since both ids are now null.
                SharedObject.PerformingAuthorityCrwId = null;
                SharedObject.PerformingAuthorityFullName = null;
                SharedObject.PerformingAuthoritySurname = null;
                SharedObject.PerformingAuthorityForename = null;
                SharedObject.PerformingAuthorityMiddlename = null;
                SharedObject.PerformingAuthorityRnkId = null;
                SharedObject.PerformingAuthorityCrwIdTp = null;
                SharedObject.PerformingAuthorityRank = null;
                SharedObject.NewCrewId = null;
            }
        }

        /// <summary>
        /// NewCrewId is set only when exactly one of the two ids is present. For example, a blank
        /// CrwId with CrwIdTp "T1" gives "T1", and a CrwId "C1" with a blank CrwIdTp gives "C1".
        /// When both are filled or both are blank, it becomes null.
        /// </summary>
        public void SetNewCrewId()
        {
            if (string.IsNullOrWhiteSpace(SharedObject.PerformingAuthorityCrwId) && !string.IsNullOrWhiteSpace(SharedObject.PerformingAuthorityCrwIdTp))
                SharedObject.NewCrewId = SharedObject.PerformingAuthorityCrwIdTp;
            else if (!string.IsNullOrWhiteSpace(SharedObject.PerformingAuthorityCrwId) && string.IsNullOrWhiteSpace(SharedObject.PerformingAuthorityCrwIdTp))
                SharedObject.NewCrewId = SharedObject.PerformingAuthorityCrwId;
            else
                SharedObject.NewCrewId = null;
        }

        public override void RaiseCommandChanges()
        {
            // Each command field is checked before use because it may still be null, and a null
            // command has no CanExecute state to refresh.
            if (_saveAsDraftCommand != null)
                _saveAsDraftCommand.RaiseCanExecuteChanged();

            if (_submitForApprovalCommand != null)
                _submitForApprovalCommand.RaiseCanExecuteChanged();

            if (_printJobDetailReportCommand != null)
                _printJobDetailReportCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        public override bool Validate()
        {
            // Child checks are combined with &= rather than &&, so every child view still runs its
            // own Validate after an earlier one fails, and all their errors are collected.
            bool IsValid = true;
            // The extra checks apply only in the initial stage and only when the work is not being
            // saved as a draft; otherwise only base.Validate decides.
            if (_isInitialStage)
            {
                if (SharedObject != null && !SharedObject.IsDraftMode)
                {
                    if (ChecklistView != null)
                    {
                        IsValid &= ChecklistView.Validate();
                    }

                    if (_requirementLinksView != null)
                    {
                        IsValid &= _requirementLinksView.Validate();
                    }

                    if (_taskBreakdownView != null)
                    {
                        IsValid &= _taskBreakdownView.Validate();
                    }

                    // The rule is checked only when an ErrorList exists to receive the message. It
                    // fails when no listed precaution is selected and the free-text precaution is
                    // blank, so either one is enough to pass.
                    if (SharedObject.ErrorList != null)
                        if ((SafetyPrecaution.SafetyPrecautionList == null || !SafetyPrecaution.SafetyPrecautionList.Any(x => x.IsSelected))
                            && string.IsNullOrWhiteSpace(SafetyPrecaution.OtherSafetyPrecaution))
                        {
                            SharedObject.ErrorList.Add("At least one safety precaution should be selected.");
                            IsValid = false;
                        }
                }
            }
            // A single & makes base.Validate run even when IsValid is already false, so its errors
            // are added as well.
            return base.Validate() & IsValid;
        }
        /// <summary>
        /// Looks up the parent control-of-work record of the current work planning id, then moves
        /// the dialog's ids to that parent. This must run before any loader that reads these
        /// fields.
        /// </summary>
        private async Task GetParentCOWDetailForNavigationAsync()
        {
            var cancel = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                // The request uses the child's _workPlanningId, which the block below then
                // overwrites with the parent's PpwId.
                _parentCOWDetails = await VMService.DataService.VesselPMSService.GetParentCOWDetailForNavigation(_workPlanningId, cancel);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // When no parent details are held, all six id fields keep their current values.
            if (_parentCOWDetails != null)
            {
                _workPlanningId = _parentCOWDetails.PpwId;
                _workPlanningStatusId = _parentCOWDetails.StatusId;
                _sourceId = _parentCOWDetails.SourceId;
                _scheduleTaskId = _parentCOWDetails.ScheduleTaskId;
                _jobId = _parentCOWDetails.JobId;
                _componentId = _parentCOWDetails.ComponentId;
            }
        }
        private async Task GetVesselHeaderDetail()
        {
            // The header view model is created once and reused. Its vessel id is set on every call
            // so that the refresh reads the current vessel.
            if (VesselHeaderDetail == null)
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            VesselHeaderDetail.VesselId = _vesselId;
            await VesselHeaderDetail.RefreshDetail();
        }

        private void ExtractParameters(object parameter)
        {
            // If the parameter is not a PMSNavigationParameter, the cast gives null and every
            // field keeps its earlier value.
            _pmsParameters = parameter as PMSNavigationParameter;
            if (_pmsParameters != null)
            {
                _vesselId = _pmsParameters.VesselId;
                _parentNavigationId = _pmsParameters.ParentId;
                _workPlanningId = _pmsParameters.WorkPlanningId;
                _workPlanningStatusId = _pmsParameters.StatusId;
                _isInViewMode = _pmsParameters.IsInViewMode;
                // The backing field is written directly, so the change notification for
                // IsInViewMode has to be raised by hand.
                RaisePropertyChanged(() => IsInViewMode);
                _userAuthorityDetail = _pmsParameters.UserAuthorityDetail;
                OnWorkPlanningJobSaved = _pmsParameters.OnWorkPlanningDetailsSaved;
                _isCopy = _pmsParameters.IsCopy;
                _sourceId = _pmsParameters.SourceId;
                _sourceTypeId = _pmsParameters.SourceTypeId;
                _scheduleTaskId = _pmsParameters.ScheduleTaskId;
                _jobId = _pmsParameters.JobId;
                _componentId = _pmsParameters.ComponentId;
                _isCrewCertificateRequiredForControlOfWork = _pmsParameters.IsCrewCertificateRequiredForControlOfWork;
            }
        }
        private async Task GetViewDataAsync()
        {
            // The first batch runs only for unplanned-work sources; each loader in it also checks
            // its own inputs.
            if (_sourceTypeId == EnumsHelper.GetKeyValue(WorkPlanningSource.UnPlanedWork))
            {
                AddIsBusy();
                var cancel = GetCurrentCancellationToken();
                try
                {
                    var tasks = new List<Task>();
                    tasks.Add(GetWorkOrderDetails(cancel));
                    tasks.Add(GetJobDescriptionByJobId(cancel));
                    tasks.Add(GetWorkOrderRequiredFlags(cancel));
                    tasks.Add(GetWorkOrderPreviousCOWDetailAsync(cancel));
                    tasks.Add(GetCOWJobPreviousStopWorkDetails(cancel));
                    tasks.Add(GetCOWJobReopenDetailsAsync(cancel));
                    // The six loaders run at the same time. Each catches its own cancellation and
                    // writes to a different member.
                    await Task.WhenAll(tasks);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            // The shared object is refreshed only after the work-order data has arrived, and
            // before the second batch starts.
            await RefreshSharedObjectAsync();
            AddIsBusy();
            // The cancellation token is released and a new one is created, so the second batch
            // runs under a token of its own.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                var tasks = new List<Task>();
                tasks.Add(GetVesselHeaderDetail());
                tasks.Add(InitialiseSafetyPrecautions());
                tasks.Add(GetWorkPlanningLocations(cancelToken));
                tasks.Add(GetMaintenanceAttributeDetail(cancelToken));
                tasks.Add(GetLoggedInUserDetails(cancelToken));
                // The header, safety precaution, location, attribute and user loads do not depend
                // on each other, so they are awaited together.
                await Task.WhenAll(tasks);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // Guidance documents are refreshed last, after both batches have finished.
            RefreshGuidanceDocuments();
        }
        private async Task GetCOWJobReopenDetailsAsync(System.Threading.CancellationToken token)
        {

            COWJobReopenDetailRequest request = new COWJobReopenDetailRequest
            {
                PpwId = _workPlanningId,
                VesselId = _vesselId
            };
            AddIsBusy();
            try
            {
                // The reopen details are requested only when there is a work planning id;
                // otherwise ReopenedJobDetails is left unchanged.
                if (request != null && !string.IsNullOrWhiteSpace(request.PpwId))
                {
                    ReopenedJobDetails = await VMService.DataService.VesselPMSService.GetCOWJobReopenDetails(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetCOWJobPreviousStopWorkDetails(System.Threading.CancellationToken token)
        {
            //Set PreviousStopWorkDetails to null To avoid mixing up of data in Add and View mode.
            PreviousStopWorkDetails = null;
            COWJobStopWorkDetailReq request = new COWJobStopWorkDetailReq
            {
                PpwId = _workPlanningId,
                VesselId = _vesselId,
                SourceId = _sourceId,
                SourceTypeId = _sourceTypeId
            };
            AddIsBusy();
            try
            {
                // The stop-work history is fetched only for a saved record with a known status
                // that is not planned work, monitoring, completed or cancelled. In every other
                // case the property stays null from the reset above.
                if (request != null && !string.IsNullOrWhiteSpace(request.PpwId) && !string.IsNullOrWhiteSpace(_workPlanningStatusId)
                    && _workPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.PlannedWork)
                    && _workPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Monitoring)
                    && _workPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Completed)
                    && _workPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Cancelled))
                {
                    PreviousStopWorkDetails = await VMService.DataService.VesselPMSService.GetCOWJobPreviousStopWorkDetails(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }


        private async Task GetWorkOrderPreviousCOWDetailAsync(System.Threading.CancellationToken token)
        {
            // The previous record is looked up by using the source id as the work order id.
            WorkOrderPreviousCOWDetailResponse response = null;
            WorkOrderPreviousCOWDetailRequest request = new WorkOrderPreviousCOWDetailRequest
            {
                VesId = _vesselId,
                WorkOrderId = _sourceId
            };

            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_sourceId))
                {
                    response = await VMService.DataService.VesselPMSService.GetWorkOrderPreviousCOWDetail(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The previous checklist and task breakdown fields are replaced only when a response
            // arrives. A blank source id or a cancelled request leaves their earlier values.
            if (response != null)
            {
                _previousCOWChecklist = response.Checklist;
                _previousCOWTaskBreakdownList = response.TaskBreakdownList;
            }
        }

        private async Task GetWorkOrderRequiredFlags(System.Threading.CancellationToken token)
        {
            try
            {
                // Flags are requested only for unplanned work with both a source id and a vessel
                // id present.
                if (_sourceTypeId == EnumsHelper.GetKeyValue(WorkPlanningSource.UnPlanedWork) && !string.IsNullOrWhiteSpace(_sourceId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    WorkOrderRequiredFlagsRequest request = new WorkOrderRequiredFlagsRequest
                    {
                        PwoId = _sourceId,
                        VesselId = _vesselId
                    };
                    WorkOrderRequiredFlagsResponse response = await VMService.DataService.SSMarineWorkBasketAPI.GetWorkOrderRequiredFlags(request, token);
                    if (response != null)
                    {
                        WorkOrderRequirements = response;
                        // The requirement section is shown when any one of the seven flags is set,
                        // for example when only the tools-and-jigs flag is true.
                        IsWorkOrderRequirementVisible = response.IsJsaRequired || response.HSEAssessmentRequired || response.IsJsaPermitRequired
                            || response.ApproverRequired || response.OfficeApprovalRequired || response.ToolsAndJigsRequired || response.CertificationAndTrainingRequired;
                    }
                }
            }
            catch (OperationCanceledException) { }
        }

        private async Task GetLoggedInUserDetails(System.Threading.CancellationToken token)
        {
            try
            {
                // The current user comes from the session data, not from a data service call that
                // takes the token.
                _userDetail = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException) { }
        }

        private async Task GetWorkOrderDetails(System.Threading.CancellationToken token)
        {
            EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderHeaderDetail data = null;
            try
            {
                // A header is loaded only for unplanned work that has a source id.
                if (_sourceTypeId == EnumsHelper.GetKeyValue(WorkPlanningSource.UnPlanedWork) && !string.IsNullOrWhiteSpace(_sourceId))
                {
                    // A schedule task id selects the work order header from the core vessel API.
                    // Without one, the source is read as unplanned work through the PMS service.
                    if (!string.IsNullOrWhiteSpace(_scheduleTaskId))
                        data = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHeaderDetail(_sourceId, token);
                    else
                        data = await VMService.DataService.VesselPMSService.GetUnplannedWorkHeaderDetail(_sourceId, token);
                }
            }
            catch (OperationCanceledException) { }
            // WorkOrderDetail is replaced only when a header was returned, so a skipped or
            // cancelled load keeps the earlier view model.
            if (data != null)
                WorkOrderDetail = new WorkOrderHeaderDetailViewModel(data, NavigationContext, false) { VesselId = _vesselId };
        }
        private async Task GetJobDescriptionByJobId(System.Threading.CancellationToken token)
        {
            try
            {
                // The job description is fetched only for unplanned work with a job id; otherwise
                // JobDescriptionDetail is left unchanged.
                if (_sourceTypeId == EnumsHelper.GetKeyValue(WorkPlanningSource.UnPlanedWork) && !string.IsNullOrWhiteSpace(_jobId))
                {

                    JobDescriptionDetail = await VMService.DataService.SSMarinePMSJobAPI.GetJobDescriptionByJobId(_jobId, token);

                }
            }
            catch (OperationCanceledException) { }
        }

        #endregion
        #endregion
    }
}

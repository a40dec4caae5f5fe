/*
 * Actions of a crew list row's view model: loading related data on demand, saving the crew service
 * record, deriving display values from the row's properties, and opening dialogs and views for the
 * row. The loaders share a current cancellation token: most release the previous token and create
 * a fresh one before calling the data service, so a newer request can cancel an older one. Each
 * call is wrapped in a busy counter that is raised before the call and lowered after it. A
 * cancellation is caught and ignored, so a cancelled loader leaves its list empty, cleared or
 * unchanged instead of failing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Approval;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Approval;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;
using PlanningSearchTypeEnum = EvraTo.DataServices.Shared.Enumerations.Crew.PlanningSearchType;
using static EvraTo.Framework.Common.Module.Messages;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewListDetailViewModel : BaseEntityWrapper<CrewListDetail>, IDragData
    {
        #region Public Methods

        /// <summary>
        /// Loads the planning records of a berth into the preview list. The old list is cleaned up
        /// and replaced by an empty one first, so that the busy indicator has a live collection to
        /// show on while the request runs. When the request is cancelled, data stays an empty list
        /// and the list is cleared.
        /// </summary>
        private async void ShowPlannedRecords(string berthId)
        {
            if(CrewPlanningDetailList != null)
            {
                CrewPlanningDetailList.Cleanup();
            }

            CrewPlanningDetailList = new SpecialisedObservableCollection<CrewPlanningPreviewViewModel>(NavigationContext);
            List<CrewPlanningPreview> data = new List<CrewPlanningPreview>();

            // Releasing before creating lets this request take the place of any earlier request
            // that still holds the current token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            CrewPlanningDetailList.AddIsBusy();
            try
            {
                data = await VMService.DataService.CrewingDataserviceAPI.GetCrewPlanningShortDetails(new GetCrewPlanningShortDetailsRequest { SvlId = berthId, FetchMinimumDatedRecordsOnly = true , FetchTBASlots=true}, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                CrewPlanningDetailList.RemoveIsBusy();
            }

            if (data != null && data.Any())
            {
                // On success the busy-tracked placeholder list is replaced by a new collection
                // built from the results.
                CrewPlanningDetailList = new SpecialisedObservableCollection<CrewPlanningPreviewViewModel>(data.Select(x => new CrewPlanningPreviewViewModel(x, NavigationContext)).ToList());

            }
            else
            {
                CrewPlanningDetailList.Clear();
            }
        }

        /// <summary>
        /// Fills the requirement crew list for a requirement id. A blank id skips the fetch, so the
        /// list ends up empty. This method reuses the current token rather than creating a new one,
        /// so it is cancelled together with whatever request owns that token.
        /// </summary>
        private async void ShowCrewRequirementData(string reqId)
        {
            try
            {
                List<CrewRecruitmentDetails> localCrewList = null;
                AddIsBusy();
                if (!string.IsNullOrWhiteSpace(reqId))
                {
                    localCrewList = await VMService.DataService.CrewingDataserviceAPI.GetRequirementCrewDetailsById(reqId, true, GetCurrentCancellationToken());
                }

                // The collection is created only once and then cleared and refilled, so bindings
                // to it keep the same instance.
                if (CrewRequirementList == null)
                {
                    CrewRequirementList = new SpecialisedObservableCollection<CrewRecruitmentDetailsViewModel>();
                }

                if (CrewRequirementList != null && CrewRequirementList.Any())
                {
                    CrewRequirementList.Clear();
                }

                if (localCrewList != null && localCrewList.Any())
                {
                    CrewRequirementList.AddRange(localCrewList.Select(x => new CrewRecruitmentDetailsViewModel(x, NavigationContext)));
                }
            }
            catch(OperationCanceledException)
            {
                //Do Nothing
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Before a save, warns the user when the service being saved is Cancelled, Released or
        /// NotEmbarked and policy or briefing records are still linked to it. For any other status,
        /// or a blank status or service id, no lookup is made and no alert is shown.
        /// </summary>
        private async Task DisplayAlertForRejectReleasedCancelledRecodCancelledService(CrewListDetail serviceDetailsToSave, CancellationToken token)
        {
            List<CrewPolicyOrBriefingRecordsResponse> response = null;
            List<string> messages = new List<string>();

            string serviceId = null;
            if (serviceDetailsToSave != null && !string.IsNullOrWhiteSpace(serviceDetailsToSave.PlanningStatusId) && !string.IsNullOrWhiteSpace(serviceDetailsToSave.CrewServiceId) && ((serviceDetailsToSave.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Cancelled)) || (serviceDetailsToSave.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Released)) || serviceDetailsToSave.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.NotEmbarked)))
            {
                serviceId = serviceDetailsToSave.CrewServiceId;
            }

            if (!string.IsNullOrWhiteSpace(serviceId))
            {
                AddIsBusy();
                try
                {
                     // The lookup takes a list of ids, though only this one service id is sent.
                     response = await VMService.DataService.SSCrewingAPI.GetCrewPolicyOrBriefingRecordExists(new List<string> { serviceId }, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // The record types found are collected for the alert text; when both kinds exist, it
            // reads "There are linked Policies, Briefing records ...".
            if (response != null && response.Any())
            {
                if (response.Any(x => x.IsPolicyRecordExists))
                {
                    messages.Add("Policies");
                }
                if (response.Any(x => x.IsBriefingRecordExists))
                {
                    messages.Add("Briefing");
                }
            }

            if (messages != null && messages.Any())
            {
                await NavigationHelper.ShowAlertAsync($"There are linked {string.Join(", ", messages)} records for your current cancelled/Released/Rejected assignment. You can reassign those records to your next assignment from the Crew Personal Details.");
            }
        }
        /// <summary>
        /// Saves the service detail. The linked-records alert is awaited first, so the user sees it
        /// before the update runs. The success message appears only when a result comes back
        /// flagged successful; a cancelled update shows nothing.
        /// </summary>
        public async Task SaveCrewServiceData(CrewListDetail serviceDetailsToSave)
        {
            var token = GetCurrentCancellationToken();
            await DisplayAlertForRejectReleasedCancelledRecodCancelledService(serviceDetailsToSave, token);
            UpdateCrewServiceDetailResponse result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.CrewingDataserviceAPI.UpdateCrewServiceDetail(serviceDetailsToSave, GetCurrentCancellationToken());
            }
            catch(OperationCanceledException)
            {}
            // This call is in a finally block, so the busy count is lowered even when the update
            // fails.
            finally
            {
                RemoveIsBusy();
            }
            if(result != null && result.IsSuccessful)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Record updated successfully");
            }
        }

        /// <summary>
        /// Maps the LOI status to a response text for the four NAN states. Any other status leaves
        /// the previous description unchanged.
        /// </summary>
        private void SetResponseStatusDescription()
        {
            if (LOIStatus == EnumsHelper.GetKeyValue(CrewLOIStatus.NANIssued))
            {
                ResponseStatusDescription = "NAN Awaiting Response";
            }
            else if (LOIStatus == EnumsHelper.GetKeyValue(CrewLOIStatus.NANRead))
            {
                ResponseStatusDescription = "NAN Read By Seafarer";
            }
            else if (LOIStatus == EnumsHelper.GetKeyValue(CrewLOIStatus.NANAccepted))
            {
                ResponseStatusDescription = "NAN Accepted";
            }
            else if (LOIStatus == EnumsHelper.GetKeyValue(CrewLOIStatus.NANRejected))
            {
                ResponseStatusDescription = "NAN Rejected";
            }

        }

        /// <summary>
        /// Loads the New and Open tasks, with all due tasks, for one service. The task set id is
        /// the reliever's service when called from the crew list, and the onboard crew's service
        /// otherwise.
        /// </summary>
        private async void GetCrewTasksList(bool isCalledFromCrewList)
        {
            var taskSearchRequest = new TaskSearchRequest();
            var taskStatusList = new List<int>();

            // The status keys are converted to integers, because the request carries task statuses
            // as a list of int.
            taskStatusList.Add(Convert.ToInt32(EnumsHelper.GetKeyValue(UserTaskStatus.New)));
            taskStatusList.Add(Convert.ToInt32(EnumsHelper.GetKeyValue(UserTaskStatus.Open)));

            taskSearchRequest.UserTaskStatusList = taskStatusList;

            if(isCalledFromCrewList)
            {
                taskSearchRequest.SetId = RelieverServiceId;
            }
            else
            {
                taskSearchRequest.SetId = CrewServiceId;
            }
          
            taskSearchRequest.FetchAllTaskDue = true;
            var data = new List<UserTaskDetails>();

            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
             
            try
            {
                data = await VMService.DataService.CrewingDataserviceAPI.SearchUserTaskDetails(taskSearchRequest, cancelToken);
            }
            catch(OperationCanceledException){}

            // A cancelled result keeps the last task list; an empty result clears it.
            if (data != null && data.Any())
            {
                // Each task view model is created with false as its third argument.
                CrewTasksList = data.Select(x => new UserTaskDetailsViewModel(x, NavigationContext, false)).ToList();
            }
            else if (!cancelToken.IsCancellationRequested)
            {
                CrewTasksList = new List<UserTaskDetailsViewModel>();
            }
        }

        /// <summary>
        /// The mobile icon is green for a crew member with mobile details and blue otherwise.
        /// </summary>
        private void SetCrewMobileIconColor()
        {
            this.CrewMobileDetailsIconForegroundColor = this.CrewMobileDetails != null ? KPI.Green : KPI.Blue;
        }

        /// <summary>
        /// Sets the short code, description and background for the planning search type. Off sets
        /// no background, so the earlier background stays. A value matching none of the three types
        /// changes nothing.
        /// </summary>
        public void SetPlanningSearchTypeBackground()
        {
            if (PlanningSearchType.HasValue)
            {  

                if (PlanningSearchType.Value == Convert.ToInt32(EnumsHelper.GetKeyValue(PlanningSearchTypeEnum.Endorsement)))
                {
                    PlanningSearchTypeShortCode = "M";
                    PlanningSearchTypeDescription = EnumsHelper.GetDescription(PlanningSearchTypeEnum.Endorsement);
                    PlanningSearchTypeBackground = KPI.Fail;
                }
                else if (PlanningSearchType.Value == Convert.ToInt32(EnumsHelper.GetKeyValue(PlanningSearchTypeEnum.Off)))
                {
                    PlanningSearchTypeShortCode = "O";
                    PlanningSearchTypeDescription = EnumsHelper.GetDescription(PlanningSearchTypeEnum.Off);

                }
                else if (PlanningSearchType.Value == Convert.ToInt32(EnumsHelper.GetKeyValue(PlanningSearchTypeEnum.All)))
                {
                    PlanningSearchTypeShortCode = "S";
                    PlanningSearchTypeDescription = EnumsHelper.GetDescription(PlanningSearchTypeEnum.All);
                    PlanningSearchTypeBackground = KPI.Pass;
                }

            }
        }

        /// <summary>
        /// Builds the budgeted nationality texts. The sub-type text is cleared first, so it is
        /// empty unless a branch sets it. When the type is not AnyNationality and the mapping list
        /// is null or empty, the type text keeps its earlier value.
        /// </summary>
        private void GetNationalityTypeDescription()
        {
            NationalitySubTypeBudgeted = string.Empty;

            if (NationalityType == Convert.ToInt32(EnumsHelper.GetKeyValue(ViewModel.Data.Enumerations.NationalityTypes.AnyNationality)))
            {
               NationaityTypeBudgeted = EnumsHelper.GetDescription(ViewModel.Data.Enumerations.NationalityTypes.AnyNationality);
               NationalitySubTypeBudgeted = string.Empty;
            }
            else if(Entity != null && Entity.BerthNationalityMappingList != null && Entity.BerthNationalityMappingList.Any())
            {
                if (NationalityType == Convert.ToInt32(EnumsHelper.GetKeyValue(ViewModel.Data.Enumerations.NationalityTypes.MultiNationality)))
                {
                    NationaityTypeBudgeted = EnumsHelper.GetDescription(ViewModel.Data.Enumerations.NationalityTypes.MultiNationality);
                    // Joins all mapped nationality ids with commas, for example ids A and B give
                    // "A, B". Aggregate needs a non-empty sequence, which the Any check above
                    // ensures.
                    NationalitySubTypeBudgeted = Entity.BerthNationalityMappingList.Select(x => x.NationalityId).Aggregate((s, x) => s + ", " + x);
                }
                else if (NationalityType == Convert.ToInt32(EnumsHelper.GetKeyValue(ViewModel.Data.Enumerations.NationalityTypes.SpecificNationality)))
                {
                    NationaityTypeBudgeted = EnumsHelper.GetDescription(ViewModel.Data.Enumerations.NationalityTypes.SpecificNationality);
                    // A specific nationality shows only the first mapped id.
                    NationalitySubTypeBudgeted = (Entity.BerthNationalityMappingList.Select(x => x.NationalityId)).FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Invokes the ExternalChanges delegate only when a handler is attached, to avoid calling a
        /// null delegate.
        /// </summary>
        private void RaiseExternalChanges()
        {
            if(ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        
        /// <summary>
        /// Registers required-date checks for the slot start (CrewSignOn) and slot end
        /// (CrewDueRelief). Each rule returns its message when the date has no value and an empty
        /// string otherwise.
        /// </summary>
        void CreateValidation()
        {
            AddPropertyValidation(() => CrewSignOn,
               () => !CrewSignOn.HasValue ? "Slot start date cannot be blank" : string.Empty);

            AddPropertyValidation(() => CrewDueRelief, () =>
                !CrewDueRelief.HasValue ? "Slot end date cannot be blank." : string.Empty);
        }
        /// <summary>
        /// Hides the onboard and reliever lock icons. This method only ever sets them to false;
        /// where no branch applies, they keep their earlier value.
        /// </summary>
        private void SetLockVisiblility()
        {
            // For a TPA user, the onboard lock is hidden when there is no crew or the onboard crew
            // is TPA.
            if (IsUserTPA)
            {
                if (string.IsNullOrWhiteSpace(CrewId))
                {
                    IsCrewOnboardLockVisible = false;
                }
                else
                {
                    if (IsOnboardCrewTPA)
                    {
                        IsCrewOnboardLockVisible = false;
                    }
                }
                // The reliever lock is hidden when there is no reliever, when the berth has more
                // than one planned record, or when the reliever is TPA.
                if (string.IsNullOrWhiteSpace(RelieverId) || BerthPlannedRecords>1)
                {
                    IsCrewRelieverLockVisible = false;
                }
                else
                {
                    if (IsRelieverTPA)
                    {
                        IsCrewRelieverLockVisible = false;
                    }
                }
            }
            else
            {
                IsCrewRelieverLockVisible = false;
                IsCrewOnboardLockVisible = false;
            }
        }

        /// <summary>
        /// Opens the contract wages dialog for the onboard crew's contract. It builds a planned
        /// detail from the row's contract fields; a missing contract length becomes 0.
        /// </summary>
        private void CreateWagesContract()
        {
            CrewServicePlannedDetailViewModel cspvm = new CrewServicePlannedDetailViewModel(new Contracts.Custom.Crew.CrewServicePlannedDetail
            {
                VesselId = VesselId,
                CrewId = CrewId,
                ServiceId = CrewServiceId,
                CrewContractId = CrewContractDetailId,
                StartDate = CrewSignOn,
                ContractLength = ContractDays ?? 0,
                ContractLengthUnit = ContractLengthUnits,
                IsPermanentContract = IsOnBoardPermanentContract

            },
                NavigationContext);

            VMService.ModuleNavigationService.Crew.NavigateCrewContractWagesDialogView(NavigationContext, cspvm);
        }
        /// <summary>
        /// Picks the TPA office for a TPA employment type and the SFC office otherwise.
        /// </summary>
        private void SetOffice()
        {
            this.Office = IsCrewEmpTypeTPA ? TPAOffice : SfcOffice;
        }
        /// <summary>
        /// Opens the onboard crew member's contract, with the bio data set to the service record
        /// tab and its contractuals subtab. Without a contract nothing happens.
        /// </summary>
        private void NavigateToContract()
        {
            if (!string.IsNullOrWhiteSpace(CrewContractDetailId))
            {
                var crewBioDataInput = new CrewWorkingListViewModel(NavigationContext, false)
                {
                    CrewId = CrewId,
                    CrewForeName = CrewFirstName,
                    CrewSurName = CrewLastName,
                    TabToBeSelected = Enumerations.CrewBioDataTab.ServiceRecordTab,
                    SubTabToBeSelected = Enumerations.CrewBioDataSubTab.Contractuals
                };
                // The two null arguments and the permanent contract flag are passed to the
                // contract start view as they stand.
                VMService.ModuleNavigationService.Crew.CrewingNavigateContractStartView(CrewId, VesselId, CrewServiceId, CrewContractDetailId, null, IsOnBoardPermanentContract, crewBioDataInput, null);
            }
        }

        /// <summary>
        /// Opens the reliever's travel, whose status the row shows.
        /// </summary>
        private void ShowRelieverTravelStatus()
        {
            VMService.ModuleNavigationService.Crew.CrewingNavigateAddEditTravelDialogView(NavigationContext, null, RelieverTravelId, false, false, RelieverServiceId);
        }

        /// <summary>
        /// Opens the onboard crew member's travel, whose status the row shows.
        /// </summary>
        private void ShowOnboardTravelStatus()
        {
            VMService.ModuleNavigationService.Crew.CrewingNavigateAddEditTravelDialogView(NavigationContext, null, OnboardTravelId, false, false, CrewServiceId);
        }

        /// <summary>
        /// Closes the planning details panel.
        /// </summary>
        private void ClosePlanningDetail()
        {
            IsOpenPlanningDetails = false;
        }

        /// <summary>
        /// Closes the endorsed candidates panel.
        /// </summary>
        private void CloseEndorsedDetails()
        {
            IsOpenEndorsedCandidates = false;
        }

        /// <summary>
        /// Opens the crew summary with the policy assignment tab selected. The dictionary carries
        /// the crew's id and names and the tab flag. Nothing happens when there is no navigation
        /// context.
        /// </summary>
        private void NavigateToPolicyAssigmentTab()
        {
            Dictionary<string, object> crewData = new Dictionary<string, object>
            {
                { "CrewId", CrewId},
                { "CrewForeName", CrewFirstName},
                { "CrewLastName", CrewLastName},
                { "SelectPolicyAssignmentTab", true }
            };


            if (NavigationContext != null)
            {
                VMService.ModuleNavigationService.Crew.CrewNavigateCrewSummary(crewData, CrewId, NavigationContext,false);
            }
        }
        /// <summary>
        /// Builds the TBA slot name from the Break status description and the reliever dates in the
        /// application date format. A missing date leaves its side blank; with only a start date
        /// the name ends in " (start - )".
        /// </summary>
        private void SetTBASlotName()
        {
            string startDate = null,
                   endDate = null;
            if(RelieverStartDate.HasValue)
            {
                startDate = RelieverStartDate.Value.ToString(Constants.ApplicationDateFormat);
            }
            if(RelieverEndDate.HasValue)
            {
                endDate = RelieverEndDate.Value.ToString(Constants.ApplicationDateFormat);
            }

            TBASlotName = EnumsHelper.GetDescription((CrewPlanningStatus.Break)) +" (" + startDate + " - " + endDate + ")";
        }

        /// <summary>
        /// Checks are made in order: reliever not required shows a warning, and a deleted berth
        /// shows an error; neither of these closes the panels. Only then is planning cell access
        /// checked.
        /// </summary>
        private void PlanReliever()
        {
            if (IsRelieverNotRequired)
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning, CannotPlanRelieverNotRequiredErrorMessage);
            }
            else
            {
                if (IsBerthDeleted)
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, PlanRelieverCannotProceedAsBerthDeletedMessage);
                }
                else
                {
                    if (IsUserHavePlanningCellAccess)
                    {
                        CrewListDetail crewTORelieverPlan = null;
                        if (Entity != null)
                        {
                            // A clone of the entity is passed to the propose view, so the row's
                            // own entity is not shared with it; without an entity, null is passed.
                            crewTORelieverPlan = Entity.GetClone<CrewListDetail>();
                        }

                        VMService.ModuleNavigationService.Crew.CrewingNavigatePropose(crewTORelieverPlan, IsFowardPlanningApplicable);
                    }
                    else
                    {
                        VMService.DialogService.Alert("You do not have rights to plan on this berth. Please contact Vessel's CMP.");
                    }

                    // Both the planned and the denied cases close the endorsed candidates and
                    // planning details panels.
                    this.IsOpenEndorsedCandidates = false;
                    this.IsOpenPlanningDetails = false;

                }

            }
        }

        /// <summary>
        /// Copies the onboard crew's and reliever's TPA names and icon flags from the given entity,
        /// where a null flag means no icon. Returns the key value of the ThirdPartyAgent employment
        /// icon, whatever the entity holds.
        /// </summary>
        string GetIcons(CrewListDetail crewEntity)
        {
            string emp = "";

            emp = EnumsHelper.GetKeyValue(ViewModel.Data.Enumerations.EmploymentIcons.ThirdPartyAgent);
            OnboardCrewTPAName = crewEntity.OnboardCrewTpaname;
            ShowOnboardCrewTPAIcon = crewEntity.IsOnboardCrewTpacrew ?? false;


            RelieverCrewTPAName = crewEntity.RelieverTpaname;
            ShowRelieverCrewTPAIcon = crewEntity.IsRelieverCrewTpacrew ?? false;


            return emp;
        }


        /// <summary>
        /// Attachments can be shown only when the lineup document count is non-zero; a null count
        /// counts as 0.
        /// </summary>
        private bool CanShowLineupAttachment()
        {
            return CrewLineupDocCount.GetValueOrDefault() != 0;
        }

        /// <summary>
        /// Cancels any earlier fetch through the shared token and starts a new one without awaiting
        /// it.
        /// </summary>
        private void ShowLineupAttachment()
        {
            ReleaseCurrentCancelationToken();
            var x = FetchLineupAttachmentsAsync(CreateCurrentCancelationToken());
        }

        /// <summary>
        /// Loads the lineup cloud documents for the crew, service and lineup. The list is set to
        /// null first, so stale documents are not shown while loading; it stays null when the fetch
        /// is cancelled or returns nothing.
        /// </summary>
        private async Task FetchLineupAttachmentsAsync(CancellationToken token)
        {
            CrewCloudDocumentForLineupDetails = null;
            List<CrewCloudDocumentForLineupDetail> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.CrewingDataserviceAPI.GetCrewCloudDocumentDetailForLineup(
                    new GetCrewCloudDocumentDetailForLineupRequest
                    {
                        CrewId = CrewId,
                        ServiceId = CrewServiceId,
                        LineupId = LineupId,
                    }, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                CrewCloudDocumentForLineupDetails = response.Select(x => new CrewCloudDocumentForLineupDetailViewModel(x, NavigationContext))
                            .ToList();

                // Numbers the documents from 1 in response order, for example three documents get
                // serial numbers 1, 2 and 3.
                int count = 0;
                CrewCloudDocumentForLineupDetails.ForEach(new Action<CrewCloudDocumentForLineupDetailViewModel>(x => x.SrNum = ++count));
            }
        }

        /// <summary>
        /// Loads the planning records of one crew member into the preview list. The list is
        /// replaced by an empty one first so the busy indicator shows on it, and the view models
        /// are created with false as their last argument.
        /// </summary>
        private async void GetPlanningStatus(string crewId)
        {
            CrewPlanningPreviewList = new SpecialisedObservableCollection<CrewPlanningPreviewViewModel>();

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            List<CrewPlanningPreview> data = new List<CrewPlanningPreview>();
            CrewPlanningPreviewList.AddIsBusy();
            try
            {
                data = await VMService.DataService.CrewingDataserviceAPI.GetPlanningDetailsByCrewId(crewId, token);
            }
            catch(OperationCanceledException)
            { }

            // Busy is lowered after the request, whether it completed or was cancelled; a
            // cancelled request leaves data empty, so the list is then cleared.
            CrewPlanningPreviewList.RemoveIsBusy();
            if (data != null && data.Any())
            {
                CrewPlanningPreviewList = new SpecialisedObservableCollection<CrewPlanningPreviewViewModel>(data.Select(x => new CrewPlanningPreviewViewModel(x, NavigationContext, false)).ToList());

            }
            else
            {
                CrewPlanningPreviewList.Clear();
            }

        }
        #endregion
    }
}

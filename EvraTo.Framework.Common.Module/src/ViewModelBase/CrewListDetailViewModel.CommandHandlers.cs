/*
 * Handles the crew list entry's command actions: enabling checks, loading approver details and
 * processed experience from data services, setting employment icons, and sending a lineup
 * navigation message. The two loaders work differently. The approver load clears the old list,
 * raises the busy state and runs under a freshly created cancellation token on every call. The
 * experience load fetches once, caches the result in _crewProcessedExperience and uses
 * IsCrewExperienceLoading to block re-entry. Cleanup releases command fields, child view models,
 * collections, event handlers and the messenger registration, then hands off to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.OfficeSafetyAnalysis;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewListDetailViewModel : BaseEntityWrapper<EvraTo.DataServices.Shared.Contracts.Crew.CrewListDetail>, IDragData
    {
        #region Commands Implementation

        /// <summary>
        /// True only when TORVALIXStatusId is non-blank and equals the key of PendingForApproval,
        /// InProgress, Approved or Waive. A blank id, or any other status key, gives false.
        /// </summary>
        private bool CanShowApproverDetails()
        {
            return !string.IsNullOrWhiteSpace(TORVALIXStatusId) &&
                   (TORVALIXStatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.PendingForApproval) ||
                    TORVALIXStatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.InProgress) ||
                    TORVALIXStatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.Approved) ||
                    TORVALIXStatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.Waive));
        }

        /// <summary>
        /// Reloads approvers from scratch on each call. The old view models are cleaned up and the
        /// list set to null first, so a cancelled or empty request leaves the list null instead of
        /// showing the previous entries.
        /// </summary>
        private async void ShowApproverDetails()
        {
            
            TorvalixJobApprovers?.ForEach(x => x.Cleanup());
            TorvalixJobApprovers = null;
            List<TorvalixJobApproverDetails> response = null;
            // The previous token is released before a new one is created inside the call, so each
            // load runs under its own token.
            ReleaseCurrentCancelationToken();
            // Busy state is raised before the await and lowered in finally, so the pair stays
            // balanced even when the request is cancelled.
            AddIsBusy();
            try
            {
                response = await VMService.DataService.CrewingDataserviceAPI.GetTorvalixApplicableApproversDetails(this.VesselId, this.JsaJobDetailId, this.CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                RemoveIsBusy();
            }
            // Entries with a blank JjpId are dropped; if every entry is blank, TorvalixJobApprovers
            // stays null rather than becoming an empty list.
            if (response != null && response.Any(x=> !string.IsNullOrWhiteSpace(x.JjpId)))
            {
                // Each remaining DTO gets its own view model sharing this entry's
                // NavigationContext. These are the objects that Cleanup later cleans one by one.
                TorvalixJobApprovers = response.Where(x=> !string.IsNullOrWhiteSpace(x.JjpId)).Select(x => new TorvalixJobApproverDetailsViewModel(x, NavigationContext)).ToList();
            }
        }


        /// <summary>
        /// Enabled only when an onboard travel status id is present; null disables the command.
        /// </summary>
        private bool CanShowOnboardTravelStatusCmd()
        {
            return OnboardTravelStatusId.HasValue;
        }

        /// <summary>
        /// Same rule for the reliever side: a null RelieverTravelStatusId disables the command.
        /// </summary>
        private bool CanShowRelieverTravelStatusCmd()
        {
            return RelieverTravelStatusId.HasValue;
        }
        /// <summary>
        /// Maps the onboard and reliever employment types independently to an icon key, its
        /// description and amber colour. Only TP, OWM and DEM are matched. Any other value,
        /// including null, leaves that side's icon properties as they were rather than clearing
        /// them.
        /// </summary>
        private void SetCrewEmploymentEntityDetails()
        {
            if (Entity.OnboardCrewEmploymentType == EnumsHelper.GetKeyValue(CrewEmploymentType.TP))
            {
                OnboardCrewEmploymentIcon = EnumsHelper.GetKeyValue(EmploymentIcons.ThirdPartyAgent);
                OnboardCrewEmploymentIconDescription = EnumsHelper.GetDescription(EmploymentIcons.ThirdPartyAgent);
                OnboardCrewEmploymentIconColor = KPI.Amber;
            }
            else if (Entity.OnboardCrewEmploymentType == EnumsHelper.GetKeyValue(CrewEmploymentType.OWM))
            {
                OnboardCrewEmploymentIcon = EnumsHelper.GetKeyValue(EmploymentIcons.Owner);
                OnboardCrewEmploymentIconDescription = EnumsHelper.GetDescription(EmploymentIcons.Owner);
                OnboardCrewEmploymentIconColor = KPI.Amber;
            }
            else if (Entity.OnboardCrewEmploymentType == EnumsHelper.GetKeyValue(CrewEmploymentType.DEM))
            {
                OnboardCrewEmploymentIcon = EnumsHelper.GetKeyValue(EmploymentIcons.DirectEmployment);
                OnboardCrewEmploymentIconDescription = EnumsHelper.GetDescription(EmploymentIcons.DirectEmployment);
                OnboardCrewEmploymentIconColor = KPI.Amber;
            }

            if (Entity.RelieverCrewEmploymentType == EnumsHelper.GetKeyValue(CrewEmploymentType.TP))
            {
                RelieverEmploymentIcon = EnumsHelper.GetKeyValue(EmploymentIcons.ThirdPartyAgent);
                RelieverEmploymentIconDescription = EnumsHelper.GetDescription(EmploymentIcons.ThirdPartyAgent);
                RelieverEmploymentIconColor = KPI.Amber;
            }
            else if (Entity.RelieverCrewEmploymentType == EnumsHelper.GetKeyValue(CrewEmploymentType.OWM))
            {
                RelieverEmploymentIcon = EnumsHelper.GetKeyValue(EmploymentIcons.Owner);
                RelieverEmploymentIconDescription = EnumsHelper.GetDescription(EmploymentIcons.Owner);
                RelieverEmploymentIconColor = KPI.Amber;
            }
            else if (Entity.RelieverCrewEmploymentType == EnumsHelper.GetKeyValue(CrewEmploymentType.DEM))
            {
                RelieverEmploymentIcon = EnumsHelper.GetKeyValue(EmploymentIcons.DirectEmployment);
                RelieverEmploymentIconDescription = EnumsHelper.GetDescription(EmploymentIcons.DirectEmployment);
                RelieverEmploymentIconColor = KPI.Amber;
            }
        }

        private void NavigateToLineupTab()
        {
            // Access depends on the permission returned for the Crew module and this key. Without
            // it the user only gets an alert and no message is sent.
            var securityKey = VMService.ModuleService.GetSecurityKey("Crew", "E3349B1A-2288-4D92-A86B-38EC4AB4A45C");
            if (securityKey.Permission)
            {
                // The new view model carries only the vessel id, vessel name and lineup id, plus a
                // travel type: WNW when ServiceActiveStatusId equals the numeric key of Confirmed,
                // WHC otherwise.
                var lineupCrew = new CrewListDetailViewModel(new EvraTo.DataServices.Shared.Contracts.Crew.CrewListDetail() { VesselId = VesselId, VesselName = VesselName,  LineupId = LineupId }, NavigationContext) { CrewTravelType = ServiceActiveStatusId == Convert.ToInt32(EnumsHelper.GetKeyValue(CrewServiceActiveStatus.Confirmed)) ? TravelType.WNW : TravelType.WHC };
                // Only recipients registered for the "Lineup Navigation" token receive this. The
                // navigation context ID travels with the selected view model in the message.
                Messenger.Default.Send(new SelectionMessage<CrewListDetailViewModel>(lineupCrew, NavigationContext.ID), "Lineup Navigation");
            }
            else
            {
                VMService.DialogService.Alert("You do not have access to the lineup tab.");
            }
        }

        /// <summary>
        /// Does nothing while CanShowCrewProcessedExperience is false. Otherwise it starts the load
        /// without awaiting it, so the command returns at once.
        /// </summary>
        private void ShowCrewProcessedExperience()
        {
            if (!CanShowCrewProcessedExperience) return;
            _ = ShowCrewProcessedExperienceAsync();
        }
        
        private async Task ShowCrewProcessedExperienceAsync()
        {
            // Fetches at most once per instance: a cached result or a load already in flight ends
            // the call. After a cancellation the cache stays null, so a later call tries again.
            if (_crewProcessedExperience != null || this.IsCrewExperienceLoading) return;
            this.IsCrewExperienceLoading = true;
            try
            {
                // All four experience categories are requested for this crew member, vessel and
                // rank. The call uses the current cancellation token rather than creating a new
                // one.
                _crewProcessedExperience = await this.VMService.DataService.SSCrewingAPI.GetCrewProcessedExperienceAsync(new ProcessedExperienceRequest()
                {
                    CrewId = this.CrewId,
                    VesselId = this.VesselId,
                    RankId = this.RankId,
                    FetchCompanyExpr = true,
                    FetchRankExpr = true,
                    FetchVesselClientExpr = true,
                    FetchVesselTypeExpr = true
                }, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.IsCrewExperienceLoading = false;
                // Raised in finally so bindings re-read CrewProcessedExperience whether the load
                // succeeded or was cancelled.
                RaisePropertyChanged(() => this.CrewProcessedExperience);
            }
        }

        #endregion Commands Implementation
        
        #region Other Method

        /// <summary>
        /// Child view models are cleaned before their references are dropped, and base.Cleanup runs
        /// last, after this class's own state is released.
        /// </summary>
        public override void Cleanup()
        {
            // Command fields are set to null here and again further down. Each is only released,
            // not disposed.
            _showTorvalixApproverDetailsCommand = null;
            _planRelieverCommand = null;
            _onIsCrewSelectedChanged = null;
            _showPlannedRecordsCommand = null;
            _navigateToContractCommand = null;
            _showLineupAttachmentCommand = null;
            _showOnboardTravelStatusCommand = null;
            _showRelieverTravelStatusCommand = null;
            

            if (TorvalixJobApprovers != null)
            {
                TorvalixJobApprovers.ForEach(x => x.Cleanup());
                TorvalixJobApprovers = null;
            }
            
            if (_crewPlanningDetailList != null)
            {
                _crewPlanningDetailList.Clear();
                _crewPlanningDetailList = null;
            }
            
            if (_crewTasksList != null)
            {
                _crewTasksList.Clear();
                _crewTasksList = null;
            }

            if (CrewMobileDetails != null)
            {
                CrewMobileDetails.Cleanup();
                CrewMobileDetails = null;
            }

            if (IsCrewLineupAttachmentPopupOpenChanged != null)
            {    //Set  to null during cleanup
                // Each subscriber is removed from the invocation list one at a time, then the
                // field is nulled so the popup event keeps no handlers.
                foreach (var d in IsCrewLineupAttachmentPopupOpenChanged.GetInvocationList())
                {
                    IsCrewLineupAttachmentPopupOpenChanged -= (Action<CrewListDetailViewModel, bool>)d;
                }

                IsCrewLineupAttachmentPopupOpenChanged = null;
            }
            
            if (_crewPlanningPreviewList != null)
            {
                _crewPlanningPreviewList.Cleanup();
                _crewPlanningPreviewList = null;
            }
            
            if (_trainingBookingList != null)
            {
                _trainingBookingList.Clear();
                _trainingBookingList = null;
            }
            
            _crewProcessedExperience = null;
            NationaityTypeBudgeted = null;
            NationalitySubTypeBudgeted = null;
            CrewTravelType = null;
            _showCrewTasksCommand = null;
            _navigateToPolicyAssigmentTabCommand = null;
            ExternalChanges = null;
            _createWagesContractCommand = null;
            _closeEndorsedDetailsCommand = null;
            _closePlanningDetailCommand = null;
            _navigateToLineupTabCommand = null;
            // Unregisters the same action and token used for contract detail refresh messages, so
            // this instance stops receiving them.
            Messenger.Default.Unregister(this, "LineupCrewContractDetailsRefeshToken", new Action<CrewContractDetailMain>(OnLineUpCrewContractDetailsUpdated));
            base.Cleanup();
        }

        #endregion Other Method

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the same collection is
        /// set again. Cleanup writes the field directly, so no notification is raised there.
        /// </summary>
        public SpecialisedObservableCollection<CrewPlanningPreviewViewModel> CrewPlanningDetailList
        {
            get { return _crewPlanningDetailList; }
            set
            {
                _crewPlanningDetailList = value;
                RaisePropertyChanged(() => CrewPlanningDetailList);
            }
        }
    }
}

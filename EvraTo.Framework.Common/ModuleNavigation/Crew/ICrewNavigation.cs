namespace EvraTo.Framework.Common.ModuleNavigation.Crew
{
    /// <summary>
    /// Opens the views of the Crew area.
    /// </summary>
    public interface ICrewNavigation
    {
        /// <summary>
        /// Opens the view CrewListStartView stands for.
        /// </summary>
        void CrewListStartView(string vesselId = default, string vesselName = default, bool flag = default);

        /// <summary>
        /// Opens the view CrewNavigateCrewSearch stands for.
        /// </summary>
        void CrewNavigateCrewSearch(string mobilisationCellIdentifier, string crewStatus, bool isAllCrewSelected);

        /// <summary>
        /// Opens the view CrewNavigateCrewSummary stands for.
        /// </summary>
        void CrewNavigateCrewSummary(object crewWorkingListViewModel, string crewId, EvraTo.Framework.Common.Services.INavigationContext navigationContext = default, bool isNavigatedFromDebriefOutstanding = default);

        /// <summary>
        /// Opens the view CrewNavigateWorkingLists stands for.
        /// </summary>
        void CrewNavigateWorkingLists(EvraTo.Framework.Common.ModuleNavigation.Crew.CrewNavParam parameter);

        /// <summary>
        /// Opens the view CrewingNavigateAddContactedDetail stands for.
        /// </summary>
        void CrewingNavigateAddContactedDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object crewId, System.Delegate callback, bool flag, object contractId);

        /// <summary>
        /// Opens the view CrewingNavigateAddCrewDocumentGroupFilterDialogView stands for.
        /// </summary>
        void CrewingNavigateAddCrewDocumentGroupFilterDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedDocumentsId, object value2, object value3, System.Delegate callback);

        /// <summary>
        /// Opens the view CrewingNavigateAddCrewRankGroupFilterDialogView stands for.
        /// </summary>
        void CrewingNavigateAddCrewRankGroupFilterDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedRankId, object value2, System.Delegate callback, bool isMultiSelect);

        /// <summary>
        /// Opens the view CrewingNavigateAddEditLOIDialogView stands for.
        /// </summary>
        void CrewingNavigateAddEditLOIDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string serviceId, string notificationId, string text3, string berthId, bool flag, bool flag2, object isShowResendNan, System.Delegate callbackAction = default);

        /// <summary>
        /// Opens the view CrewingNavigateAddEditScheduledContact stands for.
        /// </summary>
        void CrewingNavigateAddEditScheduledContact(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object crewId, object scheduleContactId, bool flag, EvraTo.DataServices.Shared.Enumerations.Crew.MobilisationScheduledContractOverDueStatus? mobilisationScheduledContractOverDueStatus);

        /// <summary>
        /// Opens the view CrewingNavigateAddEditTravelDialogView stands for.
        /// </summary>
        void CrewingNavigateAddEditTravelDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object triId, bool flag, bool flag2, object serviceId, object value4 = default);

        /// <summary>
        /// Opens the view CrewingNavigateAddMobilisationCellDialogView stands for.
        /// </summary>
        void CrewingNavigateAddMobilisationCellDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object relieverCrewId, string relieverServiceId = default, System.Delegate callback = default);

        /// <summary>
        /// Opens the view CrewingNavigateAddRecruitementCancelNotesDialogView stands for.
        /// </summary>
        void CrewingNavigateAddRecruitementCancelNotesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback, bool flag);

        /// <summary>
        /// Opens the view CrewingNavigateContractStartView stands for.
        /// </summary>
        void CrewingNavigateContractStartView(string crewId, string vesselId, string serviceId, string contractId, object value, bool isContractPermanent, object crewBioDataInput, object value3 = default);

        /// <summary>
        /// Opens the view CrewingNavigateCrewComplianceDialogView stands for.
        /// </summary>
        void CrewingNavigateCrewComplianceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view CrewingNavigateLineUpStartView stands for.
        /// </summary>
        void CrewingNavigateLineUpStartView(System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view CrewingNavigateLineup stands for.
        /// </summary>
        void CrewingNavigateLineup(object crewLineupLight);

        /// <summary>
        /// Opens the view CrewingNavigateOverlapServiceRecord stands for.
        /// </summary>
        void CrewingNavigateOverlapServiceRecord(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string crwId, bool flag, System.Delegate callback, System.DateTime nowDate, object value2, bool flag2);

        /// <summary>
        /// Opens the view CrewingNavigatePropose stands for.
        /// </summary>
        void CrewingNavigatePropose(object crewTORelieverPlan, object isForwardPlanningApplicable);

        /// <summary>
        /// Opens the view CrewingNavigateTrainingBookingServiceDetailsView stands for.
        /// </summary>
        void CrewingNavigateTrainingBookingServiceDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<EvraTo.Framework.Common.Model.Crew.CrewTraingBookingDetails> items, bool flag, System.DateTime serviceStartDate);

        /// <summary>
        /// Opens the view CrewingNavigateTrainingBookingStartView stands for.
        /// </summary>
        void CrewingNavigateTrainingBookingStartView(string mobilisationCellIdentifier, int bookingStatus);

        /// <summary>
        /// Opens the view CrewingNavigateTravelTragetCostDialogView stands for.
        /// </summary>
        void CrewingNavigateTravelTragetCostDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string serviceId, decimal? crewTravelTargetCost, System.Action<decimal?> onTravelCostUpdated);

        /// <summary>
        /// Opens the view CrewingNavigateUserNotesDialogView stands for.
        /// </summary>
        void CrewingNavigateUserNotesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string recipientId);

        /// <summary>
        /// Opens the view CrewingNavigateVerifyCrewTaskDocumentsView stands for.
        /// </summary>
        void CrewingNavigateVerifyCrewTaskDocumentsView(string mobilisationCellIdentifier);

        /// <summary>
        /// Opens the view NavigateCrewContractWagesDialogView stands for.
        /// </summary>
        void NavigateCrewContractWagesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object crewServicePlannedDetailViewModel);

        /// <summary>
        /// Opens the view NavigateObjectiveHistoryView stands for.
        /// </summary>
        void NavigateObjectiveHistoryView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string cojId, string objectiveDescription, string vesselId);

        /// <summary>
        /// Opens the view NavigateToAddEditCentralisedRequestViewDialogView stands for.
        /// </summary>
        void NavigateToAddEditCentralisedRequestViewDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Crew.CrewNavParam parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditDeBriefingView stands for.
        /// </summary>
        void NavigateToAddEditDeBriefingView(object parameter, EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateToCrewBackDatePayDetailsDialogView stands for.
        /// </summary>
        void NavigateToCrewBackDatePayDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Crew.CrewBackDateNavParam parameter);

        /// <summary>
        /// Opens the view NavigateToCrewLogDetailsView stands for.
        /// </summary>
        void NavigateToCrewLogDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object request, bool isFromChecklist);

        /// <summary>
        /// Opens the view NavigateToCrewlistLineupTab stands for.
        /// </summary>
        void NavigateToCrewlistLineupTab(string vesselId, string vesselName, string lineupId, object value = default);

        /// <summary>
        /// Opens the view NavigateToEditCrewRecruitmentStatusDialogView stands for.
        /// </summary>
        void NavigateToEditCrewRecruitmentStatusDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToUpdateRequirementStatus stands for.
        /// </summary>
        void NavigateToUpdateRequirementStatus(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string reqId, bool allCandidatesAreRejected);
    }
}

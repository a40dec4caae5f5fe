using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.Crew
{
    /// <summary>
    /// The navigation of the Crew area: each method opens the registered view its name stands for.
    /// </summary>
    public class CrewNavigation : BaseModuleNavigation, ICrewNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public CrewNavigation(IModuleService moduleService)
            : base("Crew", moduleService)
        {
        }

        /// <inheritdoc />
        public void CrewListStartView(string text = default, string text2 = default, bool flag = default)
        {
            NavigateToView("Crew", "CrewListStartView", text, text2, flag);
        }

        /// <inheritdoc />
        public void CrewNavigateCrewSearch(string text, string text2, bool flag)
        {
            NavigateToView("Crew", "CrewNavigateCrewSearchView", text, text2, flag);
        }

        /// <inheritdoc />
        public void CrewNavigateCrewSummary(object value, string text, EvraTo.Framework.Common.Services.INavigationContext navigationContext = default, bool isNavigatedFromDebriefOutstanding = default)
        {
            NavigateToView("Crew", "CrewNavigateCrewSummaryView", value, text, navigationContext, isNavigatedFromDebriefOutstanding);
        }

        /// <inheritdoc />
        public void CrewNavigateWorkingLists(EvraTo.Framework.Common.ModuleNavigation.Crew.CrewNavParam parameter)
        {
            NavigateToView("Crew", "CrewNavigateWorkingListsView", parameter);
        }

        /// <inheritdoc />
        public void CrewingNavigateAddContactedDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback, bool flag, object value2)
        {
            NavigateToView("Crew", "CrewingNavigateAddContactedDetailView", navigationContext, value, callback, flag, value2);
        }

        /// <inheritdoc />
        public void CrewingNavigateAddCrewDocumentGroupFilterDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, System.Delegate callback)
        {
            NavigateToView("Crew", "CrewingNavigateAddCrewDocumentGroupFilterDialogView", navigationContext, value, value2, value3, callback);
        }

        /// <inheritdoc />
        public void CrewingNavigateAddCrewRankGroupFilterDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, System.Delegate callback, bool isMultiSelect)
        {
            NavigateToView("Crew", "CrewingNavigateAddCrewRankGroupFilterDialogView", navigationContext, value, value2, callback, isMultiSelect);
        }

        /// <inheritdoc />
        public void CrewingNavigateAddEditLOIDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, string text4, bool flag, bool flag2, object isShowResendNan, System.Delegate callbackAction = default)
        {
            NavigateToView("Crew", "CrewingNavigateAddEditLOIDialogView", navigationContext, text, text2, text3, text4, flag, flag2, isShowResendNan, callbackAction);
        }

        /// <inheritdoc />
        public void CrewingNavigateAddEditScheduledContact(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, bool flag, EvraTo.DataServices.Shared.Enumerations.Crew.MobilisationScheduledContractOverDueStatus? mobilisationScheduledContractOverDueStatus)
        {
            NavigateToView("Crew", "CrewingNavigateAddEditScheduledContactView", navigationContext, value, value2, flag, mobilisationScheduledContractOverDueStatus);
        }

        /// <inheritdoc />
        public void CrewingNavigateAddEditTravelDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, bool flag, bool flag2, object value3, object value4 = default)
        {
            NavigateToView("Crew", "CrewingNavigateAddEditTravelDialogView", navigationContext, value, value2, flag, flag2, value3, value4);
        }

        /// <inheritdoc />
        public void CrewingNavigateAddMobilisationCellDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text = default, System.Delegate callback = default)
        {
            NavigateToView("Crew", "CrewingNavigateAddMobilisationCellDialogView", navigationContext, value, text, callback);
        }

        /// <inheritdoc />
        public void CrewingNavigateAddRecruitementCancelNotesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback, bool flag)
        {
            NavigateToView("Crew", "CrewingNavigateAddRecruitementCancelNotesDialogView", navigationContext, callback, flag);
        }

        /// <inheritdoc />
        public void CrewingNavigateContractStartView(string text, string text2, string text3, string text4, object value, bool flag, object value2, object value3 = default)
        {
            NavigateToView("Crew", "CrewingNavigateContractStartView", text, text2, text3, text4, value, flag, value2, value3);
        }

        /// <inheritdoc />
        public void CrewingNavigateCrewComplianceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Crew", "CrewingNavigateCrewComplianceDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void CrewingNavigateLineUpStartView(System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Crew", "CrewingNavigateLineUpStartView", items);
        }

        /// <inheritdoc />
        public void CrewingNavigateLineup(object value)
        {
            NavigateToView("Crew", "CrewingNavigateLineupView", value);
        }

        /// <inheritdoc />
        public void CrewingNavigateOverlapServiceRecord(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, bool flag, System.Delegate callback, System.DateTime dateTime, object value2, bool flag2)
        {
            NavigateToView("Crew", "CrewingNavigateOverlapServiceRecordView", navigationContext, value, text, flag, callback, dateTime, value2, flag2);
        }

        /// <inheritdoc />
        public void CrewingNavigatePropose(object value, object value2)
        {
            NavigateToView("Crew", "CrewingNavigateProposeView", value, value2);
        }

        /// <inheritdoc />
        public void CrewingNavigateTrainingBookingServiceDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<EvraTo.Framework.Common.Model.Crew.CrewTraingBookingDetails> items, bool flag, System.DateTime dateTime)
        {
            NavigateToView("Crew", "CrewingNavigateTrainingBookingServiceDetailsView", navigationContext, items, flag, dateTime);
        }

        /// <inheritdoc />
        public void CrewingNavigateTrainingBookingStartView(string text, int number)
        {
            NavigateToView("Crew", "CrewingNavigateTrainingBookingStartView", text, number);
        }

        /// <inheritdoc />
        public void CrewingNavigateTravelTragetCostDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, decimal? value, System.Action<decimal?> value2)
        {
            NavigateToView("Crew", "CrewingNavigateTravelTragetCostDialogView", navigationContext, text, value, value2);
        }

        /// <inheritdoc />
        public void CrewingNavigateUserNotesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("Crew", "CrewingNavigateUserNotesDialogView", navigationContext, text);
        }

        /// <inheritdoc />
        public void CrewingNavigateVerifyCrewTaskDocumentsView(string text)
        {
            NavigateToView("Crew", "CrewingNavigateVerifyCrewTaskDocumentsView", text);
        }

        /// <inheritdoc />
        public void NavigateCrewContractWagesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Crew", "CrewContractWagesDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateObjectiveHistoryView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3)
        {
            NavigateToView("Crew", "ObjectiveHistoryView", navigationContext, text, text2, text3);
        }

        /// <inheritdoc />
        public void NavigateToAddEditCentralisedRequestViewDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Crew.CrewNavParam parameter)
        {
            NavigateToView("Crew", "AddEditCentralisedRequestViewDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditDeBriefingView(object value, EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Crew", "AddEditDeBriefingView", value, navigationContext);
        }

        /// <inheritdoc />
        public void NavigateToCrewBackDatePayDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Crew.CrewBackDateNavParam parameter)
        {
            NavigateToView("Crew", "CrewBackDatePayDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCrewLogDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object request, bool isFromChecklist)
        {
            NavigateToView("Crew", "CrewLogDetailsView", navigationContext, request, isFromChecklist);
        }

        /// <inheritdoc />
        public void NavigateToCrewlistLineupTab(string text, string text2, string text3, object value = default)
        {
            NavigateToView("Crew", "CrewlistLineupTabView", text, text2, text3, value);
        }

        /// <inheritdoc />
        public void NavigateToEditCrewRecruitmentStatusDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Crew", "EditCrewRecruitmentStatusDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToUpdateRequirementStatus(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, bool flag)
        {
            NavigateToView("Crew", "UpdateRequirementStatusView", navigationContext, text, flag);
        }
    }
}

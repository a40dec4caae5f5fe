/*
 * Sends each request to open a view of the Crew area to the inherited NavigateToView. Each call
 * passes the area name "Crew", a literal view key, and then the method's own arguments in their
 * declared order. The constructor passes the same area name and the injected IModuleService to
 * BaseModuleNavigation. Every method is a single forwarding call with no checks, so null ids,
 * default flags and null callbacks reach NavigateToView unchanged. View keys are fixed strings,
 * not built from the method names: most add "View" to the method name, some drop a "Navigate" or
 * "NavigateTo" prefix, and several match the method name exactly.
 */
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
        public void CrewListStartView(string vesselId = default, string vesselName = default, bool flag = default)
        {
            // Called with no arguments, this passes null, null and false, because the default
            // values are forwarded rather than left out.
            NavigateToView("Crew", "CrewListStartView", vesselId, vesselName, flag);
        }

        /// <inheritdoc />
        public void CrewNavigateCrewSearch(string mobilisationCellIdentifier, string crewStatus, bool isAllCrewSelected)
        {
            // The three arguments follow the key in declared order, so swapping the two strings
            // would swap what the view receives.
            NavigateToView("Crew", "CrewNavigateCrewSearchView", mobilisationCellIdentifier, crewStatus, isAllCrewSelected);
        }

        /// <inheritdoc />
        public void CrewNavigateCrewSummary(object crewWorkingListViewModel, string crewId, EvraTo.Framework.Common.Services.INavigationContext navigationContext = default, bool isNavigatedFromDebriefOutstanding = default)
        {
            // navigationContext and the flag are optional and come after crewId; when omitted they
            // are still forwarded, as null and false.
            NavigateToView("Crew", "CrewNavigateCrewSummaryView", crewWorkingListViewModel, crewId, navigationContext, isNavigatedFromDebriefOutstanding);
        }

        /// <inheritdoc />
        public void CrewNavigateWorkingLists(EvraTo.Framework.Common.ModuleNavigation.Crew.CrewNavParam parameter)
        {
            // The whole CrewNavParam is forwarded as one object, so its unset fields reach the
            // view as null strings, false flags and null callbacks.
            NavigateToView("Crew", "CrewNavigateWorkingListsView", parameter);
        }

        /// <inheritdoc />
        public void CrewingNavigateAddContactedDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object crewId, System.Delegate callback, bool flag, object contractId)
        {
            // The callback is typed as the base Delegate, so no signature is checked here, and the
            // object-typed ids pass through untouched.
            NavigateToView("Crew", "CrewingNavigateAddContactedDetailView", navigationContext, crewId, callback, flag, contractId);
        }

        /// <inheritdoc />
        public void CrewingNavigateAddCrewDocumentGroupFilterDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedDocumentsId, object value2, object value3, System.Delegate callback)
        {
            // The key matches the method name; value2 and value3 sit between the selected ids and
            // the callback.
            NavigateToView("Crew", "CrewingNavigateAddCrewDocumentGroupFilterDialogView", navigationContext, selectedDocumentsId, value2, value3, callback);
        }

        /// <inheritdoc />
        public void CrewingNavigateAddCrewRankGroupFilterDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedRankId, object value2, System.Delegate callback, bool isMultiSelect)
        {
            // Unlike the document filter above, the callback comes before the trailing
            // isMultiSelect flag.
            NavigateToView("Crew", "CrewingNavigateAddCrewRankGroupFilterDialogView", navigationContext, selectedRankId, value2, callback, isMultiSelect);
        }

        /// <inheritdoc />
        public void CrewingNavigateAddEditLOIDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string serviceId, string notificationId, string text3, string berthId, bool flag, bool flag2, object isShowResendNan, System.Delegate callbackAction = default)
        {
            // Nine values follow the key; an omitted callbackAction is still sent as null in the
            // last position.
            NavigateToView("Crew", "CrewingNavigateAddEditLOIDialogView", navigationContext, serviceId, notificationId, text3, berthId, flag, flag2, isShowResendNan, callbackAction);
        }

        /// <inheritdoc />
        public void CrewingNavigateAddEditScheduledContact(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object crewId, object scheduleContactId, bool flag, EvraTo.DataServices.Shared.Enumerations.Crew.MobilisationScheduledContractOverDueStatus? mobilisationScheduledContractOverDueStatus)
        {
            // The nullable status is forwarded as given, so a null status arrives as null rather
            // than as a default enum value.
            NavigateToView("Crew", "CrewingNavigateAddEditScheduledContactView", navigationContext, crewId, scheduleContactId, flag, mobilisationScheduledContractOverDueStatus);
        }

        /// <inheritdoc />
        public void CrewingNavigateAddEditTravelDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object triId, bool flag, bool flag2, object serviceId, object value4 = default)
        {
            // value4 is optional; leaving it out forwards null as the last of seven values.
            NavigateToView("Crew", "CrewingNavigateAddEditTravelDialogView", navigationContext, value, triId, flag, flag2, serviceId, value4);
        }

        /// <inheritdoc />
        public void CrewingNavigateAddMobilisationCellDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object relieverCrewId, string relieverServiceId = default, System.Delegate callback = default)
        {
            // Both optional arguments are always forwarded, so a call giving only the context and
            // reliever crew id sends null, null after them.
            NavigateToView("Crew", "CrewingNavigateAddMobilisationCellDialogView", navigationContext, relieverCrewId, relieverServiceId, callback);
        }

        /// <inheritdoc />
        public void CrewingNavigateAddRecruitementCancelNotesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback, bool flag)
        {
            // The callback comes before the flag, the reverse of the order in the rank filter
            // route.
            NavigateToView("Crew", "CrewingNavigateAddRecruitementCancelNotesDialogView", navigationContext, callback, flag);
        }

        /// <inheritdoc />
        public void CrewingNavigateContractStartView(string crewId, string vesselId, string serviceId, string contractId, object value, bool isContractPermanent, object crewBioDataInput, object value3 = default)
        {
            // No navigation context is taken here; the eight values start with crewId, and an
            // omitted value3 is forwarded as null.
            NavigateToView("Crew", "CrewingNavigateContractStartView", crewId, vesselId, serviceId, contractId, value, isContractPermanent, crewBioDataInput, value3);
        }

        /// <inheritdoc />
        public void CrewingNavigateCrewComplianceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // The parameter is typed object, so its shape is not checked at this point.
            NavigateToView("Crew", "CrewingNavigateCrewComplianceDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void CrewingNavigateLineUpStartView(System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // This passes the dictionary instance the caller built.
            NavigateToView("Crew", "CrewingNavigateLineUpStartView", parameter);
        }

        /// <inheritdoc />
        public void CrewingNavigateLineup(object crewLineupLight)
        {
            // Only the single line-up object follows the key.
            NavigateToView("Crew", "CrewingNavigateLineupView", crewLineupLight);
        }

        /// <inheritdoc />
        public void CrewingNavigateOverlapServiceRecord(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string crwId, bool flag, System.Delegate callback, System.DateTime nowDate, object value2, bool flag2)
        {
            // Eight values follow the key; nowDate comes from the caller and is not read from the
            // clock here.
            NavigateToView("Crew", "CrewingNavigateOverlapServiceRecordView", navigationContext, value, crwId, flag, callback, nowDate, value2, flag2);
        }

        /// <inheritdoc />
        public void CrewingNavigatePropose(object crewTORelieverPlan, object isForwardPlanningApplicable)
        {
            // isForwardPlanningApplicable is typed object, not bool, so whatever the caller
            // supplies is forwarded without conversion.
            NavigateToView("Crew", "CrewingNavigateProposeView", crewTORelieverPlan, isForwardPlanningApplicable);
        }

        /// <inheritdoc />
        public void CrewingNavigateTrainingBookingServiceDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<EvraTo.Framework.Common.Model.Crew.CrewTraingBookingDetails> items, bool flag, System.DateTime serviceStartDate)
        {
            // This passes the caller's list itself, and serviceStartDate travels last.
            NavigateToView("Crew", "CrewingNavigateTrainingBookingServiceDetailsView", navigationContext, items, flag, serviceStartDate);
        }

        /// <inheritdoc />
        public void CrewingNavigateTrainingBookingStartView(string mobilisationCellIdentifier, int bookingStatus)
        {
            // bookingStatus is forwarded as given, with no range check here.
            NavigateToView("Crew", "CrewingNavigateTrainingBookingStartView", mobilisationCellIdentifier, bookingStatus);
        }

        /// <inheritdoc />
        public void CrewingNavigateTravelTragetCostDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string serviceId, decimal? crewTravelTargetCost, System.Action<decimal?> onTravelCostUpdated)
        {
            // onTravelCostUpdated has a fixed Action<decimal?> type, unlike the Delegate
            // callbacks; a null cost is forwarded as null, not as zero.
            NavigateToView("Crew", "CrewingNavigateTravelTragetCostDialogView", navigationContext, serviceId, crewTravelTargetCost, onTravelCostUpdated);
        }

        /// <inheritdoc />
        public void CrewingNavigateUserNotesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string recipientId)
        {
            // The key matches the method name; only the context and recipientId follow it.
            NavigateToView("Crew", "CrewingNavigateUserNotesDialogView", navigationContext, recipientId);
        }

        /// <inheritdoc />
        public void CrewingNavigateVerifyCrewTaskDocumentsView(string mobilisationCellIdentifier)
        {
            // Only the mobilisation cell identifier follows the key; no navigation context is
            // passed.
            NavigateToView("Crew", "CrewingNavigateVerifyCrewTaskDocumentsView", mobilisationCellIdentifier);
        }

        /// <inheritdoc />
        public void NavigateCrewContractWagesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object crewServicePlannedDetailViewModel)
        {
            // The key drops the method's prefix: NavigateCrewContractWagesDialogView becomes
            // "CrewContractWagesDialogView".
            NavigateToView("Crew", "CrewContractWagesDialogView", navigationContext, crewServicePlannedDetailViewModel);
        }

        /// <inheritdoc />
        public void NavigateObjectiveHistoryView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string cojId, string objectiveDescription, string vesselId)
        {
            // The same prefix rule maps NavigateObjectiveHistoryView to "ObjectiveHistoryView";
            // the three strings follow the context.
            NavigateToView("Crew", "ObjectiveHistoryView", navigationContext, cojId, objectiveDescription, vesselId);
        }

        /// <inheritdoc />
        public void NavigateToAddEditCentralisedRequestViewDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Crew.CrewNavParam parameter)
        {
            // The key drops "NavigateTo"; the CrewNavParam type shared with the working lists
            // route goes whole after the context.
            NavigateToView("Crew", "AddEditCentralisedRequestViewDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditDeBriefingView(object parameter, EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // Unlike most routes here, the parameter comes before navigationContext and is
            // forwarded in that order.
            NavigateToView("Crew", "AddEditDeBriefingView", parameter, navigationContext);
        }

        /// <inheritdoc />
        public void NavigateToCrewBackDatePayDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Crew.CrewBackDateNavParam parameter)
        {
            // The CrewBackDateNavParam is forwarded whole, including its Action and Delegate
            // callbacks.
            NavigateToView("Crew", "CrewBackDatePayDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCrewLogDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object request, bool isFromChecklist)
        {
            // isFromChecklist follows request, as the last of three values.
            NavigateToView("Crew", "CrewLogDetailsView", navigationContext, request, isFromChecklist);
        }

        /// <inheritdoc />
        public void NavigateToCrewlistLineupTab(string vesselId, string vesselName, string lineupId, object value = default)
        {
            // "CrewlistLineupTabView" drops "NavigateTo" and adds "View"; an omitted value is
            // forwarded as null.
            NavigateToView("Crew", "CrewlistLineupTabView", vesselId, vesselName, lineupId, value);
        }

        /// <inheritdoc />
        public void NavigateToEditCrewRecruitmentStatusDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // As in the line-up start route, a dictionary is forwarded, here after the context.
            NavigateToView("Crew", "EditCrewRecruitmentStatusDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToUpdateRequirementStatus(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string reqId, bool allCandidatesAreRejected)
        {
            // The key drops "NavigateTo" and adds "View", giving "UpdateRequirementStatusView".
            NavigateToView("Crew", "UpdateRequirementStatusView", navigationContext, reqId, allCandidatesAreRejected);
        }
    }
}

/*
 * Turns a click on a mobilisation overview count into view-model state and a data load. The stored
 * selection is toggled first; on a new selection the travel count is cleared, and one large switch
 * sets the Is...Selected section flags, a header or title, and ExportFileName, then calls the
 * loader for that kind of count. Every export name in the switch is built from the same two values
 * computed at the top, the selected cell's description prefix and a millisecond timestamp,
 * although some task names leave out the timestamp. The fields _embarkingType and _debriefingType
 * keep the last embarking and debriefing choice after the call returns. A second switch runs after
 * the toggle on every call and sends the five checklist counts to a navigation call.
 */
#region Using Directives

using System;
using GalaSoft.MvvmLight.CommandWpf;
using Telerik.Windows.Data;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.Messages;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data;
using static EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Views;
using EvraTo.Framework.Common.Model.Crew.Enums;
using EvraTo.DataServices.Shared;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using System.Windows;
using System.ComponentModel;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using MobilisationOverviewEnum = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.MobilisationOverview;

#endregion

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview.MobilisationOverviewSubTabs
{
    public partial class MobilisationOverviewOperationsViewModel : TabItemViewModel<MobilisationTabRefreshParameter>
    {
        /// <summary>
        /// Handles a click on a summary count. The first click on a count opens its detail section,
        /// loads its rows and sets the export file name. A second click on the same count only
        /// clears the selection. This is async void, so callers cannot await it, and an exception
        /// after an await is not returned to the caller.
        /// </summary>
        private async void ShowPlanningSummaryRowDetails(MobilisationOverviewEnum planningDetail)
        {
            // This is the prefix for every export name. It already ends in "_". With no cell
            // selected it is null, and concatenating null adds nothing, so the name starts
            // straight with the type text.
            string _mobilisationCellName = SelectedMobilisationCell != null ? SelectedMobilisationCell.Description + "_" : null;
            // This is an underscore followed by 17 digits: year, month, day, hour, minute, second
            // and millisecond, to the millisecond. It is computed once per click, so every name
            // set by this call shares it.
            string _timeStamp = $"_{DateTime.Now:yyyyMMddHHmmssfff}";
            // A repeated click on the selected count only nulls the selection. The
            // Is...SectionSelected flags keep their values in this branch.
            if (SelectedMobilisationOverviewPlanningDetailFlags == planningDetail)
            {
                // This branch changes only the stored selection. It sets no section flag, header
                // or export name and calls no loader, so whatever rows and flags the previous
                // selection left stay as they were. The checklist switch at the end still runs
                // after this branch.
                SelectedMobilisationOverviewPlanningDetailFlags = null;
            }
            else
            {
                // The new flag is stored before any await. If another click arrives while a load
                // below is still running, it is compared against this value, so clicking the same
                // count again during a load takes the repeat-click branch above.
                SelectedMobilisationOverviewPlanningDetailFlags = planningDetail;
                // The travel count selection is cleared so that at most one summary count,
                // planning or travel, is selected.
                SelectedTravelSummaryCountTypeFlag = null;
                // Most cases follow the same order: clear or set section flags, set a header or
                // title, set ExportFileName, then call a loader. Because the flags and names are
                // written before the await, they already hold the new values while the rows load.
                // If a load throws, they keep those new values.
                switch (planningDetail)
                {
                    // The seven planning cases make the same seven flag assignments. They differ
                    // only in header text, export name and the MOPlanningTypes value passed to
                    // GetPlanningDetails. For a cell described as X, ExportFileName here becomes
                    // "X_AwaitingResponseSent_" followed by the 17 digits. With no cell it is
                    // "AwaitingResponseSent_" followed by the digits.
                    case MobilisationOverviewEnum.AwaitingResponseSent:
                        // IsPlanningSectionSelected is the only flag these cases set to true.
                        // IsTaskSectionSelected, IsDataQualitySectionSelected,
                        // IsMobilisationSectionSelected and IsBankAccountSelected are not assigned
                        // here, so they keep their previous values.
                        IsPlanningSectionSelected = true;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        // The planning header is fixed text chosen per case. It is not taken from
                        // the flag's description, which the crew action cases further down use.
                        PlanningDetailHeader = "Awaiting Response";
                        // Export names for planning use the MOPlanningTypes member name.
                        // ProposedSent uses the header text instead.
                        ExportFileName = _mobilisationCellName + MOPlanningTypes.AwaitingResponseSent.ToString() + _timeStamp;
                        // Because the method is async void, control goes back to whoever raised
                        // the click at this await. Only the break is left to run when
                        // GetPlanningDetails completes.
                        await GetPlanningDetails(MOPlanningTypes.AwaitingResponseSent);
                        break;
                    // Same shape as the case above, with a different header, name part and
                    // planning type.
                    case MobilisationOverviewEnum.DueToExpireSent:
                        IsPlanningSectionSelected = true;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        PlanningDetailHeader = "Due To Expire";
                        // With no cell selected the null prefix adds nothing, so the name is
                        // "DueToExpireSent" followed by the underscore and 17 digits.
                        ExportFileName = _mobilisationCellName + MOPlanningTypes.DueToExpireSent.ToString() + _timeStamp;
                        await GetPlanningDetails(MOPlanningTypes.DueToExpireSent);
                        break;
                    // The expired count uses the header "Expired" and the
                    // MOPlanningTypes.ExpiredSent member, both for the export name and for the
                    // load.
                    case MobilisationOverviewEnum.ExpiredSent:
                        IsPlanningSectionSelected = true;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        PlanningDetailHeader = "Expired";
                        // For a cell described as X this gives "X_ExpiredSent_" followed by the 17
                        // digits.
                        ExportFileName = _mobilisationCellName + MOPlanningTypes.ExpiredSent.ToString() + _timeStamp;
                        await GetPlanningDetails(MOPlanningTypes.ExpiredSent);
                        break;
                    case MobilisationOverviewEnum.Approved:
                        IsPlanningSectionSelected = true;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        PlanningDetailHeader = "Approved";
                        // No ExportFileName is set in this case, so the name from the previous
                        // selection remains.
                        await GetPlanningDetails(MOPlanningTypes.Approved);
                        break;
                    // ApprovedAwaiting, like Approved above, makes no ExportFileName assignment.
                    case MobilisationOverviewEnum.ApprovedAwaiting:
                        IsPlanningSectionSelected = true;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        PlanningDetailHeader = "Approved Awaiting";
                        // The same MOPlanningTypes member name is passed to the loader as the
                        // flag's own member name.
                        await GetPlanningDetails(MOPlanningTypes.ApprovedAwaiting);
                        break;
                    // ApprovedAcceptance, the last of the three approved cases, makes no
                    // ExportFileName assignment either. Its header reads "Approved Accepted".
                    case MobilisationOverviewEnum.ApprovedAcceptance:
                        IsPlanningSectionSelected = true;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        PlanningDetailHeader = "Approved Accepted";
                        await GetPlanningDetails(MOPlanningTypes.ApprovedAcceptance);
                        break;
                    // ProposedSent is the only planning case whose name part comes from
                    // PlanningDetailHeader and not from a MOPlanningTypes member name.
                    case MobilisationOverviewEnum.ProposedSent:
                        IsPlanningSectionSelected = true;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        PlanningDetailHeader = "Proposed";
                        // The header is assigned one line above, so for a cell described as X this
                        // gives "X_Proposed_" followed by the 17 digits. If these two lines were
                        // swapped, the name would carry the previous selection's header.
                        ExportFileName = _mobilisationCellName + PlanningDetailHeader + _timeStamp;
                        await GetPlanningDetails(MOPlanningTypes.ProposedSent);
                        break;
                    // The embarking cases do not touch IsPlanningSectionSelected or
                    // IsTaskSectionSelected, so those keep whatever value the previous click left.
                    case MobilisationOverviewEnum.EmbarkingLessThanThirtyDays:
                        // _embarkingType is a field, so the last embarking choice stays available
                        // after this call returns.
                        _embarkingType = MOEmbarkingType.EmbarkingLessThanThirtyDays;
                        // The embarking cases clear the six flags listed but set no section flag
                        // to true.
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        // The name part comes from GetDescription on the MobilisationOverviewEnum
                        // flag. The planning cases use a MOPlanningTypes member name through
                        // ToString instead.
                        ExportFileName = _mobilisationCellName + MobilisationOverviewEnum.EmbarkingLessThanThirtyDays.GetDescription() + _timeStamp;
                        // The field, not a new local, is passed to GetMobilisationDetails. It is
                        // written before the await, so it already holds this choice while the load
                        // runs.
                        await GetMobilisationDetails(_embarkingType);
                        break;
                    case MobilisationOverviewEnum.EmbarkingNextSevenDays:
                        _embarkingType = MOEmbarkingType.EmbarkingNextSevenDays;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        ExportFileName = _mobilisationCellName + MobilisationOverviewEnum.EmbarkingNextSevenDays.GetDescription() + _timeStamp;
                        await GetMobilisationDetails(_embarkingType);
                        break;
                    case MobilisationOverviewEnum.EmbarkingWithinSixtyDays:
                        _embarkingType = MOEmbarkingType.EmbarkingWithinSixtyDays;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        ExportFileName = _mobilisationCellName + MobilisationOverviewEnum.EmbarkingWithinSixtyDays.GetDescription() + _timeStamp;
                        await GetMobilisationDetails(_embarkingType);
                        break;
                    case MobilisationOverviewEnum.EmbarkingWithinNinetyDays:
                        _embarkingType = MOEmbarkingType.EmbarkingWithinNinetyDays;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        ExportFileName = _mobilisationCellName + MobilisationOverviewEnum.EmbarkingWithinNinetyDays.GetDescription() + _timeStamp;
                        await GetMobilisationDetails(_embarkingType);
                        break;
                    // The names EmbarkingNextTwoEightDays and EmbarkingNextFourEightDays are used
                    // as they stand. Each flag maps to the MOEmbarkingType member of the same
                    // name.
                    case MobilisationOverviewEnum.EmbarkingNextTwoEightDays:
                        _embarkingType = MOEmbarkingType.EmbarkingNextTwoEightDays;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        ExportFileName = _mobilisationCellName + MobilisationOverviewEnum.EmbarkingNextTwoEightDays.GetDescription() + _timeStamp;
                        await GetMobilisationDetails(_embarkingType);
                        break;
                    case MobilisationOverviewEnum.EmbarkingNextFourEightDays:
                        _embarkingType = MOEmbarkingType.EmbarkingNextFourEightDays;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        ExportFileName = _mobilisationCellName + MobilisationOverviewEnum.EmbarkingNextFourEightDays.GetDescription() + _timeStamp;
                        await GetMobilisationDetails(_embarkingType);
                        break;
                    // EmbarkingOver90Days is the last of the seven embarking cases. Each of them
                    // assigns _embarkingType first, then the flags and the name, and then awaits
                    // the same loader.
                    case MobilisationOverviewEnum.EmbarkingOver90Days:
                        _embarkingType = MOEmbarkingType.EmbarkingOver90Days;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        ExportFileName = _mobilisationCellName + MobilisationOverviewEnum.EmbarkingOver90Days.GetDescription() + _timeStamp;
                        await GetMobilisationDetails(_embarkingType);
                        break;
                    // Unlike the embarking cases, both debriefing cases also set
                    // IsPlanningSectionSelected to false, so moving from a planning count to a
                    // debriefing count turns that flag off. They set no section flag to true.
                    case MobilisationOverviewEnum.DebriefingLessThanSevenDays:
                        // _debriefingType is kept in a field, the same as _embarkingType.
                        _debriefingType = CrewMODebriefingDetailType.DebriefingLessThanSevenDays;
                        IsPlanningSectionSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        ExportFileName = _mobilisationCellName + MobilisationOverviewEnum.DebriefingLessThanSevenDays.GetDescription() + _timeStamp;
                        // GetDebriefingDetails receives a CrewMODebriefingDetailType, which is a
                        // different enum from the MOEmbarkingType used by the embarking loader.
                        await GetDebriefingDetails(_debriefingType);
                        break;
                    // This differs from the case above only in the debriefing type and the
                    // description used in the export name.
                    case MobilisationOverviewEnum.Debriefing7To14Days:
                        _debriefingType = CrewMODebriefingDetailType.Debriefing7To14Days;
                        IsPlanningSectionSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        ExportFileName = _mobilisationCellName + MobilisationOverviewEnum.Debriefing7To14Days.GetDescription() + _timeStamp;
                        await GetDebriefingDetails(_debriefingType);
                        break;
                    // There are nine task cases. Each sets IsTaskSectionSelected to true, writes
                    // TaskSummaryDetailsTitle instead of PlanningDetailHeader, and passes one
                    // CRWMOTaskAssignmentType to GetMOTasksDetails.
                    case MobilisationOverviewEnum.AssignedToMeLTETen:
                        IsTaskSectionSelected = true;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        // For a cell described as X the name is "X_Assigned To Me Active_", and
                        // with no cell it is "Assigned To Me Active_". Because no timestamp is
                        // added, selecting this count at different times gives the same name each
                        // time.
                        TaskSummaryDetailsTitle = "Assigned To Me";
                        // Task export names end in "_" and carry no timestamp.
                        ExportFileName = _mobilisationCellName + "Assigned To Me Active_";
                        // The task cases set no IsPlanningSectionSelected. The task section is
                        // shown alongside whatever planning state was left before.
                        await GetMOTasksDetails(CRWMOTaskAssignmentType.TasksAssignedToMeLTE10);
                        break;
                    case MobilisationOverviewEnum.OwnedByMeLTETen:
                        IsTaskSectionSelected = true;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        // The flag says LTETen while the assignment type says LTE10. Both names
                        // are used as they stand.
                        TaskSummaryDetailsTitle = "Owned By Me";
                        ExportFileName = _mobilisationCellName + "Owned By Me Active_";
                        // Like the other task cases, this one leaves IsPlanningSectionSelected and
                        // IsDataQualitySectionSelected as they were.
                        await GetMOTasksDetails(CRWMOTaskAssignmentType.TasksOwnedByMeLTE10);
                        break;
                    case MobilisationOverviewEnum.OwnedByMeGTTen:
                        IsTaskSectionSelected = true;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        // "Owned By Me" is the title for three counts. Only the export name and
                        // the assignment type tell them apart.
                        TaskSummaryDetailsTitle = "Owned By Me";
                        // The name says "Over Due", while the flag is OwnedByMeGTTen and the type
                        // passed below is TasksOwnedByMe, which has no GT or LTE part.
                        ExportFileName = _mobilisationCellName + "Owned By Me Over Due_";
                        await GetMOTasksDetails(CRWMOTaskAssignmentType.TasksOwnedByMe);
                        break;
                    case MobilisationOverviewEnum.OwnedByMeDue:
                        IsTaskSectionSelected = true;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        TaskSummaryDetailsTitle = "Owned By Me";
                        // Some task names start with "Task", as this one does, and some do not, as
                        // with the two LTE cases and OwnedByMeGTTen. Exported names in the task
                        // group therefore do not share one prefix.
                        ExportFileName = _mobilisationCellName + "Task Owned By Me Due_";
                        await GetMOTasksDetails(CRWMOTaskAssignmentType.TasksOwnedByMeDue);
                        break;
                    case MobilisationOverviewEnum.AssignedToMeGTTen:
                        IsTaskSectionSelected = true;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        TaskSummaryDetailsTitle = "Assigned To Me";
                        ExportFileName = _mobilisationCellName + "Task Assigned To Me Over Due_";
                        // This case passes TasksAssignedToMe, which has no suffix, just as
                        // OwnedByMeGTTen passes TasksOwnedByMe.
                        await GetMOTasksDetails(CRWMOTaskAssignmentType.TasksAssignedToMe);
                        break;
                    case MobilisationOverviewEnum.AssignedToMeDue:
                        IsTaskSectionSelected = true;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        TaskSummaryDetailsTitle = "Assigned To Me";
                        ExportFileName = _mobilisationCellName + "Task Assigned To Me Due_";
                        // The type here is TaskAssignedToMeDue, starting with the singular Task,
                        // while the owned case above uses TasksOwnedByMeDue. Both names are used
                        // as they stand.
                        await GetMOTasksDetails(CRWMOTaskAssignmentType.TaskAssignedToMeDue);
                        break;
                    // The flag says LTTen while the type passed below is
                    // TasksAssignedToCrewPoolLTE10. The GTTen case that follows passes GTE10.
                    case MobilisationOverviewEnum.AssignedToCrewPoolLTTen:
                        IsTaskSectionSelected = true;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        // The crew pool counts show "Mobilisation Cell" as their title.
                        TaskSummaryDetailsTitle = "Mobilisation Cell";
                        // For a cell described as X the name is "X_Task Assigned To My Crew
                        // Pool_", with no timestamp, in line with the other task cases.
                        ExportFileName = _mobilisationCellName + "Task Assigned To My Crew Pool_";
                        await GetMOTasksDetails(CRWMOTaskAssignmentType.TasksAssignedToCrewPoolLTE10);
                        break;
                    case MobilisationOverviewEnum.AssignedToCrewPoolGTTen:
                        IsTaskSectionSelected = true;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        TaskSummaryDetailsTitle = "Mobilisation Cell";
                        ExportFileName = _mobilisationCellName + "Task Assigned To My Crew Pool Over Due_";
                        // The three crew pool cases differ only in export name and assignment
                        // type. Their title is the same for all three.
                        await GetMOTasksDetails(CRWMOTaskAssignmentType.TasksAssignedToCrewPoolGTE10);
                        break;
                    case MobilisationOverviewEnum.AssignedToCrewPoolDue:
                        IsTaskSectionSelected = true;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        TaskSummaryDetailsTitle = "Mobilisation Cell";
                        ExportFileName = _mobilisationCellName + "Task Assigned To My Crew Pool Due_";
                        await GetMOTasksDetails(CRWMOTaskAssignmentType.TasksAssignedToCrewPoolDue);
                        break;
                    // OverdueSignOn clears eleven flags, more than any other case, and sets none
                    // of them to true. It is also the only one of the four contract cases that
                    // clears IsBankAccountSelected.
                    case MobilisationOverviewEnum.OverdueSignOn:
                        IsPlanningSectionSelected = false;
                        IsMobilisationSectionSelected = false;
                        IsDataQualitySectionSelected = false;
                        IsBankAccountSelected = false;
                        IsTaskSectionSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        // The three contract counts share the "OverdueContract" name part and
                        // differ only in the timestamp.
                        ExportFileName = _mobilisationCellName + "OverdueContract" + _timeStamp;
                        // The first argument is 1 here, 30 and 15 in the next two cases, and 1
                        // again for the extension case. The second argument is true only for
                        // ExtensionOverdueSignOn.
                        await GetOverdueContractDetails(1, false);
                        break;
                    // InNext30Days and the two contract cases after it leave IsBankAccountSelected
                    // as it was.
                    case MobilisationOverviewEnum.InNext30Days:
                        IsPlanningSectionSelected = false;
                        IsMobilisationSectionSelected = false;
                        IsDataQualitySectionSelected = false;
                        IsTaskSectionSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        // For a cell described as X this gives "X_OverdueContract_" followed by
                        // the 17 digits, the same form as OverdueSignOn.
                        ExportFileName = _mobilisationCellName + "OverdueContract" + _timeStamp;
                        await GetOverdueContractDetails(30, false);
                        break;
                    case MobilisationOverviewEnum.InNext15Days:
                        IsPlanningSectionSelected = false;
                        IsMobilisationSectionSelected = false;
                        IsDataQualitySectionSelected = false;
                        IsTaskSectionSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        ExportFileName = _mobilisationCellName + "OverdueContract" + _timeStamp;
                        // The three contract-count loads pass the first arguments 1, 30 and 15 in
                        // turn, each with false.
                        await GetOverdueContractDetails(15, false);
                        break;
                    case MobilisationOverviewEnum.ExtensionOverdueSignOn:
                        IsPlanningSectionSelected = false;
                        IsMobilisationSectionSelected = false;
                        IsDataQualitySectionSelected = false;
                        IsTaskSectionSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        // For a cell described as X the name is "X_Extension_" followed by the 17
                        // digits.
                        ExportFileName = _mobilisationCellName + "Extension" + _timeStamp;
                        // This is the only contract case that passes true, and it uses the
                        // "Extension" name part.
                        await GetOverdueContractDetails(1, true);
                        break;
                    // The data-quality counts come in pairs. The "Fully50TON" variant passes true
                    // and the "Overdue" variant passes false to the same loader.
                    case MobilisationOverviewEnum.Fully50TONMissingNok:
                        // Every data-quality case sets IsDataQualitySectionSelected to true and
                        // IsBankAccountSelected to false, so these two always change together
                        // here. IsPlanningSectionSelected and IsTaskSectionSelected are not
                        // assigned.
                        IsDataQualitySectionSelected = true;
                        IsBankAccountSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        // Both NOK variants use the same header, so the header alone does not show
                        // which of the two is selected.
                        PlanningDetailHeader = "NOK Missing";
                        // The enum member name is used as is here, not its description.
                        ExportFileName = _mobilisationCellName + planningDetail.ToString() + _timeStamp;
                        await GetDataQualityNOKDetail(true);
                        break;
                    case MobilisationOverviewEnum.OverdueMissingNok:
                        IsDataQualitySectionSelected = true;
                        IsBankAccountSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        PlanningDetailHeader = "NOK Missing";
                        // The member name is used, so for a cell described as X the name is
                        // "X_OverdueMissingNok_" followed by the 17 digits.
                        ExportFileName = _mobilisationCellName + planningDetail.ToString() + _timeStamp;
                        await GetDataQualityNOKDetail(false);
                        break;
                    // PEM, COC, TravelDocument, DCE and CRA each clear ten flags, set none to
                    // true, and pass a MobilisationOverviewCrewActions value to GetActionDetails.
                    case MobilisationOverviewEnum.PEM:
                        IsPlanningSectionSelected = false;
                        IsDataQualitySectionSelected = false;
                        IsBankAccountSelected = false;
                        IsTaskSectionSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        ExportFileName = _mobilisationCellName + planningDetail.ToString() + _timeStamp;
                        // The result is stored in a local and not awaited. The header below is set
                        // without waiting for the load to finish, and the method can return before
                        // the rows arrive.
                        var resultPEME = GetActionDetails(MobilisationOverviewCrewActions.PEME);
                        // The header is the flag's description, so it follows the enum rather than
                        // fixed text as in the planning cases.
                        PlanningDetailHeader = planningDetail.GetDescription();
                        break;
                    case MobilisationOverviewEnum.COC:
                        IsPlanningSectionSelected = false;
                        IsDataQualitySectionSelected = false;
                        IsBankAccountSelected = false;
                        IsTaskSectionSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        ExportFileName = _mobilisationCellName + planningDetail.ToString() + _timeStamp;
                        // The export name part is the member name COC, and the action passed is
                        // MobilisationOverviewCrewActions.COC.
                        var resultCOC = GetActionDetails(MobilisationOverviewCrewActions.COC);
                        PlanningDetailHeader = planningDetail.GetDescription();
                        break;
                    case MobilisationOverviewEnum.TravelDocument:
                        IsPlanningSectionSelected = false;
                        IsDataQualitySectionSelected = false;
                        IsBankAccountSelected = false;
                        IsTaskSectionSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        ExportFileName = _mobilisationCellName + planningDetail.ToString() + _timeStamp;
                        // The flag is TravelDocument but the action value is TravelDocs. The
                        // export name takes "TravelDocument", the flag's member name.
                        var resultTravelDocs = GetActionDetails(MobilisationOverviewCrewActions.TravelDocs);
                        PlanningDetailHeader = planningDetail.GetDescription();
                        break;
                    // DCE clears the same ten flags as the other crew action cases but in a
                    // different order. The final values are the same because each line is a plain
                    // assignment.
                    case MobilisationOverviewEnum.DCE:
                        IsDataQualitySectionSelected = false;
                        IsBankAccountSelected = false;
                        IsPlanningSectionSelected = false;
                        IsTaskSectionSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        ExportFileName = _mobilisationCellName + planningDetail.ToString() + _timeStamp;
                        // For a cell described as X the name is "X_DCE_" followed by the 17
                        // digits.
                        var resultDCE = GetActionDetails(MobilisationOverviewCrewActions.DCE);
                        PlanningDetailHeader = planningDetail.GetDescription();
                        break;
                    case MobilisationOverviewEnum.CRA:
                        IsPlanningSectionSelected = false;
                        IsDataQualitySectionSelected = false;
                        IsBankAccountSelected = false;
                        IsTaskSectionSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        ExportFileName = _mobilisationCellName + planningDetail.ToString() + _timeStamp;
                        // resultCRA, like the other crew action results, is not read after this
                        // line.
                        var resultCRA = GetActionDetails(MobilisationOverviewCrewActions.CRA);
                        // CRA shows a fixed header. The other crew action cases show the flag
                        // description.
                        PlanningDetailHeader = "Full Term Status";
                        break;
                    // TasDraft, ActiveOnboardMO and ExpiringExpired pass a
                    // CrewMODispensationsDetailType to GetMODispensationDetailsByCplId. Unlike the
                    // crew action cases, they leave IsBankAccountSelected as it was.
                    case MobilisationOverviewEnum.TasDraft:
                        IsPlanningSectionSelected = false;
                        IsDataQualitySectionSelected = false;
                        IsTaskSectionSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        // The export name uses the member name TasDraft, while the type passed
                        // below is TAS.
                        ExportFileName = _mobilisationCellName + planningDetail.ToString() + _timeStamp;
                        // This is not awaited, the same as the crew action cases. The header is
                        // assigned straight away.
                        var tasDraft = GetMODispensationDetailsByCplId(CrewMODispensationsDetailType.TAS);
                        PlanningDetailHeader = planningDetail.GetDescription();
                        break;
                    case MobilisationOverviewEnum.ActiveOnboardMO:
                        IsPlanningSectionSelected = false;
                        IsDataQualitySectionSelected = false;
                        IsTaskSectionSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        ExportFileName = _mobilisationCellName + planningDetail.ToString() + _timeStamp;
                        // The flag is ActiveOnboardMO and the type passed is ActiveOnboard. The
                        // export name takes the flag's member name.
                        var activeOnboard = GetMODispensationDetailsByCplId(CrewMODispensationsDetailType.ActiveOnboard);
                        PlanningDetailHeader = planningDetail.GetDescription();
                        break;
                    // ExpiringExpired clears IsAppraisalsSectionSelected twice. Either assignment
                    // alone gives the same state.
                    case MobilisationOverviewEnum.ExpiringExpired:
                        IsPlanningSectionSelected = false;
                        IsDataQualitySectionSelected = false;
                        IsTaskSectionSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        ExportFileName = _mobilisationCellName + planningDetail.ToString() + _timeStamp;
                        // As with TasDraft, the returned value is held in a local that is not
                        // awaited. The header below is the flag's description.
                        var expiringExpired = GetMODispensationDetailsByCplId(CrewMODispensationsDetailType.ExpiringExpired);
                        PlanningDetailHeader = planningDetail.GetDescription();
                        break;
                    // ICE, phone and photo follow the same pairing as NOK. The Fully50TON variant
                    // passes true, the Overdue variant passes false, and a CrewDataQualityType
                    // selects which item is loaded.
                    case MobilisationOverviewEnum.Fully50TONMissingIce:
                        IsDataQualitySectionSelected = true;
                        IsBankAccountSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        // Both ICE variants share this header and differ only in the boolean
                        // passed to the loader.
                        PlanningDetailHeader = "ICE Missing";
                        ExportFileName = _mobilisationCellName + planningDetail.ToString() + _timeStamp;
                        // ICE, phone and photo use the general data-quality loader with a type.
                        // NOK has its own loader.
                        await GetDataQualityDetail(true, CrewDataQualityType.Ice);
                        break;
                    case MobilisationOverviewEnum.OverdueMissingIce:
                        IsDataQualitySectionSelected = true;
                        IsBankAccountSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        PlanningDetailHeader = "ICE Missing";
                        ExportFileName = _mobilisationCellName + planningDetail.ToString() + _timeStamp;
                        // This is the same loader and type as the case above, with false for the
                        // Overdue variant.
                        await GetDataQualityDetail(false, CrewDataQualityType.Ice);
                        break;
                    case MobilisationOverviewEnum.Fully50TONMissingPhone:
                        IsDataQualitySectionSelected = true;
                        IsBankAccountSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        PlanningDetailHeader = "Phone Missing";
                        ExportFileName = _mobilisationCellName + planningDetail.ToString() + _timeStamp;
                        // The phone pair differs from the ICE pair only in header text and
                        // CrewDataQualityType.Phone.
                        await GetDataQualityDetail(true, CrewDataQualityType.Phone);
                        break;
                    case MobilisationOverviewEnum.OverdueMissingPhone:
                        IsDataQualitySectionSelected = true;
                        IsBankAccountSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        PlanningDetailHeader = "Phone Missing";
                        ExportFileName = _mobilisationCellName + planningDetail.ToString() + _timeStamp;
                        await GetDataQualityDetail(false, CrewDataQualityType.Phone);
                        break;
                    case MobilisationOverviewEnum.Fully50TONMissingPhoto:
                        IsDataQualitySectionSelected = true;
                        IsBankAccountSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        PlanningDetailHeader = "Photo Missing";
                        ExportFileName = _mobilisationCellName + planningDetail.ToString() + _timeStamp;
                        // The photo pair closes the data-quality group. For a cell described as X
                        // the name is "X_Fully50TONMissingPhoto_" followed by the 17 digits.
                        await GetDataQualityDetail(true, CrewDataQualityType.Photo);
                        break;
                    case MobilisationOverviewEnum.OverdueMissingPhoto:
                        IsDataQualitySectionSelected = true;
                        IsBankAccountSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        PlanningDetailHeader = "Photo Missing";
                        ExportFileName = _mobilisationCellName + planningDetail.ToString() + _timeStamp;
                        await GetDataQualityDetail(false, CrewDataQualityType.Photo);
                        break;
                    // The training cases do not reset the crew-allotment flag, so it keeps its
                    // previous value.
                    case MobilisationOverviewEnum.TrainingNeedsTotal:
                        // The training cases set IsTrainingNeedsSectionSelected to true. They do
                        // not assign the planning, data-quality or bank-account flags.
                        IsTaskSectionSelected = false;
                        IsTrainingNeedsSectionSelected = true;
                        IsTravelSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        // For a cell described as X this gives "X_Training Needs Total_" followed
                        // by the 17 digits.
                        ExportFileName = _mobilisationCellName + "Training Needs Total" + _timeStamp;
                        await GetTrainingNeedDetail(TrainingNeedsType.TotalTrainingNeeds);
                        break;
                    // The mandatory case makes the same assignments as the total case in a
                    // different order and passes TotalMandatoryTrainingNeeds.
                    case MobilisationOverviewEnum.TrainingNeedsMandatory:
                        IsTaskSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        IsTrainingNeedsSectionSelected = true;
                        IsTravelSectionSelected = false;
                        ExportFileName = _mobilisationCellName + "Training Needs Mandatory" + _timeStamp;
                        await GetTrainingNeedDetail(TrainingNeedsType.TotalMandatoryTrainingNeeds);
                        break;
                    // Visas loads through ShowCrewPendingApprovalsAllotments and clears
                    // IsCrewAllotmentSectionSelected. IsPlanningSectionSelected is not assigned.
                    case MobilisationOverviewEnum.Visas:
                        IsTaskSectionSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsDataQualitySectionSelected = false;
                        IsBankAccountSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        // The flag was set to false a few lines above. This later assignment wins,
                        // so the Visas count ends with the bank-account section shown.
                        IsBankAccountSelected = true;
                        // Because the prefix already ends in "_" and _timeStamp starts with "_", a
                        // cell named X gives "X__" + description + "__" + the 17 digits.
                        ExportFileName = _mobilisationCellName + "_" + MobilisationOverviewEnum.Visas.GetDescription() + "_" + _timeStamp;
                        // The loader takes no argument, so the Visas flag itself is not passed on.
                        await ShowCrewPendingApprovalsAllotments();
                        break;
                    // The three appraisal-missing cases clear eight flags, set
                    // IsAppraisalsSectionSelected to true last, and pass a
                    // CrewAppraisalMissingType to ShowAppraisalMissingDetails.
                    case MobilisationOverviewEnum.AppraisalCommentsMissing:
                        IsTaskSectionSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsDataQualitySectionSelected = false;
                        IsBankAccountSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        IsAppraisalsSectionSelected = true;
                        // With a cell selected, the same double-underscore pattern as the Visas
                        // name applies here.
                        ExportFileName = _mobilisationCellName + "_" + MobilisationOverviewEnum.AppraisalCommentsMissing.GetDescription() + "_" + _timeStamp;
                        // With no cell the prefix is null, so the name starts with the literal
                        // underscore: "_" followed by the description, then "__" and the 17
                        // digits.
                        await ShowAppraisalMissingDetails(CrewAppraisalMissingType.AppraisalCommentsMissing);
                        break;
                    case MobilisationOverviewEnum.AppraisalCommentsMissingOverdue:
                        IsTaskSectionSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsDataQualitySectionSelected = false;
                        IsBankAccountSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        IsAppraisalsSectionSelected = true;
                        ExportFileName = _mobilisationCellName + "_" + MobilisationOverviewEnum.AppraisalCommentsMissingOverdue.GetDescription() + "_" + _timeStamp;
                        await ShowAppraisalMissingDetails(CrewAppraisalMissingType.AppraisalCommentsMissingOverdue);
                        break;
                    case MobilisationOverviewEnum.AppraisalPlanOfCareMissing:
                        IsTaskSectionSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsDataQualitySectionSelected = false;
                        IsBankAccountSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        IsAppraisalsSectionSelected = true;
                        // This name has the same double-underscore form as the two
                        // appraisal-missing names above.
                        ExportFileName = _mobilisationCellName + "_" + MobilisationOverviewEnum.AppraisalPlanOfCareMissing.GetDescription() + "_" + _timeStamp;
                        await ShowAppraisalMissingDetails(CrewAppraisalMissingType.AppraisalPlanOfCareMissing);
                        break;
                    // AppraisalsDue does not reset IsPoliciesSectionSelected. AppraisalsOverDue
                    // does.
                    case MobilisationOverviewEnum.AppraisalsDue:
                        // The due and overdue appraisal counts set
                        // IsAppraisalDueOverDueSelectionSelected to true and
                        // IsAppraisalsSectionSelected to false, so they use a different flag from
                        // the appraisal-missing counts.
                        IsTaskSectionSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsDataQualitySectionSelected = false;
                        IsBankAccountSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = true;
                        // The literal ends in "_" and the timestamp starts with "_", so for a cell
                        // described as X the name is "X_Appraisal Due__" followed by the 17
                        // digits.
                        ExportFileName = _mobilisationCellName + "Appraisal Due_" + _timeStamp;
                        await GetAppraisalDetails(CRWMOAppraisalDueOverDueType.AppraisalDue);
                        break;
                    case MobilisationOverviewEnum.AppraisalsOverDue:
                        IsTaskSectionSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsDataQualitySectionSelected = false;
                        IsBankAccountSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = true;
                        IsPoliciesSectionSelected = false;
                        // For a cell described as X the name is "X_Appraisal OverDue__" followed
                        // by the 17 digits.
                        ExportFileName = _mobilisationCellName + "Appraisal OverDue_" + _timeStamp;
                        await GetAppraisalDetails(CRWMOAppraisalDueOverDueType.AppraisalOverDue);
                        break;
                    // This case does not reset the task, data-quality or policies flags.
                    case MobilisationOverviewEnum.OnboardMissingChecklist:
                        // No other case in this method assigns
                        // IsOnboardMissingChecklistSectionSelected.
                        IsOnboardMissingChecklistSectionSelected = true;
                        IsPlanningSectionSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        // The header here goes to MobChecklistHeaderCount, not
                        // PlanningDetailHeader.
                        MobChecklistHeaderCount = "Onboard Missing";
                        // For a cell described as X the name is "X_Onboard Missing__" followed by
                        // the 17 digits.
                        ExportFileName = _mobilisationCellName + "Onboard Missing_" + _timeStamp;
                        await GetOnboardMissingChecklistDetails();
                        break;
                    // The three policy cases set IsPoliciesSectionSelected to true and pass a
                    // PoliciesEnum value to GetPoliciesDetails.
                    case MobilisationOverviewEnum.PolicyNotSent:
                        IsTaskSectionSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsDataQualitySectionSelected = false;
                        IsBankAccountSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = true;
                        // For a cell described as X the name is "X_Policy Not Sent__" followed by
                        // the 17 digits.
                        ExportFileName = _mobilisationCellName + "Policy Not Sent_" + _timeStamp;
                        // The enum is fully qualified, so this PoliciesEnum comes from the
                        // view-model enumerations namespace.
                        await GetPoliciesDetails(ViewModel.Data.Enumerations.PoliciesEnum.MissingPolices);
                        break;
                    case MobilisationOverviewEnum.PolicyOverdue:
                        IsTaskSectionSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsDataQualitySectionSelected = false;
                        IsBankAccountSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = true;
                        // For a cell described as X the name is "X_OverDue Policy__" followed by
                        // the 17 digits.
                        ExportFileName = _mobilisationCellName + "OverDue Policy_" + _timeStamp;
                        await GetPoliciesDetails(ViewModel.Data.Enumerations.PoliciesEnum.PoliciesOverDue);
                        break;
                    case MobilisationOverviewEnum.PolicyNotSentOverdue:
                        IsTaskSectionSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsDataQualitySectionSelected = false;
                        IsBankAccountSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = true;
                        // This literal has no trailing underscore, so the result is "X_Policy Not
                        // Sent Nor Overdue_" followed by the digits, with a single underscore
                        // before them.
                        ExportFileName = _mobilisationCellName + "Policy Not Sent Nor Overdue" + _timeStamp;
                        // The flag PolicyNotSentOverdue is mapped to the loader value
                        // PolicyNotSentNorOverdue.
                        await GetPoliciesDetails(ViewModel.Data.Enumerations.PoliciesEnum.PolicyNotSentNorOverdue);
                        break;
                    // APS validation sets its own section flag to true and clears the others
                    // listed.
                    case MobilisationOverviewEnum.APSValidation:
                        // APSValidation clears nine flags and then sets
                        // IsAPSValidationSectionSelected, which no other case here assigns.
                        IsTaskSectionSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsDataQualitySectionSelected = false;
                        IsBankAccountSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        IsAPSValidationSectionSelected = true;
                        ExportFileName = _mobilisationCellName + MobilisationOverviewEnum.APSValidation.GetDescription() + _timeStamp;
                        // GetCrewValidationDetail takes no argument. The export name uses the
                        // flag's description.
                        await GetCrewValidationDetail();
                        break;
                    // The checklist flags have no case of their own above, so they land here. Only
                    // the planning, data-quality and bank-account flags are cleared for them.
                    // Navigation is left to the switch below.
                    default:
                        // Any flag without its own case also lands here. For it only these three
                        // flags change and no loader runs, while the stored selection stays on
                        // that flag.
                        IsPlanningSectionSelected = false;
                        IsDataQualitySectionSelected = false;
                        IsBankAccountSelected = false;
                        break;
                }
            }

            // This switch runs on every click, including the click that closes a section. A
            // checklist count therefore always navigates, whatever the toggle state was.
            switch (planningDetail)
            {
                // The five checklist flags share one branch, and any other flag passes through
                // this switch unchanged. The first time a checklist count is selected, the default
                // branch above has already cleared three flags; on a repeat click they keep their
                // previous values.
                case MobilisationOverviewEnum.ChecklistPreJoining:
                case MobilisationOverviewEnum.ChecklistPreSigning:
                case MobilisationOverviewEnum.ChecklistInductionTraining:
                case MobilisationOverviewEnum.ChecklistOtherOnboardTraining:
                case MobilisationOverviewEnum.ChecklistPostEmbarkation:
                    // The flag is mapped to a checklist status description before navigating to
                    // the approved acceptance view.
                    NavigateToCrewApprovedAcceptanceViewForChecklist(GetChecklistStatusDesc(planningDetail));
                    break;
            }
        }
    }
}

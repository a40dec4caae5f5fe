/*
 * Builds a spreadsheet workbook of user-task details, opens debriefing editing or crew summary for
 * a selected debriefing, reloads debriefing data when an update message arrives, loads travel
 * detail lists through a per-type cache, and tears down the view model's state. CreateWorkbook
 * writes a header row, with column formats and widths, and then hands the same worksheet to
 * AddDataRows, which fills one row per item from row 1 in the same column order.
 * GetTravelSummaryListAsync checks TravelCountDetailDictionary first and calls the crewing data
 * service only when no non-empty cached list exists for the requested type. Cleanup unregisters
 * the messenger handlers before releasing collections, summaries and commands, and calls
 * base.Cleanup last.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Custom.Messaging;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Crew.Enums;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Crew;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data;
using EvraTo.Framework.Resource.Helpers;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Framework.Resource.Resources;
using Microsoft.Practices.ObjectBuilder2;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview.MobilisationOverviewSubTabs
{
    /// <summary>
    /// operationsViewModel class 
    /// </summary>
    public partial class MobilisationOverviewOperationsViewModel : TabItemViewModel<MobilisationTabRefreshParameter>
    {
        #region[Private]
        
        
        #region private methods

        /// <summary>
        /// Create Workbook file to export in excel
        /// </summary>
        /// <param name="taskDetailsList"></param>
        /// <returns></returns>
        private Workbook CreateWorkbook(SpecialisedObservableCollection<UserTaskDetailsViewModel> taskDetailsList)
        {
            // The workbook starts with a single new worksheet, which receives both the header row
            // and the data rows.
            var localWorkbook = new Workbook();
            var localWorksheet = localWorkbook.Worksheets.Add();

            // cglueCounter is the column index and is pre-incremented before each header after the
            // first, so the nine headers land in columns 0 to 8. A null taskDetailsList returns
            // the workbook with an empty worksheet and no headers.
            int cglueCounter = 0;
            if (taskDetailsList != null)
            {
                // Headers go in row 0. Each column gets the text format from SetFormatForColumn
                // and a width given in points and converted to pixels, e.g. 150 points becomes 200
                // pixels.
                localWorksheet.Cells[0, cglueCounter].SetValue("CREW NAME");
                this.SetFormatForColumn(localWorksheet.Columns[cglueCounter]);
                localWorksheet.Columns[cglueCounter].SetWidth(new ColumnWidth(PointToPixelConverter(150), false));

                localWorksheet.Cells[0, ++cglueCounter].SetValue("TASK TYPE");
                this.SetFormatForColumn(localWorksheet.Columns[cglueCounter]);
                localWorksheet.Columns[cglueCounter].SetWidth(new ColumnWidth(PointToPixelConverter(125), false));

                localWorksheet.Cells[0, ++cglueCounter].SetValue("DOCUMENT");
                this.SetFormatForColumn(localWorksheet.Columns[cglueCounter]);
                localWorksheet.Columns[cglueCounter].SetWidth(new ColumnWidth(PointToPixelConverter(125), false));

                localWorksheet.Cells[0, ++cglueCounter].SetValue("RANK");
                this.SetFormatForColumn(localWorksheet.Columns[cglueCounter]);
                localWorksheet.Columns[cglueCounter].SetWidth(new ColumnWidth(PointToPixelConverter(80), false));

                localWorksheet.Cells[0, ++cglueCounter].SetValue("ASSIGNMENT");
                this.SetFormatForColumn(localWorksheet.Columns[cglueCounter]);
                localWorksheet.Columns[cglueCounter].SetWidth(new ColumnWidth(PointToPixelConverter(80), false));

                localWorksheet.Cells[0, ++cglueCounter].SetValue("OWNER");
                this.SetFormatForColumn(localWorksheet.Columns[cglueCounter]);
                localWorksheet.Columns[cglueCounter].SetWidth(new ColumnWidth(PointToPixelConverter(60), false));

                localWorksheet.Cells[0, ++cglueCounter].SetValue("ASSIGNEE");
                this.SetFormatForColumn(localWorksheet.Columns[cglueCounter]);
                localWorksheet.Columns[cglueCounter].SetWidth(new ColumnWidth(PointToPixelConverter(115), false));

                localWorksheet.Cells[0, ++cglueCounter].SetValue("PRIORITY");
                this.SetFormatForColumn(localWorksheet.Columns[cglueCounter]);
                localWorksheet.Columns[cglueCounter].SetWidth(new ColumnWidth(PointToPixelConverter(75), false));

                localWorksheet.Cells[0, ++cglueCounter].SetValue("DUE DATE");
                this.SetFormatForColumn(localWorksheet.Columns[cglueCounter]);
                localWorksheet.Columns[cglueCounter].SetWidth(new ColumnWidth(PointToPixelConverter(75), false));

                // The DUE DATE column (index 8) first got the "@" text format from
                // SetFormatForColumn. This later call replaces it with the application date
                // format, so the order of these two calls matters for how the dates display.
                localWorksheet.Columns[cglueCounter].SetFormat(new CellValueFormat(Constants.ApplicationDateFormat));

                // Data starts directly under the header row, at column 0.
                var startRowIndex = 1;
                this.AddDataRows(localWorkbook, localWorksheet, startRowIndex, 0, taskDetailsList);
            }
            return localWorkbook;
        }

        /// <summary>
        /// Add data rows for file
        /// </summary>
        /// <param name="workbook"></param>
        /// <param name="worksheet"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="startColumnIndex"></param>
        /// <param name="items"></param>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, SpecialisedObservableCollection<UserTaskDetailsViewModel> items)
        {
            // A null collection adds no rows, leaving only the headers.
            if (items != null)
            {
                
                // Registers a custom cell style named "GridDataRowStyle" in the workbook and lets
                // SpreadsheetHelper configure its properties.
                var gridDataRowStyle = workbook.Styles.Add("GridDataRowStyle", Telerik.Windows.Documents.Spreadsheet.PropertySystem.CellStyleCategory.Custom, true);
                gridDataRowStyle = SpreadsheetHelper.SetGridDataRowStyle(gridDataRowStyle);
                for (var i = 0; i < items.Count; i++)
                {
                    int cglueCounter = 0;
                    // Sets a height of 20 points (about 26.67 pixels) on worksheet row i, which is
                    // indexed by the loop counter rather than rowIndex.
                    worksheet.Rows[i].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                    var boundObject = items[i];
                    // Offsets each item by the start row, so item 0 is written to row 1 and item 5
                    // to row 6.
                    var rowIndex = startRowIndex + i;
                    // An item without an Entity leaves its row blank. The next item still uses
                    // startRowIndex + i, so a gap remains instead of later rows shifting up.
                    if (boundObject.Entity != null)
                    {
                        // Each text cell gets the property value, or an empty string when the
                        // value is null or whitespace. Columns follow the header order, and column
                        // 4 (ASSIGNMENT) receives VesselName.
                        worksheet.Cells[rowIndex, cglueCounter].SetValue(!string.IsNullOrWhiteSpace(boundObject.CrewFullName) ? boundObject.CrewFullName : string.Empty);

                        worksheet.Cells[rowIndex, ++cglueCounter].
                            SetValue(!string.IsNullOrWhiteSpace(boundObject.TaskTypeTitle) ? boundObject.TaskTypeTitle : string.Empty);

                        worksheet.Cells[rowIndex, ++cglueCounter].
                            SetValue(!string.IsNullOrWhiteSpace(boundObject.OutcomeDocumentName) ? boundObject.OutcomeDocumentName : string.Empty);

                        worksheet.Cells[rowIndex, ++cglueCounter].
                            SetValue(!string.IsNullOrWhiteSpace(boundObject.ServiceRankDescription) ? boundObject.ServiceRankDescription : string.Empty);

                        worksheet.Cells[rowIndex, ++cglueCounter].
                            SetValue(!string.IsNullOrWhiteSpace(boundObject.VesselName) ? boundObject.VesselName : string.Empty);

                        worksheet.Cells[rowIndex, ++cglueCounter].
                            SetValue(!string.IsNullOrWhiteSpace(boundObject.OwnerDisplayName) ? boundObject.OwnerDisplayName : string.Empty);

                        worksheet.Cells[rowIndex, ++cglueCounter].
                            SetValue(!string.IsNullOrWhiteSpace(boundObject.TaskAssignedToUserDisplayName) ? boundObject.TaskAssignedToUserDisplayName : string.Empty);

                        worksheet.Cells[rowIndex, ++cglueCounter].
                            SetValue(!string.IsNullOrWhiteSpace(boundObject.TaskPriorityDescription) ? boundObject.TaskPriorityDescription : string.Empty);

                        // Only the date part of TaskDueBy is written, so a due time of 14:30 is
                        // dropped. A null due date leaves column 8 empty, and the else branch
                        // still advances the counter.
                        if (boundObject.TaskDueBy.HasValue)
                        {
                            // Dates are centred, overriding the left alignment set on the column.
                            worksheet.Cells[rowIndex, ++cglueCounter].SetValue(boundObject.TaskDueBy.Value.Date);
                            worksheet.Cells[rowIndex, cglueCounter].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                        }
                        else
                        {
                            cglueCounter++;
                        }

                    }
                }
            }
        }
        /// <summary>
        /// To Set Format For Column
        /// </summary>
        /// <param name="worksheet">worksheet Object</param>
        /// <param name="columns">Number Of Col</param>
        private void SetFormatForColumn(Worksheet worksheet, int columns)
        {
            // The loop runs up to and including the columns argument, so it is the last column
            // index and not a count: passing 8 formats columns 0 to 8. Each pass sets bold on
            // header row 0 again and applies the same settings as the single-column overload.
            for (int i = 0; i <= columns; i++)
            {
                worksheet.Rows[0].SetIsBold(true);
                worksheet.Columns[i].SetFormat(new CellValueFormat("@"));
                worksheet.Columns[i].SetIsWrapped(true);
                worksheet.Columns[i].SetFontSize(PointToPixelConverter(8));
                worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                worksheet.Columns[i].SetIsLocked(true);
            }
        }

        /// <summary>
        /// To Set Format For Column
        /// </summary>
        /// <param name="column">single column</param>
        private void SetFormatForColumn(SelectionBase column)
        {
            // The "@" format stores cell values as text, so strings are not reinterpreted as
            // numbers or dates. The font size of 8 points becomes about 10.67 pixels.
            column.SetFormat(new CellValueFormat("@"));
            column.SetIsWrapped(true);
            column.SetFontSize(PointToPixelConverter(8));
            column.SetHorizontalAlignment(RadHorizontalAlignment.Left);
            column.SetIsLocked(true);
        }

        /// <summary>
        /// Converts points to pixels.
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        private static double PointToPixelConverter(double point)
        {
            // One point is 1/72 inch and one pixel at 96 DPI is 1/96 inch, so pixels = points ×
            // 96/72 = points / 0.75. For example, 75 points gives 100 pixels.
            return point / 0.75;
        }

        /// <summary>
        /// Navigates to edit debriefing.
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        private void NavigateToEditDebriefing(CrewDebriefingPreviewViewModel selectedItem)
        {
            // A null selection does nothing.
            if (selectedItem != null)
            {
                // A locked crew member is sent to the crew summary instead of the debriefing
                // editor. CrewId is passed for both identifier arguments, and the call is flagged
                // as coming from the outstanding-debrief view.
                if (selectedItem.IsCrewLock)
                {
                    this.VMService.ModuleNavigationService.Crew.CrewNavigateCrewSummary(selectedItem.CrewId,
                        selectedItem.CrewId,
                        this.NavigationContext, isNavigatedFromDebriefOutstanding: true);
                }
                else
                {
                    // Editing requires the permission returned by the module security key lookup
                    // for the MobilisationOverviewDashboard area. When that permission is missing,
                    // the warning below is shown instead of navigating.
                    if (this.VMService.ModuleService.GetSecurityKey("MobilisationOverviewDashboard",
                                "6534793C-0368-4293-BC6A-770CAB27BF7F").Permission)
                    {
                        // The selection's SetId is passed as ServiceId. The dashboard flag tells
                        // the debriefing view where the navigation started.
                        var parameter = new DebriefingParameter()
                        {
                            CrewId = selectedItem.CrewId,
                            CdbId = selectedItem.CdbId,
                            ServiceId = selectedItem.SetId,
                            IsNavigatedFromMobilisationDashboard = true
                        };
                        this.VMService.ModuleNavigationService.Crew.NavigateToAddEditDeBriefingView(parameter, this.NavigationContext);
                    }
                    else
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Warning, "You do not have the rights to edit debriefing.");
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the debriefing details.
        /// </summary>
        /// <param name="message">The message.</param>
        private async void RefreshDebriefingDetails(EntityChangedMessage<CrewDebriefingDetailViewModel> message)
        {
            // Runs as an async void messenger handler. It reacts only to Update messages raised
            // within this view's navigation context, and ignores a null message or missing
            // context.
            if (message != null && this.NavigationContext != null && message.ContextId == this.NavigationContext.ID && message.ChangeType == ChangeTypes.Update)
            {
                // The summary is reloaded first because the decision below reads its fresh counts.
                await this.GetDebriefingSummary(this.GetCurrentCancellationToken());
                // Details reload only when the count matching the current _debriefingType is
                // non-zero, since && binds tighter than ||. For example, with type Due and
                // DebriefingDueCount 0, control goes to the else branch.
                if (this.DebriefingSummary != null && (this.DebriefingSummary.DebriefingDueCount != 0 && this._debriefingType == CrewMODebriefingDetailType.Due
                    || this.DebriefingSummary.DebriefingOverdueCount != 0 && this._debriefingType == CrewMODebriefingDetailType.Overdue))
                {
                    await this.GetDebriefingDetails(this._debriefingType);
                }
                else
                {
                    // With nothing left to show for the current debriefing type, the selected
                    // planning detail flag is cleared.
                    SelectedMobilisationOverviewPlanningDetailFlags = null;
                }
            }
        }
        #endregion
        #endregion
        /// <summary>
        /// Refreshes the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public override void Refresh(MobilisationTabRefreshParameter parameter)
        {
            // A supplied MobilisationCell becomes the selected cell and switches the travel window
            // to the 30-day option. base.Refresh runs in every case, including a null parameter.
            if (parameter != null)
            {
                if (parameter.MobilisationCell != null)
                {
                    this.SelectedMobilisationCell = parameter.MobilisationCell;
                    this.IsTravel30DaysSelected = true;
                }
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// VM loaded call for initialize all commands and any required property
        /// </summary>
	    public override void Initialise()
	    {
            // Starts with an empty travel list and an empty per-type cache, which
            // GetTravelSummaryListAsync reads and fills.
            TravelCountDetailList = new List<MoCrewTravelDetailsViewModel>();
            TravelCountDetailDictionary = new Dictionary<TravelSummaryCountType, List<MoCrewTravelDetails>>();
        }

        /// <summary>
        /// Cleanup method for disposing all reference and unregistering all messenger
        /// it gets called automatically when user navigated from one page to another using NavigationManager.
        /// </summary>
        public override void Cleanup()
        {
            // Both handlers are unregistered before any state is released, so a message arriving
            // during teardown cannot reach handlers that read the fields nulled below.
            Messenger.Default.Unregister<EntityChangedMessage<SaveMobilisationAcceptanceRequest>>(this, AwaitingAcceptanceUpdated);
            Messenger.Default.Unregister<EntityChangedMessage<CrewDebriefingDetailViewModel>>(this, RefreshDebriefingDetails);

            // Collections are emptied before the reference is dropped. Where a null check guards
            // the release, a member that is already null is skipped.
            if (this.MobilisationMyTasksPieChart != null)
            {
                this.MobilisationMyTasksPieChart.Clear();
                this.MobilisationMyTasksPieChart = null;
            }

            if (this.MobilisationTasksIOwnPieChart != null)
            {
                this.MobilisationTasksIOwnPieChart.Clear();
                this.MobilisationTasksIOwnPieChart = null;
            }

            if (this.MobilisationMyCellTasksPieChart != null)
            {
                this.MobilisationMyCellTasksPieChart.Clear();
                this.MobilisationMyCellTasksPieChart = null;
            }
            if (this.SelectedMobilisationCell != null)
            {
                this.SelectedMobilisationCell = null;
            }
            if (this.PlanningSummaryCount != null)
            {
                this.PlanningSummaryCount = null;
            }

            if (this.CrewPlanningDetails != null)
            {
                this.CrewPlanningDetails.Clear();
                this.CrewPlanningDetails = null;
            }

            if (this.MobilisationSummaryDetails != null)
            {
                // Members exposing Cleanup get it called, so their own contents are released,
                // before the reference is dropped.
                this.MobilisationSummaryDetails.Cleanup();
                this.MobilisationSummaryDetails = null;
            }

            if (this.PlanningPiechartDetails != null)
            {
                this.PlanningPiechartDetails.Clear();
                this.PlanningPiechartDetails = null;
            }

            if (this.MobilisationDetails != null)
            {
                this.MobilisationDetails.Clear();
                this.MobilisationDetails = null;
            }

            if (this.OverdueContractSummary != null)
            {
                this.OverdueContractSummary = null;
            }

            if (this.OverdueContractDetails != null)
            {
                this.OverdueContractDetails.Clear();
                this.OverdueContractDetails = null;
            }

            if (this.ActiveCrewDataQualitySummary != null)
            {
                this.ActiveCrewDataQualitySummary.Cleanup();
                this.ActiveCrewDataQualitySummary = null;
            }

            if (this.CrewMOPoliciesSummary != null)
            {
                this.CrewMOPoliciesSummary = null;
            }

            if (this.InactiveCrewDataQualitySummary != null)
            {
                this.InactiveCrewDataQualitySummary.Cleanup();
                this.InactiveCrewDataQualitySummary = null;
            }

            if (this.DataQualityMissingNOKCrewDetails != null)
            {
                this.DataQualityMissingNOKCrewDetails.Clear();
                this.DataQualityMissingNOKCrewDetails = null;
            }

            if (this.OnboardMissingChecklistDetails != null)
            {
                this.OnboardMissingChecklistDetails.Clear();
                this.OnboardMissingChecklistDetails = null;
            }

            if (this.MOTaskSummary != null)
            {
                this.MOTaskSummary = null;
            }

            if (this.TaskDetailsList != null)
            {
                this.TaskDetailsList.Clear();
                this.TaskDetailsList = null;
            }

            if (this.DocVerificationSummary != null)
            {
                this.DocVerificationSummary.Cleanup();
                this.DocVerificationSummary = null;
            }

            if (this.CrewCellDocActionDetailResponseList != null)
            {
                this.CrewCellDocActionDetailResponseList.Cleanup();
                this.CrewCellDocActionDetailResponseList = null;
            }

            if (this._scheduleContactsCountSummary != null)
            {
                this._scheduleContactsCountSummary = null;
            }

            if (this._scheduleContactsPieChartDetails != null)
            {
                this._scheduleContactsPieChartDetails.Clear();
                this._scheduleContactsPieChartDetails = null;
            }
            if (this._dispensationsSummary != null)
            {
                this._dispensationsSummary = null;
            }
            if (this._trainingBookingsSummary != null)
            {
                this._trainingBookingsSummary = null;
            }
            if (this._crewMoDispensationDetailList != null)
            {
                this._crewMoDispensationDetailList.Clear();
                this._crewMoDispensationDetailList = null;
            }

            if (this._trainingNeedsDetailsList != null)
            {
                this._trainingNeedsDetailsList.Cleanup();
                this._trainingNeedsDetailsList = null;
            }

            if (this.AppraisalDetails != null)
            {
                this.AppraisalDetails.Clear();
                this.AppraisalDetails = null;
            }

            if (this.PoliciesDetails != null)
            {
                this.PoliciesDetails.Clear();
                this.PoliciesDetails = null;
            }

            if (this.CrewMoAPSValidationDetail != null)
            {
                this.CrewMoAPSValidationDetail.Cleanup();
                this.CrewMoAPSValidationDetail = null;
            }

            if (this._travelDetailsSummary != null)
            {
                this._travelDetailsSummary = null;
            }

            // Command fields are nulled directly, with no null check.
            this._crewApprovedAcceptanceCommand = null;
            this._releasedCrewCommand = null;
            this._currentMobilisationCell = null;
            this._showPlanningSummaryRowDetailsCommand = null;
            this._showTravelDetailsCommand = null;
            this._showTrainingBookingCommand = null;
            this._openUserTaskNotesCommand = null;
            this._crewAwaitingAcceptanceCommand = null;
            this._navigateToCrewPersonalDetailCommand = null;
            this._navigateToScheduleContactsViewCommand = null;
            this._exportTaskDetailsCommand = null;
            this._openEditDebriefingCommand = null;
            this.CrewChecklistSummary = null;
            // These helpers release the per-item view models in each collection before dropping
            // the collection.
            this.CleanupCrewChecklistSummaryDetails();
            this.CleanupCrewDebriefingPreview();

            this.CleanupCrewAppraisalMissingDetails();
            if (this.CrewPendingApprovalAllotmentDetails != null)
            {
                this.CrewPendingApprovalAllotmentDetails.Clear();
                this.CrewPendingApprovalAllotmentDetails = null;
            }
            // The base class cleanup runs after all of this class's state is released.
            base.Cleanup();
        }

        /// <summary>
        /// To Clean Up Crew Checklist Summary Details
        /// </summary>
        private void CleanupCrewChecklistSummaryDetails()
        {
            // Each child view model is cleaned up before the list is emptied. The field is set to
            // null even when it was already null.
            if (this.CrewChecklistSummaryDetails != null)
            {
                this.CrewChecklistSummaryDetails.ForEach(x => x.Cleanup());
                this.CrewChecklistSummaryDetails.Clear();
            }
            this.CrewChecklistSummaryDetails = null;
        }

        private void CleanupCrewDebriefingPreview()
        {
            // Cleans up each preview item, empties the collection and nulls it. A null collection
            // is left as it is.
            if (this.CrewDebriefingPreview != null)
            {
                this.CrewDebriefingPreview.ForEach(x => x.Cleanup());
                this.CrewDebriefingPreview.Clear();
                this.CrewDebriefingPreview = null;
            }
        }

        /// <summary>
        /// To Cleanup CrewAppraisalMissingDetails
        /// </summary>
        private void CleanupCrewAppraisalMissingDetails()
        {
            if (this.CrewAppraisalMissingDetail != null)
            {
                // Each missing-appraisal item runs its own Cleanup before the list is emptied and
                // released.
                this.CrewAppraisalMissingDetail.ForEach(x => x.Cleanup());
                this.CrewAppraisalMissingDetail.Clear();
            }
            this.CrewAppraisalMissingDetail = null;
        }
        #region[Method Task]

        /// <summary>
        /// Gets the travel details list for the specified summary type.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private async Task GetTravelSummaryListAsync(TravelSummaryCountType type)
        {
            // The cutoff date is today plus the numeric value of _currentTravelDaysSelected, with
            // Kind set to Unspecified. For example, 30 gives the date 30 days ahead at midnight.
            var planningCplId = DateTime.SpecifyKind(DateTime.Today.AddDays((int)this._currentTravelDaysSelected), DateTimeKind.Unspecified);
            // Without a selected cell, nothing is loaded and the current list stays as it is.
            if (this.SelectedMobilisationCell != null)
            {
                #region [Get History data]
                if (this.TravelCountDetailDictionary != null)
                {
                    // A cache hit needs a non-null, non-empty list for the type. A missing or
                    // empty entry falls through to the service call.
                    if (this.TravelCountDetailDictionary.TryGetValue(type, out var res)
                        && res != null && res.Any())
                    {
                        // View models are rebuilt from the cached raw models on every hit, using
                        // the current NavigationContext.
                        this.TravelCountDetailList = res.Select(x => new MoCrewTravelDetailsViewModel(x, this.NavigationContext)).ToList();
                        this.SetTravelSummaryHeader(type);
                        return;
                    }
                }
                #endregion

                #region[Call Service]

                // The request is scoped to the selected cell, the summary type and the cutoff date
                // computed above.
                var request = new TravelDetailsSummaryRequest()
                {
                    MobCellId = this.SelectedMobilisationCell.Identifier,
                    TravelStatusType = type,
                    TravelUpToDate = planningCplId
                };


                // Starting with an empty list means a cancelled call leaves response empty, so the
                // update block below is skipped.
                List<MoCrewTravelDetails> response = new List<MoCrewTravelDetails>();

                // The busy indicator is raised here and always lowered in finally, even when the
                // call throws.
                this.AddIsBusy();
                try
                {
                    // Only cancellation is caught. Any other exception propagates after
                    // RemoveIsBusy has run.
                    response = await this.VMService.DataService.CrewingDataserviceAPI.GetMOCrewTravelDetailsByCplId(request, this.GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    this.RemoveIsBusy();
                }

                // A null or empty response leaves the previous list and header unchanged and
                // caches nothing, so the next request for this type calls the service again.
                if (response != null && response.Any())
                {
                    // Recreates the cache if it was set to null after Initialise.
                    if (this.TravelCountDetailDictionary == null)
                    {
                        this.TravelCountDetailDictionary = new Dictionary<TravelSummaryCountType, List<MoCrewTravelDetails>>();
                    }
                    this.TravelCountDetailList = response.Select(x => new MoCrewTravelDetailsViewModel(x, this.NavigationContext)).ToList();
                    // The raw response is cached under its type and overwrites any earlier entry,
                    // so later requests for the same type skip the service call.
                    this.TravelCountDetailDictionary[type] = response;
                    this.SetTravelSummaryHeader(type);
                }

                #endregion

            }
        }

        #endregion

    }
}

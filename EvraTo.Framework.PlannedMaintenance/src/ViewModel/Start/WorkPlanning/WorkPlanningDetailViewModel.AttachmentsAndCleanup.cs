/*
 * Turns grid columns and rows into styled spreadsheet header and data cells, routes the selected
 * job to the matching history, defect or ad-hoc job view, and opens the control-of-work
 * attachments dialog for one work planning record. It also loads the work planned list for the
 * current request page by page and groups child jobs under their parent rows. Shared state ties
 * these together: Items and SelectedJob drive navigation and attachments, and _request and
 * _vesselId are set during loading and reused by navigation. Cleanup unregisters the refresh
 * messages and releases child view models and commands before calling the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.ViewAttachments.AttachmentViewModels;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Contracts.Custom.Common;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning
{
    public partial class WorkPlanningDetailViewModel : BaseScrollCollection<WorkPlannedDetailResponseViewModel>
    {
        #region [Private Methods]

        /// <summary>
        /// Adds the header row.
        /// </summary>
        /// <param name="workbook">The workbook.</param>
        /// <param name="worksheet">The worksheet.</param>
        /// <param name="rowindex">The rowindex.</param>
        /// <param name="columns">The columns.</param>
        private void AddHeaderRow(Telerik.Windows.Documents.Spreadsheet.Model.Workbook workbook, Worksheet worksheet, int rowindex, IList<GridViewBoundColumnBase> columns)
        {
            // Header cells always start at column 0 of the given row, whereas data rows take an
            // explicit start column.
            int column = 0;
            // 30.75 points converts to 41 pixels (30.75 / 0.75), and the true flag marks the
            // height as custom.
            worksheet.Rows[rowindex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));

            CellStyle headerStyle;
            // The style name is looked up first so a workbook that already holds it reuses it
            // instead of adding it again.
            if (!workbook.Styles.Contains("GridHeaderRowStyle"))
            {
                headerStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom);
            }
            else
            {
                headerStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
            }

            // The helper's returned style replaces the local reference, and the cells below refer
            // to the style only by its name.
            headerStyle = SpreadsheetHelper.SetGridHeaderRowStyle(headerStyle);

            for (int i = 0; i < columns.Count; i++)
            {
                // A TextBlock header contributes its visible Text; any other header object is
                // written through ToString.
                if (columns[i].Header is TextBlock)
                {
                    worksheet.Cells[rowindex, column + i].SetValue(((TextBlock)columns[i].Header).Text);
                }
                else
                {
                    worksheet.Cells[rowindex, column + i].SetValue(columns[i].Header.ToString());
                }

                worksheet.Cells[rowindex, column + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Adds the data rows.
        /// </summary>
        /// <param name="workbook">The workbook.</param>
        /// <param name="worksheet">The worksheet.</param>
        /// <param name="startRowIndex">The start row index.</param>
        /// <param name="startColumnIndex">The start column index.</param>
        /// <param name="items">The items.</param>
        /// <param name="columns">The columns.</param>
        private void AddDataRows(Telerik.Windows.Documents.Spreadsheet.Model.Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, System.Collections.IList items, IList<GridViewBoundColumnBase> columns)
        {
            // All data cells share this one named style, which is formatted once before any rows
            // are written.
            CellStyle dataRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom);
            dataRowStyle = SpreadsheetHelper.SetGridDataRowStyle(dataRowStyle);
            for (int rowIndex = 0; rowIndex < items.Count; rowIndex++)
            {
                // The first item's row gets 40 points (about 53.33 pixels) and every later row 20
                // points (about 26.67 pixels).
                if (rowIndex == 0)
                {
                    worksheet.Rows[rowIndex].SetHeight(new RowHeight(PointToPixelConverter(40), true));
                }
                else
                {
                    worksheet.Rows[rowIndex].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                }

                for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
                {
                    // Each cell takes the value the column's binding produces for the item, and a
                    // null becomes an empty string, so every cell holds text. With startRowIndex 1
                    // and startColumnIndex 0, item 2 in column 3 lands in cell (3, 3).
                    object cellValue = columns[columnIndex].GetValueForItem(items[rowIndex]);
                    int cellRowIndex = startRowIndex + rowIndex;
                    int cellColumnIndex = startColumnIndex + columnIndex;
                    worksheet.Cells[cellRowIndex, cellColumnIndex].SetValue(cellValue != null ? cellValue.ToString() : string.Empty);
                    worksheet.Cells[cellRowIndex, cellColumnIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        /// Points to pixel converter.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns></returns>
        private double PointToPixelConverter(double point)
        {
            // One point is 0.75 pixels at 96 DPI (72 / 96), so dividing by 0.75 converts points to
            // pixels, e.g. 30.75 points gives 41 pixels.
            return point / 0.75d;
        }

        /// <summary>
        /// Determines whether [can navigate work order history].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can navigate work order history.
        /// </returns>
        private bool CanNavigateWorkOrderHistory()
        {
            // Guard for the work order history action; the navigation method checks SelectedJob
            // again before reading from it.
            return SelectedJob != null;
        }

        /// <summary>
        /// Navigates the work order history.
        /// </summary>
        private void NavigateWorkOrderHistory()
        {
            // These identifiers are filled only for work orders and are then passed to whichever
            // history view is chosen below.
            string sourceId = null, pstId = null, sourceHistoryID = null;
            string ptrId = null, dwoId = null, indicationTypeId = null;
            string pgrId = null, workOrderStatusId = null, workPlanningId = null;
            if (SelectedJob != null)
            {
                // Work orders open a defect or history view chosen by indication type, and any
                // other job opens the ad-hoc job view in view mode.
                if (SelectedJob.IsWorkOrder)
                {
                    sourceId = SelectedJob.SourceId;
                    pstId = SelectedJob.PstId;
                    ptrId = SelectedJob.PtrId;
                    pgrId = SelectedJob.PgrId;
                    dwoId = SelectedJob.DwoId;
                    indicationTypeId = SelectedJob.WorkOrderIndicationTypeId;
                    sourceHistoryID = SelectedJob.SourceHistoryID;
                    workOrderStatusId = SelectedJob.WorkOrderStatusId;
                    workPlanningId = SelectedJob.PpwId;

                    // The menu item ties the rounds, certificate and work history views to the
                    // current vessel.
                    UserMenuItem userMenuItem = new UserMenuItem
                    {
                        Identifier = _vesselId,
                        UserMenuItemType = UserMenuItemType.AllDefects
                    };

                    // The defect form opens only when a defect work order id exists and the
                    // indication type is DEFECT. A DEFECT job without a dwoId matches neither
                    // ROUNDS nor CERTIFICATE_SURVEY below, so it falls through to the work history
                    // detail.
                    if (!string.IsNullOrWhiteSpace(dwoId) && !string.IsNullOrWhiteSpace(indicationTypeId) && indicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.DEFECT)
                        && userMenuItem != null)
                    {
                        VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(this.NavigationContext, this.ID, pgrId, ptrId, _vesselId,
                            null, dwoId, VMService.ModuleService.GlobalSettings.DefectFormName);
                    }
                    else if (indicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.ROUNDS))
                    {
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateRoundsHistoryDialog(NavigationContext, userMenuItem,
                            sourceId, sourceHistoryID, pstId, ptrId, null);
                    }
                    else if (indicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.CERTIFICATE_SURVEY))
                    {
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateCertificatesHistoryDialog(NavigationContext, userMenuItem,
                            sourceId, sourceHistoryID, pstId, ptrId, null);
                    }
                    else
                    {
                        // A null IsOffHireLinked is passed as false.
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkHistoryDetail(this.NavigationContext, userMenuItem,
                                sourceId, sourceHistoryID, pstId, ptrId, null, false, null, false, SelectedJob.IsOffHireLinked.GetValueOrDefault());
                    }
                }
                else
                {
                    // The job opens read-only, with this view model's ID as the parent, and it
                    // carries the job's schedule task, component and SimOps details.
                    var parameter = new PMSNavigationParameter
                    {
                        VesselId = SelectedJob.VesselId,
                        ParentId = this.ID,
                        UserAuthorityDetail = _userAuthorityDetail,
                        WorkPlanningId = SelectedJob.PpwId,
                        StatusId = SelectedJob.StatusId,
                        IsInViewMode = true,
                        SourceId = SelectedJob.SourceId,
                        SourceTypeId = SelectedJob.SourceTypeId,
                        ScheduleTaskId = SelectedJob.PstId,
                        JobId = SelectedJob.PjbId,
                        JobName = SelectedJob.TaskName,
                        HasSimOps = SelectedJob.HasSimOps,
                        ComponentId = SelectedJob.PtrId,
                    };
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditAdhocJobView(NavigationContext, parameter);
                }
            }
        }

        /// <summary>
        /// Determines whether [can manage attachments].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can manage attachments.
        /// </returns>
        private bool CanManageAttachments()
        {
            // Enabled only when exactly one item is selected, that item has a PpwId, and its work
            // order status is not CANCELLED. Because the count is checked first, FirstOrDefault
            // here always finds that single selected item.
            return Items != null && Items.Where(x => x.IsSelected).Count() == 1 && Items.Any(x => x.IsSelected && !string.IsNullOrWhiteSpace(x.PpwId))
                && Items.FirstOrDefault(x => x.IsSelected).WorkOrderStatusId != EnumsHelper.GetKeyValue(JobStatus.CANCELLED);
        }

        /// <summary>
        /// Manages the attachments.
        /// </summary>
        private void ManageAttachments()
        {
            // No item is passed, so the single selected row in Items is used and the dialog keeps
            // its delete, link and add buttons.
            NavigateToManageAttachments();
        }

        /// <summary>
        /// Navigates to manage attachments.
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        private void NavigateToManageAttachments(WorkPlannedDetailResponseViewModel selectedItem = null)
        {
            // Passing an item marks the dialog case, which hides the delete, link and add buttons.
            // Without one, the selected row from Items is used and delete is offered only while
            // the record is not Completed.
            bool isInDialog = selectedItem != null;
            WorkPlannedDetailResponseViewModel current = selectedItem ?? Items.FirstOrDefault(x => x.IsSelected);
            if (current != null && !string.IsNullOrWhiteSpace(current.PpwId))
            {
                // Deletion follows the same rule as the delete button: a Completed record gets no
                // delete button and a CanDeleteFunc that returns false, while any other status
                // allows both.
                ViewDocumentsParameters parameters = new ViewDocumentsParameters(base.NavigationContext)
                {
                    AttachmentsParameters = GetAttachmentParameters(current.PpwId, current.VesselId,
                        !current.Status.Equals(EnumsHelper.GetKeyValue(WorkPlanningStatus.Completed))),
                    ParentId = this.ID,
                    SourceId = current.PpwId,
                    TemplateViewModel = new ControlOfWorkAttachmentViewModel(this.NavigationContext) 
                    {
                        WorkPlannedDetail = current,
                        VesselHeaderDetail = VesselHeaderDetail
                    },
                    HasDeleteButton = !isInDialog && !current.Status.Equals(EnumsHelper.GetKeyValue(WorkPlanningStatus.Completed)),
                    HasLinkButton = !isInDialog,
                    OnSaveAction = RefreshList,
                    HideAddAttachmentsButton = isInDialog
                };
                // RefreshList is handed over as the dialog's save callback, and ParentId links the
                // dialog back to this view model.
                base.VMService.ModuleNavigationService.Common.NavigateCommonAttachmentsDialog(base.NavigationContext, parameters);
            }
        }

        /// <summary>
        /// Gets the attachment parameters.
        /// </summary>
        /// <param name="sourceId">The source identifier.</param>
        /// <param name="vesselId">The vessel identifier.</param>
        /// <param name="canDelete">if set to <c>true</c> [can delete].</param>
        /// <returns></returns>
        private AttachmentParameters GetAttachmentParameters(string sourceId, string vesselId, bool canDelete)
        {
            // CanDeleteFunc ignores its argument and returns the captured flag, so every
            // attachment of the record gets the same answer. Attachments are filed under the
            // control-of-work category of the work planning submodule, and the EtxId value is
            // passed exactly as written.
            return new AttachmentParameters
            {
                IsFinalSave = false,
                VesselId = vesselId,
                SourceId = sourceId,
                CanDeleteFunc = x => { return canDelete; },
                DocumentSubModule = SubModule.WORK_PLANNING,
                Category = DocumentCategory.CONTROL_OF_WORK,
                EtxId = "GLAS00000189"
            };
        }

        /// <summary>
        /// Gets the control of work list.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        public async Task GetControlOfWorkList(CancellationToken token)
        {
            // Each busy mark is matched by RemoveIsBusy in the finally block, so the busy state is
            // cleared after a cancellation or any exception too.
            this.AddIsBusy();
            try
            {
                List<WorkPlannedDetailResponse> workOrders = new List<WorkPlannedDetailResponse>();
                // Reset runs before any request, and only this load's parent rows are added back
                // at the end.
                this.Reset();
                if (_request != null && !string.IsNullOrWhiteSpace(_request.VesselId))
                {
                    // The start is truncated to midnight and the end is moved to 23:59:59 of its
                    // own day, both with Unspecified kind, so the whole end day is included. An
                    // end at 09:00 becomes 23:59:59 on the same day. The end date is kept only
                    // when a start date is present.
                    _request.StartDate = _request.StartDate.HasValue ? DateTime.SpecifyKind(_request.StartDate.Value.Date, DateTimeKind.Unspecified) : null;
                    _request.EndDate = _request.StartDate.HasValue && _request.EndDate.HasValue ? DateTime.SpecifyKind(_request.EndDate.Value.Date.
                        AddHours(23).AddMinutes(59).AddSeconds(59), DateTimeKind.Unspecified) : null;
                    _request.JobNumber = JobNumber;
                }
                // A null page count means the total is unknown until the first response arrives.
                int? totalPages = null;
                EvraTo.DataServices.Shared.Contracts.PagedRequest pageRequest = new EvraTo.DataServices.Shared.Contracts.PagedRequest
                {
                    PageNumber = 1,
                    PageSize = 600,
                };
                // Pages are requested until the count from the first response is passed or
                // cancellation is seen. If that response reports 3 pages, pages 1, 2 and 3 are
                // fetched and the loop stops when PageNumber reaches 4.
                while ((totalPages == null || pageRequest.PageNumber <= totalPages) && !token.IsCancellationRequested)
                {
                    _request.PageNumber = pageRequest.PageNumber;
                    _request.PageSize = pageRequest.PageSize;
                    // A cancellation thrown here skips the grouping and AddRange below. A
                    // cancellation seen only by the loop check stops paging, but the pages already
                    // fetched are still grouped and added.
                    PagedResponse<List<WorkPlannedDetailResponse>> result = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlannedList(_request, token);
                    if (result != null && result.Result != null)
                    {
                        workOrders.AddRange(result.Result);
                        // Only the first successful response sets the page count and total
                        // records.
                        if (totalPages == null)
                        {
                            totalPages = result.TotalPages;
                            pageRequest.TotalRecords = result.TotalRecords;
                        }
                    }
                    else
                    {
                        // A null response or a null result list sets the count to 0, which ends
                        // the loop after this pass.
                        totalPages = 0;
                    }
                    pageRequest.PageNumber++;
                }

                if (workOrders != null && workOrders.Any())
                {
                    // The vessel id is stored only when rows came back, and later navigation reads
                    // it.
                    this._vesselId = _request.VesselId;
                    // Each row is wrapped with callbacks for selection changes, item updates and
                    // sorting, plus the user's authority details.
                    List<WorkPlannedDetailResponseViewModel> data = workOrders.Select(x => new WorkPlannedDetailResponseViewModel(x, base.NavigationContext, this._vesselId)
                    {
                        UserAuthorityDetail = this._userAuthorityDetail,
                        OnSelected = OnSelectedChanged,
                        OnItemUpdate = RefreshList,
                        OnSelectedItemSortlist = SortCOWList
                    }).ToList();
                    List<WorkPlannedDetailResponseViewModel> response = new List<WorkPlannedDetailResponseViewModel>();
                    // Top-level rows are those with no parent PpwId or whose parent is flagged as
                    // not in the list; every other row appears only under its parent.
                    response.AddRange(data.Where(x => string.IsNullOrWhiteSpace(x.ParentPpwId) || string.IsNullOrWhiteSpace(x.ParentPpwId)
                    || (x.IsParentNotInList == true)));
                    if (response != null && response.Any())
                    {
                        response.ForEach(x =>
                        {
                            // Children are matched by ParentPpwId. If row A has no parent and rows
                            // B and C carry A's PpwId, A's RelatedJobs holds B and C, and only A
                            // is added to this collection.
                            x.IsParentNode = true;
                            if (!string.IsNullOrWhiteSpace(x.PpwId))
                            {
                                List<WorkPlannedDetailResponseViewModel> jobs = GetRelatedJobs(data, x.PpwId);
                                x.RelatedJobs = new SpecialisedObservableCollection<WorkPlannedDetailResponseViewModel>(NavigationContext, jobs);
                            }
                        });
                    }
                    // Only the top-level rows go into the collection, and children stay reachable
                    // through RelatedJobs.
                    this.AddRange(response);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Gets the related jobs.
        /// </summary>
        /// <param name="jobs">The jobs.</param>
        /// <param name="parentPpwId">The parent PPW id.</param>
        /// <returns></returns>
        private List<WorkPlannedDetailResponseViewModel> GetRelatedJobs(List<WorkPlannedDetailResponseViewModel> jobs, string parentPpwId)
        {
            // The caller skips rows with a blank PpwId, so this null return does not reach
            // RelatedJobs there.
            if (string.IsNullOrWhiteSpace(parentPpwId))
            {
                return null;
            }
            // Matching children are flagged as already placed in the list, and the same
            // exact-string match then selects them.
            jobs.ForEach(j =>
            {
                if (j.ParentPpwId == parentPpwId)
                {
                    j.IsItemAddedInList = true;
                }
            });
            return jobs.Where(x => x.ParentPpwId == parentPpwId).Select(detail => detail).ToList();
        }
        #endregion [Private Methods]
   
        #region [Public Methods]
        #region Cleanup

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // These message registrations are removed, so the messenger no longer holds this view
            // model or calls refresh after cleanup.
            Messenger.Default.Unregister<bool>(this, "RefreshWorkPlanningList", this.RefreshListing);
            Messenger.Default.Unregister<bool>(this, this.ID, this.RefreshListing);
            Messenger.Default.Unregister<bool>(this, "JSAMappedToken", this.RefreshListing);
            // The authority details are dropped, and they were also handed to each loaded row.
            if (_userAuthorityDetail != null)
            {
                this._userAuthorityDetail = null;
            }
            if (_workPlanningTrackerView != null)
            {
                // The tracker view and the selected job are view models with their own cleanup,
                // which runs before their references are released.
                _workPlanningTrackerView.Cleanup();
                _workPlanningTrackerView = null;
            }
            if (_selectedJob != null)
            {
                _selectedJob.Cleanup();
                _selectedJob = null;
            }
            // The command fields are cleared so this instance no longer references the command
            // objects.
            _updateJobStatusCommand = null;
            _startWorkPlanCommand = null;
            _stopWorkPlanCommand = null;
            _completeWorkPlanCommand = null;
            _viewJobCommand = null;
            _copyJobCommand = null;
            _viewWorkOrderCommand = null;
            _approveCommand = null;
            _searchCommand = null;
            _clearCommand = null;
            _changePerformingAuthorityCommand = null;
            _updateReviewCommand = null;
            _updateCOWCommand = null;
            _manageAttachmentsCommand = null;
            if (_exportToExcelCommand != null)
            {
                _exportToExcelCommand = null;
            }
            // Base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }
        #endregion Cleanup
        #endregion [Public Methods]
    }
}

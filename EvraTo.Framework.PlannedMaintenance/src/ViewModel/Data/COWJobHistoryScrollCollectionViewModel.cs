/*
 * Loads the control-of-work job history of one vessel page by page, keeps a current selection in
 * step with the toolbar commands, and exports the bound grid to an Excel workbook. A caller hands
 * in the filter through GetRequest and then calls Refresh. Refresh drops any earlier cancellation
 * token, loads the current user's work planning authority (once) and the vessel's crew certificate
 * attribute in parallel, resets the collection, and starts the base refresh so rows are paged in
 * through the GetItems override. Whenever a range of rows arrives, the first row is selected if
 * nothing is, and each selection change broadcasts a SelectionMessage and re-evaluates which
 * commands can run. The selected job drives navigation to its work order history or ad hoc job
 * view and to its attachments dialog, while export writes the grid's bound columns under the
 * grid's culture and then restores the thread culture.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning;
using System.Collections.Specialized;
using System.Threading;
using EvraTo.Framework.Common.Model.Marine.Common;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Model.Shapes;
using System.IO;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Media.Imaging;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using System.Windows.Media;
using Telerik.Windows.Documents.Model;
using System.Diagnostics;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using System.Collections;
using Telerik.Windows.Controls;
using System.Windows.Forms;
using Telerik.Windows.Data;
using System.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.Marine;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Resource.Controls;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public partial class COWJobHistoryScrollCollectionViewModel : BaseScrollCollection<COWJobHistoryDetailResponseViewModel>
    {
        #region Fields
        /// <summary>
        /// Filter for the job history query, supplied by GetRequest and sent as RequestEntity of
        /// every page request; its VesselId replaces _vesselId once a page with results comes back.
        /// </summary>
        private COWJobHistoryDetailRequest _request;
        /// <summary>
        /// Vessel details written into the sheet header on export; when it or its VesselDetail is
        /// null, the header rows are skipped.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail;
        /// <summary>
        /// Vessel used for the authority lookup, the crew certificate attribute, the tracker and
        /// navigation. It starts as the constructor argument and is overwritten from the request
        /// after each page that returns results.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Result of CheckCrewCertificateRequiredForVessel; reset to false at the start of every
        /// lookup and left false when the lookup is canceled or the attribute is missing or cannot
        /// be parsed.
        /// </summary>
        private bool _isCrewCertificateRequiredForControlOfWork;
        /// <summary>
        /// Current user's work planning details. They are fetched once and reused, handed to every
        /// row view model and to the ad hoc job navigation, and cleared in Cleanup so a later load
        /// fetches them again.
        /// </summary>
        private WorkPlanningCurrentUserDetail _userAuthorityDetail;
        /// <summary>
        /// Thread culture in force before an export switched it; it is non-null only between
        /// SetCulture and RestoreCulture, and null means there is nothing to restore.
        /// </summary>
        private CultureInfo _cultureToRestore;
        private WorkPlanningTrackerViewModel _workPlanningTrackerView;
        private COWJobHistoryDetailResponseViewModel _selectedJob;
        /// <summary>
        /// Mirrors SelectedJob != null. Only RaiseCommandChanges writes it, and that method raises
        /// the change notification itself because the property has no setter.
        /// </summary>
        private bool _isDetailsToggleEnabled;
        private bool _isRejectedColumnVisible;
        private bool _isWorkStoppedColumnVisible;
        /// <summary>
        /// Each command is created lazily on first access of its property, so it may still be null
        /// when RaiseCommandChanges runs; Cleanup nulls them so the next access builds new ones.
        /// </summary>
        private RelayCommand _navigateWorkOrderHistoryCommand;
        private RelayCommand<VGridView> _exportJobHistoryToExcelCommand;
        private RelayCommand _manageAttachmentsCommand;
        #endregion

        #region Prop
        public WorkPlanningTrackerViewModel WorkPlanningTrackerView
        {
            get
            {
                return _workPlanningTrackerView;
            }
            set
            {
                Set(() => WorkPlanningTrackerView, ref _workPlanningTrackerView, value);
            }
        }
        public COWJobHistoryDetailResponseViewModel SelectedJob
        {
            get
            {
                return _selectedJob;
            }
            set
            {
                // Set returns false when the value is unchanged, so the message and command
                // refresh fire only on a real change of selection. The message carries a
                // WorkPlannedDetailResponseViewModel copied from nine fields of the job, or null
                // when the selection is cleared, tagged with the navigation context ID, or an
                // empty string when there is no context.
                if (Set(() => SelectedJob, ref _selectedJob, value))
                {
                    //To refresh Btm Toolbar buttons.
                    Messenger.Default.Send<SelectionMessage<WorkPlannedDetailResponseViewModel>>(new SelectionMessage<WorkPlannedDetailResponseViewModel>(SelectedJob != null ? new WorkPlannedDetailResponseViewModel(new WorkPlannedDetailResponse
                    {
                        PpwId = SelectedJob.PpwId,
                        ActualCompletionDate = SelectedJob.ActualCompletionDate,
                        SourceHistoryID = SelectedJob.SourceHistoryID,
                        SourceId = SelectedJob.SourceId,
                        SourceTypeId = SelectedJob.SourceTypeId,
                        ParentPpwId = SelectedJob.ParentPpwId,
                        StatusId = SelectedJob.StatusId,
                        TaskName = SelectedJob.TaskName,
                        JobNumber = SelectedJob.JobNumber
                    }, NavigationContext) : null, NavigationContext != null ? NavigationContext.ID : "", null));
                    RaiseCommandChanges();
                }
            }
        }
        /// <summary>
        /// Read-only to bindings; true exactly when a job is selected, as recomputed in
        /// RaiseCommandChanges.
        /// </summary>
        public bool IsDetailsToggleEnabled
        {
            get
            {
                return _isDetailsToggleEnabled;
            }
        }
        public bool IsRejectedColumnVisible
        {
            get
            {
                return _isRejectedColumnVisible;
            }
            set
            {
                Set(() => IsRejectedColumnVisible, ref _isRejectedColumnVisible, value);
            }
        }
        public bool IsWorkStoppedColumnVisible
        {
            get
            {
                return _isWorkStoppedColumnVisible;
            }
            set
            {
                Set(() => IsWorkStoppedColumnVisible, ref _isWorkStoppedColumnVisible, value);
            }
        }

        /// <summary>
        /// CanExecute requires a selected job; availability is refreshed by RaiseCommandChanges
        /// after each selection or range change.
        /// </summary>
        public RelayCommand NavigateWorkOrderHistoryCommand
        {
            get
            {
                return _navigateWorkOrderHistoryCommand ?? (_navigateWorkOrderHistoryCommand = new RelayCommand(NavigateWorkOrderHistory, CanNavigateWorkOrderHistory));
            }
        }

        /// <summary>
        /// Takes the grid to export as its parameter and can run whenever that grid is non-null.
        /// RaiseCommandChanges does not re-raise it, since it does not depend on the selection.
        /// </summary>
        public RelayCommand<VGridView> ExportJobHistoryToExcelCommand
        {
            get
            {
                return _exportJobHistoryToExcelCommand ?? (_exportJobHistoryToExcelCommand = new RelayCommand<VGridView>(ExportJobHistoryToExcel, CanExportJobHistoryToExcel));
            }
        }
        /// <summary>
        /// Opens the attachments dialog for SelectedJob in non-dialog mode; enabled only while a
        /// job is selected.
        /// </summary>
        public RelayCommand ManageAttachmentsCommand
        {
            get
            {
                return _manageAttachmentsCommand ?? (_manageAttachmentsCommand = new RelayCommand(ManageAttachments, CanManageAttachments));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The vessel id seeds _vesselId until a loaded page replaces it with the request's vessel.
        /// AutoPage is switched on for the base collection.
        /// </summary>
        public COWJobHistoryScrollCollectionViewModel(INavigationContext context, string vesselId)
            : base(context, false)
        {
            _vesselId = vesselId;
            AutoPage = true;
        }
        #endregion

        #region override
        /// <summary>
        /// Fetches one page of job history rows. The base PagedRequest is copied into a
        /// CorePagedRequest by a JSON round trip, which carries over the paging properties the two
        /// types share, and the current _request is attached as the entity. GetRequest must have
        /// been called before a page returns results, because _request.VesselId is read then. A
        /// canceled call leaves the response null and yields EmptyResult instead of throwing.
        /// </summary>
        protected override async Task<ScrollResult<List<COWJobHistoryDetailResponseViewModel>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, System.Threading.CancellationToken token)
        {
            // Paired with RemoveIsBusy in the finally block, so the busy count falls back even
            // when the service call throws or is canceled.
            AddIsBusy();
            PagedResponse<List<COWJobHistoryDetailResponse>> response = null;
            CorePagedRequest<COWJobHistoryDetailRequest> pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<COWJobHistoryDetailRequest>>(JsonConvert.SerializeObject(request));
            pagedRequest.RequestEntity = _request;

            try
            {
                response = await VMService.DataService.VesselPMSService.GetCOWJobHistoryDetail(pagedRequest, token);
            }
            catch (OperationCanceledException)
            {
                //it's ok, just don't return any data
            }
            finally
            {
                RemoveIsBusy();
            }


            if (response != null && response.Result != null)
            {
                // From here on the request's vessel is used, so navigation and attachments work on
                // the vessel whose rows are shown.
                _vesselId = _request.VesselId;
                // Each row view model gets the shared authority detail loaded in GetViewData; it
                // is null if that lookup was skipped or canceled.
                var data = response.Result.Select(x => new COWJobHistoryDetailResponseViewModel(x, NavigationContext, _vesselId){ UserAuthorityDetail = _userAuthorityDetail }).ToList();
                // Paging figures are passed through unchanged from the service response.
                return new ScrollResult<List<COWJobHistoryDetailResponseViewModel>>(data, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
            }

            // Reached when the call was canceled or the service returned no result list.
            return ScrollResult<List<COWJobHistoryDetailResponseViewModel>>.EmptyResult();

        }

        public override void Refresh()
        {
#pragma warning disable 4014
            GetViewData();
#pragma warning restore 4014
        }

        /// <summary>
        /// Runs when a range of rows changes. With rows present the tracker is enabled; with none
        /// it is hidden and disabled. For example, a first page of 20 rows with no selection
        /// selects the first row, and that selection in turn sends the selection message.
        /// </summary>
        protected override void OnCollectionRangeChanged(NotifyCollectionChangedAction action, List<COWJobHistoryDetailResponseViewModel> items)
        {
            if (WorkPlanningTrackerView != null)
            {
                if (Items != null && Items.Any())
                {
                    WorkPlanningTrackerView.IsEnabled = true;
                }
                else
                {
                    WorkPlanningTrackerView.IsVisible = false;
                    WorkPlanningTrackerView.IsEnabled = false;
                }
            }

            // The SelectedJob == null check keeps an existing choice when later pages arrive.
            if (Items != null && Items.Any() && SelectedJob == null)
            {
                SelectedJob = Items.FirstOrDefault();
            }

            // Raised here as well so command state follows the new rows when SelectedJob was
            // already set and its setter did not run.
            RaiseCommandChanges();

            // Base handling runs last, after the tracker and selection have been updated.
            base.OnCollectionRangeChanged(action, items);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Reload sequence behind Refresh. The previous cancellation token is released, and a fresh
        /// one is shared by both lookups, which run in parallel. Only after both finish is the
        /// collection reset, dirty flags cleared and the base refresh started, so rows built in
        /// GetItems see the authority detail.
        /// </summary>
        private async Task GetViewData()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // Each lookup catches its own OperationCanceledException, so a cancellation still
                // lets the reset below run.
                await Task.WhenAll(GetWorkPlanningApprovalDetail(token), CheckCrewCertificateRequiredForVessel(token));
            }
            finally
            {
                RemoveIsBusy();
            }

            // Reset and dirty clearing happen before base.Refresh, so the new load starts from a
            // cleared collection.
            Reset();
            ClearAllIsDirty();

            base.Refresh();
        }

        /// <summary>
        /// Clears the collection's own dirty state through both RemoveIsDirty and ClearIsDirty,
        /// then the dirty flag of each current row; a null or empty Items skips the rows.
        /// </summary>
        private void ClearAllIsDirty()
        {
            RemoveIsDirty();
            ClearIsDirty();

            if (Items != null && Items.Any())
            {
                Items.ForEach(x => x.RemoveIsDirty());
            }
        }

        /// <summary>
        /// Only stores the request; nothing is loaded until Refresh. The same object is attached to
        /// every later page request, so changes made to it show up in the next page fetched.
        /// </summary>
        public void GetRequest(COWJobHistoryDetailRequest request)
        {
            _request = request;
        }

        /// <summary>
        /// Re-evaluates CanExecute for the commands that depend on SelectedJob, skipping any not
        /// yet created. It then recomputes IsDetailsToggleEnabled and notifies bindings.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_navigateWorkOrderHistoryCommand != null)
            {
                _navigateWorkOrderHistoryCommand.RaiseCanExecuteChanged();
            }

            if (_manageAttachmentsCommand != null)
            {
                _manageAttachmentsCommand.RaiseCanExecuteChanged();
            }

            _isDetailsToggleEnabled = SelectedJob != null;
            RaisePropertyChanged(() => IsDetailsToggleEnabled);
        }

        /// <summary>
        /// Builds a new tracker for the vessel known at call time. It is not rebuilt when a loaded
        /// page changes _vesselId, so call it once the vessel id is final; OnCollectionRangeChanged
        /// then enables or hides it.
        /// </summary>
        public void InitialiseWorkPlanningTrackerView()
        {
            WorkPlanningTrackerView = new WorkPlanningTrackerViewModel(NavigationContext, _vesselId, true);
        }

        /// <summary>
        /// Looks up the single crew certificate attribute of the vessel. BitValue is used when
        /// present; otherwise GlobalValue is parsed, so "True" gives true, while null or any text
        /// bool.TryParse rejects gives false.
        /// </summary>
        private async Task CheckCrewCertificateRequiredForVessel(CancellationToken token)
        {
            _isCrewCertificateRequiredForControlOfWork = false;
            List<VesselAttributeSpecificValue> attributes = null;

            var vesselSpecificAttributes = new VesselAttributeSpecificValueReq
            {
                VesselId = _vesselId,
                VesselSpecificAttributes = new List<string>() { VesSpecificAttributeType.CrewCertificateRequiredForControlOfWork.GetKeyValue() }
            };
            try
            {
                attributes = await VMService.DataService.SSMarineAPI.GetVesselSpecificAttributeValues(vesselSpecificAttributes, token);
            }
            catch (OperationCanceledException)
            {
            }

            if (attributes != null)
            {
                // The entry is matched by key because the service returns a list; with no matching
                // entry the flag stays false.
                VesselAttributeSpecificValue crewCertificateRequired = attributes.FirstOrDefault(x => x.VlkId == VesSpecificAttributeType.CrewCertificateRequiredForControlOfWork.GetKeyValue());

                if (crewCertificateRequired != null)
                {
                    if (crewCertificateRequired.BitValue.HasValue)
                    {
                        _isCrewCertificateRequiredForControlOfWork = crewCertificateRequired.BitValue.Value;
                    }
                    else
                    {
                        bool.TryParse(crewCertificateRequired.GlobalValue, out _isCrewCertificateRequiredForControlOfWork);
                    }
                }
            }
        }

        /// <summary>
        /// Returns at once when the detail is already cached. A blank vessel id skips the call and
        /// leaves the field null, so a later refresh tries again; a canceled call also leaves it
        /// null.
        /// </summary>
        private async Task GetWorkPlanningApprovalDetail(CancellationToken token)
        {
            if (_userAuthorityDetail != null)
            {
                return;
            }

            // The busy count is raised only after the cache check, so the early return needs no
            // matching RemoveIsBusy.
            AddIsBusy();

            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    _userAuthorityDetail = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningCurrentUserDetails(_vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Whether the navigate work order history command can be executed
        /// </summary>
        private bool CanNavigateWorkOrderHistory()
        {
            // Same rule as CanManageAttachments; both become available as soon as a row is
            // selected.
            return SelectedJob != null;
        }

        /// <summary>
        /// When the navigate work order history command is pressed
        /// </summary>
        private void NavigateWorkOrderHistory()
        {
            string historyId = null;
            string sourceId = null;
            string sourceHistoryId = null;
            string scheduleTaskId = null;
            string wicId = null;
            string wfwId = null;
            string componentId = null;
            string workOrderIndicationTypeId = null;
            string statusId = null;
            string wofId = null;

            if (SelectedJob != null)
            {
                // Work orders open a view chosen by the indication type: Rounds and Certificate
                // types get their own history dialogs, and other types open the work history
                // detail, all under a WorkHistory menu item keyed by the vessel. Jobs that are not
                // work orders open the ad hoc job view instead.
                if (SelectedJob.IsWorkOrder)
                {
                    sourceId = SelectedJob.SourceId;
                    scheduleTaskId = SelectedJob.PstId;
                    componentId = SelectedJob.PtrId;
                    wofId = SelectedJob.PgrId;
                    workOrderIndicationTypeId = SelectedJob.WorkOrderIndicationTypeId;
                    sourceHistoryId = SelectedJob.SourceHistoryID;
                    statusId = SelectedJob.WorkOrderStatusId;
                    wfwId = SelectedJob.PpwId;

                    // Menu item that names the vessel and the work history module to the target
                    // view.
                    var selectedModuleNavigation = new UserMenuItem { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.WorkHistory };

                    if (!string.IsNullOrWhiteSpace(wicId) && !string.IsNullOrWhiteSpace(workOrderIndicationTypeId)
                        && workOrderIndicationTypeId == WorkOrderIndicationType.Defect.GetKeyValue() && selectedModuleNavigation != null)
                    {
                        VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(
                            NavigationContext,
                            ID,
                            wofId,
                            componentId,
                            _vesselId,
                            null,
                            wicId,
                            VMService.ModuleService.GlobalSettings.DefectFormName);
                    }

                    else if (workOrderIndicationTypeId == WorkOrderIndicationType.Rounds.GetKeyValue())
                    {
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateRoundsHistoryDialog(
                        NavigationContext,
                        selectedModuleNavigation,
                        sourceId,
                        sourceHistoryId,
                        scheduleTaskId,
                        componentId,
                        historyId);
                    }

                    else if (workOrderIndicationTypeId == WorkOrderIndicationType.Certificate.GetKeyValue())
                    {
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateCertificatesHistoryDialog(
                        NavigationContext,
                        selectedModuleNavigation,
                        sourceId,
                        sourceHistoryId,
                        scheduleTaskId,
                        componentId,
                        historyId);
                    }

                    else
                    {
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkHistoryDetail(
                        NavigationContext,
                        selectedModuleNavigation,
                        sourceId,
                        sourceHistoryId,
                        scheduleTaskId,
                        componentId,
                        historyId);
                    }
                }
                else
                {
                    // Opened in view mode with the cached authority detail and the job's own
                    // VesselId rather than _vesselId.
                    PMSNavigationParameter parameters = new EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter
                    {
                        VesselId = SelectedJob.VesselId,
                        ParentId = ID,
                        UserAuthorityDetail = _userAuthorityDetail,
                        WorkPlanningId = SelectedJob.PpwId,
                        StatusId = SelectedJob.StatusId,
                        IsInViewMode = true,
                        SourceId = SelectedJob.SourceId,
                        SourceTypeId = SelectedJob.SourceTypeId,
                        ScheduleTaskId = SelectedJob.PstId,
                        JobId = SelectedJob.PjbId,
                        JobName = SelectedJob.TaskName,
                        ComponentId = SelectedJob.PtrId
                    };

                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditAdhocJobView(
                        NavigationContext, parameters);
                }
            }
        }
        private bool CanExportJobHistoryToExcel(VGridView dataGrid)
        {
            return dataGrid != null;
        }
        /// <summary>
        /// Exports the grid to an .xlsx file the user picks. The culture switch wraps the export so
        /// cell text is formatted for the grid's language. The default name appends the current
        /// short date, with slashes and backslashes turned into dashes, plus hour, minute and
        /// second without zero padding; for example, 14:07:09 gives "14-7-9". string.Format renders
        /// the null argument as empty text, so the filter label carries only the provider's first
        /// supported extension.
        /// </summary>
        private void ExportJobHistoryToExcel(VGridView dataGrid)
        {
            SetCulture(dataGrid);

            var provider = new XlsxFormatProvider();
            SaveFileDialog dialog = new SaveFileDialog()
            {
                FileName = string.Format("Control Of Work_History_{0} {1}-{2}-{3}",
                                DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"),
                                DateTime.Now.Hour,
                                DateTime.Now.Minute,
                                DateTime.Now.Second),
                Filter = string.Format("{0} Excel Files|*{1}", null, provider.SupportedExtensions.First())
            };

            // Any result other than Cancel counts as a confirmed choice. On cancel the file name
            // is cleared, and that is what suppresses the success alert and the file launch below.
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
            {
                using (Stream output = dialog.OpenFile())
                {
                    // The workbook is built and written while the chosen stream is open; disposing
                    // the stream closes the file before it is launched below.
                    Workbook workbook = this.CreateWorkbook(dataGrid);
                    provider.Export(workbook, output);
                }
            }
            else
            {
                dialog.FileName = string.Empty;
            }

            // Restored before the alert, so the UI is back on its previous culture.
            RestoreCulture(dataGrid);

            if (dialog != null && !string.IsNullOrEmpty(dialog.FileName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported succesfully");
                // Opens the saved file with the application associated with its extension.
                Process.Start(dialog.FileName);
            }
        }

        /// <summary>
        /// Switches the thread culture only when the grid respects its localization language and
        /// that culture's name differs, ignoring case. Otherwise _cultureToRestore stays null and
        /// RestoreCulture does nothing.
        /// </summary>
        private void SetCulture(VGridView dataGrid)
        {
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo culture = dataGrid.Language.GetSpecificCulture();

                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        /// <summary>
        /// Puts back the culture saved by SetCulture and clears the field, so a second call does
        /// nothing.
        /// </summary>
        private void RestoreCulture(VGridView dataGrid)
        {
            if (_cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }

        /// <summary>
        /// Builds the export sheet. Columns headed LINKS and REVIEW are left out, and the rest are
        /// ordered by display index. History recording is disabled before the writes. Rows 4 to 7
        /// hold the vessel header. With column headers shown, row 7 holds the group headers from
        /// column 2, row 8 the column headers, and data starts at row 9; otherwise data starts at
        /// row 7.
        /// </summary>
        private Telerik.Windows.Documents.Spreadsheet.Model.Workbook CreateWorkbook(VGridView grid)
        {
            Telerik.Windows.Documents.Spreadsheet.Model.Workbook workbook = new Telerik.Windows.Documents.Spreadsheet.Model.Workbook();
            Telerik.Windows.Documents.Spreadsheet.Model.Worksheet worksheet = workbook.Worksheets.Add();
            workbook.History.IsEnabled = false;

            // The exclusion compares Header.ToString(), so a column whose header is a TextBlock is
            // compared by its type name rather than its text.
            IList<GridViewBoundColumnBase> visibleBoundColumns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).Where(c => c.Header.ToString() != "LINKS" && c.Header.ToString() != "REVIEW").ToList();

            // Each helper returns the worksheet, which is reassigned. The image header and column
            // widths receive the column count, and the widths also receive the number of grouping
            // levels.
            worksheet = SpreadsheetHelper.AddImageHeader(worksheet, visibleBoundColumns.Count);
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, visibleBoundColumns);
            worksheet = SpreadsheetHelper.SetFormatForColumn(worksheet, visibleBoundColumns);

            int currentRowIndex = 4;
            SetHeaderDetail(worksheet, visibleBoundColumns);

            currentRowIndex = 7;
            if (grid.ShowColumnHeaders)
            {
                // Group header cells start at column 2 of row 7; nothing is written when the grid
                // has no column groups.
                this.AddGroupHeaderRow(workbook, worksheet, currentRowIndex, 2, this.GetGroupHeaderDetails(grid, visibleBoundColumns));
                currentRowIndex = 8;
                this.AddHeaderRow(workbook, worksheet, currentRowIndex, visibleBoundColumns);
                currentRowIndex = 9;
            }
            // Each cell value comes from the column's own binding applied to the grid's items.
            this.AddDataRows(workbook, worksheet, currentRowIndex, 0, grid.Items, visibleBoundColumns);
            return workbook;
        }

        /// <summary>
        /// Writes the vessel block only when VesselHeaderDetail and its VesselDetail exist. Row 4
        /// merges columns 0 through columns.Count for the vessel name. Rows 5 and 6 put a bold
        /// label in merged columns 0–1 and the value in merged columns 2 to columns.Count - 1. Row
        /// 7 puts Built and its date in columns 0 and 1, and Age and its value in columns 4 and 5.
        /// With 8 columns, the name spans 0–8 and the values span 2–7.
        /// </summary>
        private void SetHeaderDetail(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null)
            {
                worksheet.Cells[new CellIndex(4, 0),
                                new CellIndex(4, columns.Count)].Merge();

                worksheet.Cells[new CellIndex(4, 0),
                    new CellIndex(4, columns.Count)].SetIsBold(true);

                worksheet.Cells[new CellIndex(4, 0),
                  new CellIndex(4, columns.Count)].SetFontSize(PointToPixelConverter(11));

                worksheet.Cells[new CellIndex(4, 0),
                  new CellIndex(4, columns.Count)].SetValue(VesselHeaderDetail.VesselDetail.Name);

                worksheet.Cells[new CellIndex(4, 0),
                                new CellIndex(4, columns.Count)].SetVerticalAlignment(RadVerticalAlignment.Center);

                worksheet.Cells[new CellIndex(4, 0),
                                new CellIndex(4, columns.Count)].SetHorizontalAlignment(RadHorizontalAlignment.Left);


                worksheet.Cells[new CellIndex(5, 0),
                            new CellIndex(5, 1)].Merge();

                worksheet.Cells[new CellIndex(5, 0),
                                new CellIndex(5, 1)].SetIsBold(true);

                worksheet.Cells[new CellIndex(5, 0),
                               new CellIndex(5, 1)].SetFontSize(PointToPixelConverter(10));

                worksheet.Cells[new CellIndex(5, 0),
                   new CellIndex(5, 1)].SetValue(("Vessel Type"));

                worksheet.Cells[new CellIndex(5, 0),
                                new CellIndex(5, 1)].SetVerticalAlignment(RadVerticalAlignment.Center);

                worksheet.Cells[new CellIndex(5, 0),
                                new CellIndex(5, 1)].SetHorizontalAlignment(RadHorizontalAlignment.Left);

                worksheet.Cells[new CellIndex(5, 2),
                            new CellIndex(5, columns.Count - 1)].Merge();

                worksheet.Cells[new CellIndex(5, 2),
                                new CellIndex(5, columns.Count - 1)].SetIsBold(false);

                worksheet.Cells[new CellIndex(5, 2),
                              new CellIndex(5, columns.Count - 1)].SetFontSize(10);

                // A null Type is written as an empty string.
                worksheet.Cells[new CellIndex(5, 2),
                   new CellIndex(5, columns.Count - 1)].SetValue((VesselHeaderDetail.VesselDetail.Type != null) ? VesselHeaderDetail.VesselDetail.Type : "");


                worksheet.Cells[new CellIndex(5, 2),
                                new CellIndex(5, columns.Count - 1)].SetVerticalAlignment(RadVerticalAlignment.Center);

                worksheet.Cells[new CellIndex(5, 2),
                                new CellIndex(5, columns.Count - 1)].SetHorizontalAlignment(RadHorizontalAlignment.Left);



                worksheet.Cells[new CellIndex(6, 0),
                            new CellIndex(6, 1)].Merge();

                worksheet.Cells[new CellIndex(6, 0),
                                new CellIndex(6, 1)].SetIsBold(true);

                worksheet.Cells[new CellIndex(6, 0),
                               new CellIndex(6, 1)].SetFontSize(PointToPixelConverter(10));

                worksheet.Cells[new CellIndex(6, 0),
                   new CellIndex(6, 1)].SetValue(("IMO"));

                worksheet.Cells[new CellIndex(6, 0),
                                new CellIndex(6, 1)].SetVerticalAlignment(RadVerticalAlignment.Center);

                worksheet.Cells[new CellIndex(6, 0),
                                new CellIndex(6, 1)].SetHorizontalAlignment(RadHorizontalAlignment.Left);

                worksheet.Cells[new CellIndex(6, 2),
                            new CellIndex(6, columns.Count - 1)].Merge();

                worksheet.Cells[new CellIndex(6, 2),
                                new CellIndex(6, columns.Count - 1)].SetIsBold(false);

                worksheet.Cells[new CellIndex(6, 2),
                              new CellIndex(6, columns.Count - 1)].SetFontSize(PointToPixelConverter(10));

                // A null Imo is written as an empty string.
                worksheet.Cells[new CellIndex(6, 2),
                   new CellIndex(6, columns.Count - 1)].SetValue((VesselHeaderDetail.VesselDetail.Imo != null) ? VesselHeaderDetail.VesselDetail.Imo : "");



                worksheet.Cells[new CellIndex(6, 2),
                                new CellIndex(6, columns.Count - 1)].SetVerticalAlignment(RadVerticalAlignment.Center);

                worksheet.Cells[new CellIndex(6, 2),
                                new CellIndex(6, columns.Count - 1)].SetHorizontalAlignment(RadHorizontalAlignment.Left);


                worksheet.Cells[new CellIndex(7, 0)].SetIsBold(true);

                worksheet.Cells[new CellIndex(7, 0)].SetFontSize(PointToPixelConverter(10));

                worksheet.Cells[new CellIndex(7, 0)].SetValue("Built");

                worksheet.Cells[new CellIndex(7, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);

                worksheet.Cells[new CellIndex(7, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Left);

                worksheet.Cells[new CellIndex(7, 1)].SetFontSize(PointToPixelConverter(10));

                // The {0:d} format gives a short date in the current thread culture, which during
                // export may be the grid's culture.
                worksheet.Cells[new CellIndex(7, 1)].SetValue(string.Format("{0:d}", VesselHeaderDetail.VesselDetail.VesselBuiltDate));

                worksheet.Cells[new CellIndex(7, 1)].SetVerticalAlignment(RadVerticalAlignment.Center);

                worksheet.Cells[new CellIndex(7, 1)].SetHorizontalAlignment(RadHorizontalAlignment.Left);

                worksheet.Cells[new CellIndex(7, 4)].SetIsBold(true);

                worksheet.Cells[new CellIndex(7, 4)].SetFontSize(PointToPixelConverter(10));

                worksheet.Cells[new CellIndex(7, 4)].SetValue("Age");

                worksheet.Cells[new CellIndex(7, 4)].SetVerticalAlignment(RadVerticalAlignment.Center);

                worksheet.Cells[new CellIndex(7, 4)].SetHorizontalAlignment(RadHorizontalAlignment.Left);

                worksheet.Cells[new CellIndex(7, 5)].SetFontSize(PointToPixelConverter(10));

                worksheet.Cells[new CellIndex(7, 5)].SetValue(VesselHeaderDetail.VesselDetail.VesselAge);

                worksheet.Cells[new CellIndex(7, 5)].SetVerticalAlignment(RadVerticalAlignment.Center);

                worksheet.Cells[new CellIndex(7, 5)].SetHorizontalAlignment(RadHorizontalAlignment.Left);


            }
        }

        /// <summary>
        /// Maps each column group name used by the exported columns to its header text and the
        /// number of exported columns in it. Columns with a blank group name are left out, and null
        /// is returned when the grid has no column groups. For example, two columns in group A and
        /// one in group B give A → (A's header, 2) and B → (B's header, 1). A group name absent
        /// from grid.ColumnGroups makes the indexer throw, and duplicate names in ColumnGroups make
        /// ToDictionary throw.
        /// </summary>
        private Dictionary<string, Tuple<string, int>> GetGroupHeaderDetails(VGridView grid, IList<GridViewBoundColumnBase> columns)
        {
            Dictionary<string, Tuple<string, int>> groupHeaders = null;
            if (grid.ColumnGroups != null && grid.ColumnGroups.Count > 0)
            {
                Dictionary<string, object> headerByGroupName = grid.ColumnGroups.ToDictionary(obj => obj.Name, obj => obj.Header);
                groupHeaders = columns.GroupBy(obj => obj.ColumnGroupName).Where(obj => !String.IsNullOrWhiteSpace(obj.Key)).
                    ToDictionary(obj => obj.Key, obj => new Tuple<string, int>(headerByGroupName[obj.Key].ToString(), obj.ToList().Count));
            }

            return groupHeaders;
        }

        /// <summary>
        /// Writes each group header as one merged cell as wide as its column count, one group after
        /// another. The style is fetched or created under a shared name, then thin black left and
        /// right borders are added so each merged block is framed.
        /// </summary>
        private void AddGroupHeaderRow(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex,
            Dictionary<string, Tuple<string, int>> groups)
        {
            if (groups != null && groups.Count > 0)
            {
                worksheet.Rows[startRowIndex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));
                CellIndex from, to;

                //REPORT_HEADERS
                Telerik.Windows.Documents.Spreadsheet.PropertySystem.CellStyle groupHeaderStyle;
                if (!workbook.Styles.Contains("GridHeaderRowStyle"))
                {
                    groupHeaderStyle = workbook.Styles.Add("GridHeaderRowStyle", Telerik.Windows.Documents.Spreadsheet.PropertySystem.CellStyleCategory.Custom, true);
                }
                else
                {
                    groupHeaderStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
                }
                groupHeaderStyle = SpreadsheetHelper.SetGridHeaderRowStyle(groupHeaderStyle);

                Telerik.Windows.Documents.Spreadsheet.Model.CellBorder bordersubmodulename = new Telerik.Windows.Documents.Spreadsheet.Model.CellBorder(Telerik.Windows.Documents.Spreadsheet.Model.CellBorderStyle.Thin, new Telerik.Windows.Documents.Spreadsheet.Model.ThemableColor(System.Windows.Media.Color.FromArgb(255, 0, 0, 0)));
                groupHeaderStyle.LeftBorder = bordersubmodulename;
                groupHeaderStyle.RightBorder = bordersubmodulename;

                // write each group header (also merged)
                foreach (var item in groups)
                {
                    from = new CellIndex(startRowIndex, startColumnIndex);
                    // The assignment inside the index moves startColumnIndex to the group's last
                    // column, and the increment below steps past it. Starting at 2 with a 3-column
                    // group, the cells span 2–4 and the next group starts at 5.
                    to = new CellIndex(startRowIndex, startColumnIndex = startColumnIndex + (item.Value.Item2 - 1));
                    worksheet.Cells[from, to].SetValue(item.Value.Item1);
                    worksheet.Cells[from, to].SetStyleName("GridHeaderRowStyle");
                    worksheet.Cells[from, to].SetFontSize(PointToPixelConverter(11));
                    worksheet.Cells[from, to].Merge();
                    startColumnIndex++;
                }
            }
        }

        /// <summary>
        /// Writes one header cell per exported column, starting at column 0. A TextBlock header
        /// contributes its Text, and any other header its ToString(). The shared GridHeaderRowStyle
        /// is created only if the group header row has not already added it.
        /// </summary>
        private void AddHeaderRow(Telerik.Windows.Documents.Spreadsheet.Model.Workbook workbook, Telerik.Windows.Documents.Spreadsheet.Model.Worksheet worksheet, int rowindex, IList<GridViewBoundColumnBase> columns)
        {
            const int startIndex = 0;
            worksheet.Rows[rowindex].SetHeight(new Telerik.Windows.Documents.Spreadsheet.Model.RowHeight(PointToPixelConverter(30.75), true));

            //REPORT_HEADERS
            Telerik.Windows.Documents.Spreadsheet.PropertySystem.CellStyle groupHeaderStyle;
            if (!workbook.Styles.Contains("GridHeaderRowStyle"))
            {
                groupHeaderStyle = workbook.Styles.Add("GridHeaderRowStyle", Telerik.Windows.Documents.Spreadsheet.PropertySystem.CellStyleCategory.Custom, true);
            }
            else
            {
                groupHeaderStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
            }
            groupHeaderStyle = SpreadsheetHelper.SetGridHeaderRowStyle(groupHeaderStyle);

            for (int colIndex = 0; colIndex < columns.Count; colIndex++)
            {
                var headerTextBlock = (columns[colIndex].Header as System.Windows.Controls.TextBlock);
                if (headerTextBlock != null)
                {
                    worksheet.Cells[rowindex, startIndex + colIndex].SetValue(headerTextBlock.Text);
                }
                else
                {
                    worksheet.Cells[rowindex, startIndex + colIndex].SetValue(columns[colIndex].Header.ToString());
                }
                worksheet.Cells[rowindex, startIndex + colIndex].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Writes one row per grid item from startRowIndex and one cell per exported column from
        /// startColumnIndex, writing null values as empty strings. The data style is added without
        /// the existence check the header rows use.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex,
            IList items, IList<GridViewBoundColumnBase> columns)
        {
            Telerik.Windows.Documents.Spreadsheet.PropertySystem.CellStyle groupHeaderStyle;
            groupHeaderStyle = workbook.Styles.Add("GridDataRowStyle", Telerik.Windows.Documents.Spreadsheet.PropertySystem.CellStyleCategory.Custom, true);
            groupHeaderStyle = SpreadsheetHelper.SetGridDataRowStyle(groupHeaderStyle);

            //Adding data rows
            for (int rowIndex = 0; rowIndex < items.Count; rowIndex++)
            {
                // The row at index 0 gets 40 points and each following one 20 points, converted to
                // pixels.
                if (rowIndex == 0)
                {
                    worksheet.Rows[rowIndex].SetHeight(new RowHeight(PointToPixelConverter(40), true));
                }
                else
                {
                    worksheet.Rows[rowIndex].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                }

                for (int colIndex = 0; colIndex < columns.Count; colIndex++)
                {
                    object cellValueTemp = columns[colIndex].GetValueForItem(items[rowIndex]);

                    int i = startRowIndex + rowIndex, j = startColumnIndex + colIndex;
                    worksheet.Cells[i, j].SetValue(cellValueTemp != null ? cellValueTemp.ToString() : string.Empty);
                    worksheet.Cells[i, j].SetStyleName("GridDataRowStyle");
                }
            }

        }
        /// <summary>
        /// Converts points to pixels at 96 DPI, where 1 point is 4/3 pixel: 30.75 pt gives 41 px
        /// and 10 pt about 13.33 px.
        /// </summary>
        private double PointToPixelConverter(double point)
        {
            return point / 0.75;
        }

        private bool CanManageAttachments()
        {
            return SelectedJob != null;
        }

        /// <summary>
        /// Passes null so that SelectedJob is used and the dialog opens outside dialog mode, with
        /// buttons governed only by the job's status.
        /// </summary>
        private void ManageAttachments()
        {
            NavigateToManageAttachments(null);
        }

        /// <summary>
        /// Opens the attachments of the given job, or of the selected job when none is given. A job
        /// passed in means the call comes from a dialog, so adding, deleting and linking are hidden.
        /// A completed job keeps its attachments: they cannot be deleted.
        /// </summary>
        private void NavigateToManageAttachments(COWJobHistoryDetailResponseViewModel selectedItem)
        {
            // For example, a completed job opened from the toolbar shows the link and add buttons
            // but no delete button; the same job passed in from a dialog shows no delete, link or
            // add button. A job without a PpwId opens nothing.
            bool isInDialog = selectedItem != null;
            COWJobHistoryDetailResponseViewModel current = selectedItem ?? SelectedJob;
            if (current != null && !string.IsNullOrWhiteSpace(current.PpwId))
            {
                bool isCompleted = current.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Completed);
                var parameters = new EvraTo.Framework.Common.Module.ViewModel.Data.ViewDocumentsParameters(NavigationContext)
                {
                    AttachmentsParameters = GetAttachmentParameters(current.PpwId, current.VesselId, !isCompleted),
                    ParentId = ID,
                    SourceId = current.PpwId,
                    HasDeleteButton = !isInDialog && !isCompleted,
                    HasLinkButton = !isInDialog,
                    HideAddAttachmentsButton = isInDialog
                };
                VMService.ModuleNavigationService.Common.NavigateCommonAttachmentsDialog(NavigationContext, parameters);
            }
        }

        /// <summary>
        /// canDelete is captured once, so CanDeleteFunc gives the same answer for every attachment
        /// whatever its argument. The entry is tied to the control-of-work submodule and the
        /// certificates and attachments category.
        /// </summary>
        private AttachmentParameters GetAttachmentParameters(string sourceId, string vesselId, bool canDelete)
        {
            AttachmentParameters parameters = new AttachmentParameters()
            {
                IsFinalSave = false,
                VesselId = vesselId,
                SourceId = sourceId,
                CanDeleteFunc = (x) => canDelete,
                DocumentSubModule = SubModule.ControlofWork,
                Category = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.CertificatesAndAttachments,
                EtxId = "GLAS00000189"
            };

            return parameters;

        }

        /// <summary>
        /// Releases the cached authority detail, cleans up and drops the tracker, and nulls the
        /// commands so later property access rebuilds them; the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_userAuthorityDetail != null)
            {
                _userAuthorityDetail = null;
            }

            if (_workPlanningTrackerView != null)
            {
                _workPlanningTrackerView.Cleanup();
                _workPlanningTrackerView = null;
            }

            _navigateWorkOrderHistoryCommand = null;
            _exportJobHistoryToExcelCommand = null;
            _manageAttachmentsCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}

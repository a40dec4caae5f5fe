/*
 * Shows a tab listing pending job requests, loads them from the planned maintenance job service,
 * and exports the grid to an xlsx file. Refresh empties Requests, makes sure the collection
 * exists, then starts a load that fetches added jobs first and then pages through pending
 * work-order updates, appending both to the same collection. A counter, _loadVersion, is raised
 * once per load; each fetch captures it and drops its rows if a newer load has started by the time
 * they arrive. Changing the selected request re-evaluates the commands. View and approve/reject
 * then open one of three screens, chosen by the request's source type, status and ids. Export
 * switches the thread culture to the grid's language while it builds and saves the workbook from
 * the grid's bound columns.
 */
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using Telerik.Windows.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using Telerik.Windows.Controls.GridView;
using EvraTo.DataServices.Shared.Enumerations;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PendingRequests.JobRequests
{
	public class PendingJobsTabViewModel : TabItemViewModel
	{
		/// <summary>
		/// Vessel handed in by the constructor's caller; GetVesselId falls back to its Identifier
		/// when the vessel view gives no usable id.
		/// </summary>
		private UserMenuItem _selectedVessel;
		/// <summary>
		/// Holds the culture that was active before SetCulture switched it. It is null whenever no
		/// switch happened, and RestoreCulture nulls it again after putting that culture back.
		/// </summary>
		private CultureInfo _cultureToRestore;
		/// <summary>
		/// Raised only by GetPendingRequests. The fetch methods read it without changing it, so a
		/// mismatch after an await means a later Refresh has begun.
		/// </summary>
		private int _loadVersion;

		#region Properties

		private bool _hasVesselName;

		/// <summary>
		/// Set once in the constructor to true when GetVesselId yields null, empty or whitespace;
		/// it is not updated afterwards.
		/// </summary>
		public bool HasVesselName
		{
			get => _hasVesselName;
			set => Set(() => HasVesselName, ref _hasVesselName, value);
		}

		private List<MenuItem> _contextMenu;

		/// <summary>
		/// Built on first read. Its single item binds ApproveRejectRequestCommand, which creates
		/// that command if it does not exist yet.
		/// </summary>
		public List<MenuItem> ContextMenu => _contextMenu ?? (_contextMenu = InitialiseContextMenu());

		private SpecialisedObservableCollection<PendingJobResponseViewModel> _requests;

		/// <summary>
		/// Null until the first Refresh. Later refreshes clear and reuse the same instance rather
		/// than replacing it, so bindings keep the same collection.
		/// </summary>
		public SpecialisedObservableCollection<PendingJobResponseViewModel> Requests
		{
			get => _requests;
			set => Set(() => Requests, ref _requests, value);
		}

		private PendingJobResponseViewModel _selectedRequest;

		public PendingJobResponseViewModel SelectedRequest
		{
			get => _selectedRequest;
			set
			{
				// Set returns true only when the value actually changes, so selecting the same
				// request again does not re-raise command state.
				if (Set(() => SelectedRequest, ref _selectedRequest, value))
				{
					OnSelectedRequestChanged();
				}
			}
		}

		private string _header;
		public string Header
		{
			get => _header;
			set => Set(() => Header, ref _header, value);
		}

		#endregion

		#region Commands

		private RelayCommand _viewCommand;
		/// <summary>
		/// Commands are created lazily, which is why RaiseCommandChanges and Cleanup check each
		/// backing field for null.
		/// </summary>
		public RelayCommand ViewCommand => _viewCommand ?? (_viewCommand = new RelayCommand(View, CanView));

		private RelayCommand _approveRejectRequestCommand;

		public RelayCommand ApproveRejectRequestCommand =>
			_approveRejectRequestCommand ??
			(_approveRejectRequestCommand = new RelayCommand(ApproveRejectRequest, CanApproveRejectRequest));

		private RelayCommand<VGridView> _exportToExcelCommand;

		public RelayCommand<VGridView> ExportToExcelCommand =>
			_exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand<VGridView>(ExportToExcel, CanExportToExcel));
		
		#endregion 
		/// <summary>
		/// Assigned by whoever hosts this tab. It is invoked only after approve/reject opens the
		/// add/edit job screen for a request without a RequestId.
		/// </summary>
		public Action CloseAction;

		public PendingJobsTabViewModel(INavigationContext context, UserMenuItem selectedVessel) : base(context,
			"PENDING REQUESTS", true)
		{
			// Stored before GetVesselId runs on the next line, because GetVesselId falls back to
			// this field.
			_selectedVessel = selectedVessel;
			HasVesselName = string.IsNullOrWhiteSpace(GetVesselId());
		}

		/// <summary>
		/// Parameterless constructor for the designer; it adds one sample row only when
		/// IsInDesignMode is true.
		/// </summary>
		public PendingJobsTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "PENDING REQUESTS", false)
		{
			if (IsInDesignMode)
			{
				Requests = new SpecialisedObservableCollection<PendingJobResponseViewModel>(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
				Requests.Add(new PendingJobResponseViewModel(
					new PendingJobResponse()
					{
						ApproverComment = "Comment is clear",
						RequestorComment = "Comment is not clear",
						JobName = "Keyboard Maintenance",
						RequestedOn = DateTime.Now,
						RequstedBy = "DOE, ALEX",
						VesselName = "Ocean Pearl",
						Status = "Pending"
					}, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
			}
		}

		/// <summary>
		/// Order matters: existing items are cleaned up and removed, the collection is created if
		/// missing, then loading starts. The load is not awaited, so Refresh returns before any
		/// rows arrive.
		/// </summary>
		public override void Refresh(object parameter)
		{
			ClearRequests();
			InitialiseRequests();
			_ = GetPendingRequests();
		}

		#region Commands & Help Methods

		private List<MenuItem> InitialiseContextMenu()
		{
			var menuItems = new List<MenuItem>()
			{
				new MenuItem
				{
					Label = "View Process Request",
					Command = ApproveRejectRequestCommand,
					Icon = new ResourceIcon("ViewGeometry"),
				}
			};

			return menuItems;
		}

		#region Get Pending Requests

		/// <summary>
		/// Example: Refresh A sets the version to 1 and awaits added jobs; Refresh B sets it to 2.
		/// A's GetAddedJobs then discards its rows, and A returns at the check below without
		/// fetching edited jobs.
		/// </summary>
		private async Task GetPendingRequests()
		{
			var version = ++_loadVersion;
			await GetAddedJobs();
			if (version != _loadVersion)
			{
				return;
			}
			await GetEditedJobs();
			// Runs after both fetches because export availability depends on Requests having
			// items.
			RaiseCommandChanges();
		}

		/// <summary>
		/// Pages through the pending work-order update list and appends every page collected to
		/// Requests in one AddRange.
		/// </summary>
		private async Task GetEditedJobs()
		{
			AddIsBusy();
			var version = _loadVersion;
			var response = new List<PendingJobResponse>();
			PendingJobRequest request = GetRequestParameter();
			// Replaces the current cancellation token with a fresh one, which every page request
			// of this fetch then shares.
			ReleaseCurrentCancelationToken();
			var token = CreateCurrentCancelationToken();
			// A null totalPages means the page count is not known yet, so the loop always requests
			// at least page 1.
			int? totalPages = default;
			int pageNumber = 1;

			try
			{
				if (request != null)
				{
					// Example: if page 1 reports TotalPages = 3, pages 1, 2 and 3 are requested
					// and the loop ends when pageNumber reaches 4. It also stops as soon as the
					// token is cancelled.
					while ((!totalPages.HasValue || pageNumber <= totalPages) && !token.IsCancellationRequested)
					{
						request.PageNumber = pageNumber;
						request.PageSize = 2000;
						var result = await VMService
							.DataService
							.SSMarinePMSJobAPI
							.GetWorkOrderUpdatePendingList(request, token);
						if (result != null && result.Result != null)
						{
							response.AddRange(result.Result);
							if (!totalPages.HasValue)
							{
								// Only the first successful page sets the total; later pages'
								// TotalPages values are ignored.
								totalPages = result.TotalPages;
							}
						}
						else {
							// A null response or a null Result sets the total to 0. After the
							// increment below, pageNumber exceeds it and the loop ends.
							totalPages = 0;
						}
						pageNumber++;
					}
				}
			}
			catch (OperationCanceledException)
			{

			}
			finally
			{
				// Placed in finally so the busy count taken by AddIsBusy is returned even when an
				// exception other than cancellation leaves the method.
				RemoveIsBusy();
			}

			// Rows collected before a cancellation are still added, because the catch only stops
			// the paging loop, unless a newer refresh has started since.
			if (version == _loadVersion && response != null && response.Any())
			{
				// Each row is wrapped with this tab's NavigationContext and appended after the
				// rows already added by GetAddedJobs.
				Requests.AddRange(response.Select(req => new PendingJobResponseViewModel(req, NavigationContext)));
			}
		}

		/// <summary>
		/// Fetches the pending job request list in a single call without paging, and appends it
		/// only if it is still the current load.
		/// </summary>
		private async Task GetAddedJobs()
		{
			AddIsBusy();
			var version = _loadVersion;
			List<PendingJobResponse> requests = null;
			PendingJobRequest requestParameter = GetRequestParameter();
			// Each fetch creates its own token, so GetEditedJobs later replaces the one used here.
			ReleaseCurrentCancelationToken();
			var token = CreateCurrentCancelationToken();

			try
			{
				if (requestParameter != null)
				{
					requests = await VMService
						.DataService
						.SSMarinePMSJobAPI
						.GetPendingJobRequestList(requestParameter, token);
				}
			}
			catch (OperationCanceledException)
			{

			}
			finally
			{
				RemoveIsBusy();
			}

			// Rows are dropped when a newer load has started or when the call returned nothing,
			// including after a cancellation.
			if (version == _loadVersion && requests != null && requests.Any())
			{
				Requests.AddRange(requests.Select(req => new PendingJobResponseViewModel(req, NavigationContext)));
			}
		}

		private void InitialiseRequests()
		{
			if (_requests == null)
			{
				// Assigned through the property so the view is notified the first time the
				// collection appears.
				Requests = new SpecialisedObservableCollection<PendingJobResponseViewModel>(NavigationContext);
			}
		}

		private void ClearRequests()
		{
			if (_requests != null)
			{
				// Items are cleaned up before Clear removes them, and the collection instance
				// itself is kept.
				_requests.CleanupItems();
				_requests.Clear();
			}
		}

		private void OnSelectedRequestChanged()
		{
			RaiseCommandChanges();
		}

		private void RaiseCommandChanges()
		{
			// Each command is touched only if it has already been created through its lazy
			// property.
			if (_approveRejectRequestCommand != null)
			{
				_approveRejectRequestCommand.RaiseCanExecuteChanged();
			}

			if (_viewCommand != null)
			{
				_viewCommand.RaiseCanExecuteChanged();
			}

			if (_exportToExcelCommand != null)
			{
				_exportToExcelCommand.RaiseCanExecuteChanged();
			}
		}
		/// <summary>
		/// Builds a new request object on every call. It is always marked as pending, and VesselId
		/// may be null when no vessel resolves.
		/// </summary>
		private PendingJobRequest GetRequestParameter()
		{
			return new PendingJobRequest()
			{
				IsPendingRequest = true,
				VesselId = GetVesselId()
			};
		}

		private string GetVesselId()
		{
			// The vessel view's own vessel id takes precedence. Otherwise the constructor's vessel
			// is used, and the result is null if neither is set.
			if (IsVesselView
				&& VMService.ModuleService.VesselDetails != null
				&& !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
			{
				return VMService.ModuleService.VesselDetails.VesselId;
			}
			return _selectedVessel?.Identifier;
		}

		#endregion

        #region Approve/Reject Process Request

        private bool CanApproveRejectRequest()
        {
            return _selectedRequest != null;
        }

        /// <summary>
        /// Picks one of three paths. A delete-work-order request opens the delete screen, editable
        /// only while its status is Pending. Any other request with a RequestId opens the
        /// process-request screen. Otherwise the add/edit job screen opens and this tab is then
        /// asked to close.
        /// </summary>
        private void ApproveRejectRequest()
        {
            if (_selectedRequest != null)
            {
				// The request's SourceTypeId is compared against the key value that EnumsHelper
				// gives for the enum member; a blank id falls through to the other branches.
				if(!string.IsNullOrWhiteSpace(_selectedRequest.SourceTypeId) && _selectedRequest.SourceTypeId == EnumsHelper.GetKeyValue(PMSRequestType.DeleteWorkOrder))
				{
                    var pmsNavigationParameter = new  PMSNavigationParameter
                    {
                        VesselId = _selectedRequest.VesselId,
                        ParentId = ID,
                        WorkOrderId = _selectedRequest.SourceId,
                        ComponentId = _selectedRequest.ComponentId,
                        RequestId = _selectedRequest.RequestId
                    };
                    if(!string.IsNullOrWhiteSpace(_selectedRequest.StatusId) && _selectedRequest.StatusId ==  EnumsHelper.GetKeyValue(PMSRequestStatus.Pending))
					{
                        // Only a Pending status opens the delete screen editable; any other or
                        // missing status opens it read-only.
                        pmsNavigationParameter.IsInViewMode = false;
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateToProcessDeleteWorkOrder(NavigationContext, pmsNavigationParameter);
                    }
					else
					{
                        pmsNavigationParameter.IsInViewMode = true;
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateToProcessDeleteWorkOrder(NavigationContext, pmsNavigationParameter);
                    }
                }
                else
				{
                    if (!string.IsNullOrWhiteSpace(_selectedRequest.RequestId))
                    {
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateProcessRequest(NavigationContext, GetParameters());
                    }
                    else
				    {
                        // Same call as in View except for the eleventh argument, which is true
                        // here and false there.
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddEditJob(_selectedRequest.VesselName,
                            _selectedRequest.VesselId, _selectedRequest.JobId, null, ID, false, true, NavigationContext, false, true, true, false);
                        // Only this branch closes the tab; the other two navigations leave it
                        // open.
                        RaiseCloseAction();
                    }
                }
			}
		}

		/// <summary>
		/// Callers must ensure _selectedRequest is not null, since its members are read directly.
		/// </summary>
		private Dictionary<string, object> GetParameters()
		{
			var parameter = new Dictionary<string,object>()
			{
				{ "VesselId" ,_selectedRequest.VesselId },
				{ "ParentId" ,ID },
                { "IsInViewMode" , !(VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "D9885A05-70CD-411E-BD2D-5FBAF977A0D5").Permission) },
				{ "SelectedRequest" ,_selectedRequest },
				{ "IsInHistoryMode" ,false },
				{ "JobId" ,_selectedRequest.JobId },
            };

			return parameter;
		}

		#endregion

        #region Export

        /// <summary>
        /// Export needs a grid and at least one loaded request; RaiseCommandChanges re-evaluates
        /// this after loading.
        /// </summary>
        private bool CanExportToExcel(VGridView dataGrid)
        {
            return dataGrid != null && Requests != null && Requests.Any();
        }

        private void ExportToExcel(VGridView dataGrid)
        {
			// The culture is switched before the file name and workbook are built, so date text
			// and cell values use the grid's language.
			SetCulture(dataGrid);
            var formatProvider = new XlsxFormatProvider();
            var saveFileDialog = new System.Windows.Forms.SaveFileDialog
            {
                FileName = string.Format("Job Request Export_{0} {1}-{2}-{3}",
                    DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour,
                    DateTime.Now.Minute, DateTime.Now.Second),
                Filter = $" Excel Files|*{formatProvider.SupportedExtensions.First()}"
            };

            // Any result other than Cancel is treated as confirmation and the chosen file is
            // written.
            if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
            {
                using (var stream = saveFileDialog.OpenFile())
                {
                    var document = CreateWorkbook(dataGrid);
                    formatProvider.Export(document, stream);
                }
            }
            else
            {
                // Clearing the name on cancel makes the check below skip the success alert and the
                // file start.
                saveFileDialog.FileName = string.Empty;
            }
			RestoreCulture(dataGrid);

			if (saveFileDialog != null && !string.IsNullOrEmpty(saveFileDialog.FileName))
			{
				VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported succesfully");
				// Starts the saved file only after a successful save, since a cancelled dialog has
				// an empty FileName.
				Process.Start(saveFileDialog.FileName);
			}
		}

		/// <summary>
		/// Switches only when the grid respects its localization language and that culture's name
		/// differs, ignoring case; otherwise _cultureToRestore stays null and RestoreCulture does
		/// nothing.
		/// </summary>
		private void SetCulture(VGridView dataGrid)
		{
			if (dataGrid.IsLocalizationLanguageRespected)
			{
				var cultureInfo = dataGrid.Language.GetSpecificCulture();
				if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, cultureInfo.Name, StringComparison.OrdinalIgnoreCase))
				{
					_cultureToRestore = Thread.CurrentThread.CurrentCulture;
					Thread.CurrentThread.CurrentCulture = cultureInfo;
				}
			}
		}

		private void RestoreCulture(VGridView dataGrid)
		{
			if (_cultureToRestore != null)
			{
				Thread.CurrentThread.CurrentCulture = _cultureToRestore;
				_cultureToRestore = null;
			}
		}

		/// <summary>
		/// Row layout is zero-based: the title block sits in rows 4 and 5. With column headers
		/// shown, group headers go in row 7, column headers in row 8 and data from row 9; without
		/// them, data starts at row 7.
		/// </summary>
		private Workbook CreateWorkbook(VGridView grid)
        {
            var workbook = new Workbook();
            var worksheet = workbook.Worksheets.Add();
            // Turns off undo history, so the many cell edits below are not recorded.
            workbook.History.IsEnabled = false;

            IList<GridViewBoundColumnBase> columns =
                grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).Where(c => c.Header.ToString() != "Specifics").ToList();

            worksheet = worksheet.AddImageHeader(columns.Count);

			worksheet = worksheet.SetWidthOfColumns(grid.GroupDescriptors.Count, columns);
			worksheet = worksheet.SetFormatForColumn(columns);

			var rowIndex = 4;
            SetHeader(worksheet);
            rowIndex = 7;
            if (grid.ShowColumnHeaders == true)
            {
                AddGroupHeaderRow(workbook, worksheet, rowIndex, 2, GetGroupHeaderDetails(grid, columns));
                rowIndex = 8;
                AddHeaderRow(workbook, worksheet, rowIndex, columns);
                rowIndex = 9;
            }

            AddDataRows(workbook, worksheet, rowIndex, 0, grid.Items, columns);
            return workbook;
        }

        /// <summary>
        /// Writes each group as one merged cell spanning its column count, placing groups side by
        /// side. Example: starting at column 2 with groups A (3 columns) and B (2 columns), A
        /// merges columns 2–4 and B merges 5–6.
        /// </summary>
        void AddGroupHeaderRow(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex,
            Dictionary<string, Tuple<string, int>> groups)
        {
            if (groups != null && groups.Count > 0)
            {
                worksheet.Rows[startRowIndex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));
                CellIndex startCell, endCell;
                CellStyle groupHeaderRowStyle;
                // Reuses the style by name if it already exists; AddHeaderRow shares the same
                // name, so both rows get one style.
                if (!workbook.Styles.Contains("GridHeaderRowStyle"))
                {
                    groupHeaderRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
                }
                else
                {
                    groupHeaderRowStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
                }

				groupHeaderRowStyle = groupHeaderRowStyle.SetGridHeaderRowStyle();

				// Adds thin black left and right borders to the shared style, separating adjacent
				// group cells.
				var border = new CellBorder(CellBorderStyle.Thin, new ThemableColor(Color.FromArgb(255, 0, 0, 0)));
                groupHeaderRowStyle.LeftBorder = border;
                groupHeaderRowStyle.RightBorder = border;

                foreach (var groupHeader in groups)
                {
                    startCell = new CellIndex(startRowIndex, startColumnIndex);
                    endCell = new CellIndex(startRowIndex, startColumnIndex += (groupHeader.Value.Item2 - 1));
                    worksheet.Cells[startCell, endCell].SetValue(groupHeader.Value.Item1);
                    worksheet.Cells[startCell, endCell].SetStyleName("GridHeaderRowStyle");
                    worksheet.Cells[startCell, endCell].SetFontSize(PointToPixelConverter(11d));
                    worksheet.Cells[startCell, endCell].Merge();
                    ++startColumnIndex;
                }
            }
        }

        /// <summary>
        /// Returns null when the grid has no column groups. Otherwise it maps each non-blank
        /// ColumnGroupName among the given columns to that group's header text and its column
        /// count. A column naming a group missing from grid.ColumnGroups makes the header lookup
        /// throw.
        /// </summary>
        Dictionary<string, Tuple<string, int>> GetGroupHeaderDetails(VGridView grid, IList<GridViewBoundColumnBase> columns)
        {
            Dictionary<string, Tuple<string, int>> columnGroups = null;
            if (grid.ColumnGroups != null && grid.ColumnGroups.Count > 0)
            {
                var headerByGroupName = grid.ColumnGroups.ToDictionary(obj => obj.Name, obj => obj.Header);

                columnGroups = columns.GroupBy(obj => obj.ColumnGroupName)
                    .Where(obj => !string.IsNullOrWhiteSpace(obj.Key))
                    .ToDictionary(obj => obj.Key, obj => new Tuple<string, int>(headerByGroupName[obj.Key].ToString(), obj.ToList().Count));
            }

            return columnGroups;
        }

        /// <summary>
        /// Writes one header cell per column, starting at column 0. A TextBlock header contributes
        /// its Text; any other header contributes its ToString value.
        /// </summary>
        void AddHeaderRow(Workbook workbook, Worksheet worksheet, int rowindex, IList<GridViewBoundColumnBase> columns)
        {
            var columnIndex = 0;

            worksheet.Rows[rowindex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));
            CellStyle gridHeaderRowStyle;
            if (!workbook.Styles.Contains("GridHeaderRowStyle"))
            {
                gridHeaderRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            }
            else
            {
                gridHeaderRowStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
            }

			gridHeaderRowStyle = gridHeaderRowStyle.SetGridHeaderRowStyle();
			
            for (int i = 0; i < columns.Count; i++)
            {
                if (columns[i].Header is TextBlock)
                {
                    worksheet.Cells[rowindex, columnIndex + i].SetValue((columns[i].Header as TextBlock).Text);
                }
                else
                {
                    worksheet.Cells[rowindex, columnIndex + i].SetValue((columns[i].Header).ToString());
                }

                worksheet.Cells[rowindex, columnIndex + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Writes each item's value per column as a string. Because ToString uses the current
        /// culture, dates and numbers follow the culture set by SetCulture.
        /// </summary>
        void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            var gridDataRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);

			gridDataRowStyle = gridDataRowStyle.SetGridDataRowStyle();

            for (int rowindex = 0; rowindex < items.Count; rowindex++)
            {
                if (rowindex == 0)
                {
                    worksheet.Rows[rowindex].SetHeight(new RowHeight(PointToPixelConverter(40), true));
                }
                else
                {
                    worksheet.Rows[rowindex].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                }

                for (int colindex = 0; colindex < columns.Count; colindex++)
                {
                    var cellValue = (columns[colindex].GetValueForItem(items[rowindex]));
                    var currentRowIndex = startRowIndex + rowindex;
                    var currentColumnIndex = startColumnIndex + colindex;

                    // Null or whitespace values leave the cell empty and unstyled.
                    if (cellValue != null && !string.IsNullOrWhiteSpace(cellValue.ToString()))
					{
                        worksheet.Cells[currentRowIndex, currentColumnIndex].SetValue((cellValue.ToString()));
                        worksheet.Cells[currentRowIndex, currentColumnIndex].SetStyleName("GridDataRowStyle");
                    }
                }
            }
        }

        /// <summary>
        /// Sets fixed heights for rows 4 to 8. It then merges columns A to C in rows 4 and 5 to
        /// hold the Header text and the request count.
        /// </summary>
        private void SetHeader(Worksheet worksheet)
        {
            worksheet.Rows[4].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[5].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[6].SetHeight(new RowHeight(PointToPixelConverter(15), true));
            worksheet.Rows[7].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[8].SetHeight(new RowHeight(PointToPixelConverter(35.5), true));

			worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].Merge();
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetIsBold(true);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetFontSize(PointToPixelConverter(13));
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetValue(_header);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].Merge();
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetIsBold(true);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetFontSize(PointToPixelConverter(13));
            // Example: with 12 loaded requests this reads "Job Request (12)"; a null collection
            // gives 0.
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetValue($"Job Request ({(this.Requests!=null ? Convert.ToString(Requests.Count()) : Convert.ToString(0))})");
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
        }

        /// <summary>
        /// Converts points to pixels at 0.75 points per pixel. For example, 30.75 pt gives 41 px
        /// and 15 pt gives 20 px.
        /// </summary>
        double PointToPixelConverter(double point)
        {
            return point / 0.75;
        }

        #endregion

        #region View Process Request

        private bool CanView()
        {
            return _selectedRequest != null;
        }

        /// <summary>
        /// Follows the same three-way choice as ApproveRejectRequest. The add/edit job call differs
        /// only in its eleventh argument, and this path never closes the tab.
        /// </summary>
        private void View()
        {
            if (_selectedRequest != null)
            {
                if (!string.IsNullOrWhiteSpace(_selectedRequest.SourceTypeId) && _selectedRequest.SourceTypeId == EnumsHelper.GetKeyValue(PMSRequestType.DeleteWorkOrder))
				{
                    var pmsNavigationParameter = new PMSNavigationParameter
                    {
                        VesselId = _selectedRequest.VesselId,
                        ParentId = ID,
                        WorkOrderId = _selectedRequest.SourceId,
                        ComponentId = _selectedRequest.ComponentId,
                        RequestId = _selectedRequest.RequestId
                    };
                    if (!string.IsNullOrWhiteSpace(_selectedRequest.StatusId) && _selectedRequest.StatusId == EnumsHelper.GetKeyValue(PMSRequestStatus.Pending))
                    {
                        pmsNavigationParameter.IsInViewMode = false;
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateToProcessDeleteWorkOrder(NavigationContext, pmsNavigationParameter);
                    }
                    else
                    {
                        pmsNavigationParameter.IsInViewMode = true;
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateToProcessDeleteWorkOrder(NavigationContext, pmsNavigationParameter);
                    }
                }
                else
				{
                    if (!string.IsNullOrWhiteSpace(_selectedRequest.RequestId))
                    {
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateProcessRequest(NavigationContext,
                            GetParameters());
                    }
                    else
                    {
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddEditJob(_selectedRequest.VesselName,
                            _selectedRequest.VesselId, _selectedRequest.JobId, null, ID, false, true, NavigationContext, false, true, false, false);
                    }
                }
            }
        }

        private UserMenuItem GetSelectedVessel()
        {
            if (_selectedRequest != null)
            {
                return new UserMenuItem
                {
                    DisplayText = _selectedRequest.VesselName,
                    Identifier = _selectedRequest.VesselId,
                    UserMenuItemType = UserMenuItemType.Vessel
                };
            }

            return null;
        }

        #endregion
        #region Close View
        /// <summary>
        /// Does nothing when no close handler has been assigned.
        /// </summary>
        void RaiseCloseAction()
        {
            if (CloseAction != null)
            {
                CloseAction();
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Releases the collection and the selected request, cleans up each context menu item, and
        /// drops the commands, the vessel and the close handler before base cleanup. Fields are set
        /// directly, so no property change notifications are raised.
        /// </summary>
        public override void Cleanup()
        {
            if (_requests != null)
            {
                _requests.Cleanup();
                _requests = null;
            }

            if (_selectedRequest != null)
			{
                _selectedRequest.Cleanup();
                _selectedRequest = null;
            }

            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }

            if (_contextMenu != null)
			{
                if(_contextMenu.Any())
				{
                    _contextMenu.ForEach(item => item.Cleanup());
                }
                _contextMenu.Clear();
                _contextMenu = null;
            }

            _viewCommand = null;
            if (_approveRejectRequestCommand != null)
            {
                _approveRejectRequestCommand = null;
            }

			if (_exportToExcelCommand != null)
			{
                _exportToExcelCommand = null;
            }

            if (_cultureToRestore != null)
            {
                _cultureToRestore = null;
            }
            CloseAction = null;

            base.Cleanup();
        }
    }
}

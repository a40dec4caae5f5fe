/*
 * Backs a side list of EU MRV records for one vessel within a date range, and the commands that
 * act on the selected record. The vessel comes from the Refresh parameter or the side filter, and
 * the range from StartDate and EndDate. GetItems sends both to VesselEUMRVService page by page,
 * wraps each row and picks the selection when the last page arrives. Each command is gated by a
 * module security key and, for most, by the selection or vessel. RaiseCommandChange re-queries
 * them whenever either changes. Messenger registrations made in the constructor are undone in
 * Cleanup, which must run before the instance is dropped.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using DefaultNavContext = EvraTo.Framework.Common.Services.Default.NavigationContext;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV
{
	public class EumrvDetailsItemsViewModel : SideListViewModel<EumrvDetailSearchResponseViewModel>
	{
		#region Members
		/// <summary>
		/// Vessel whose records are listed. It is read by the search, add, edit, export, print and
		/// monitoring-plan paths, and Add stays disabled while it is blank.
		/// </summary>
		private string _vesselId;
		/// <summary>
		/// Record id received through the refresh message. GetItems uses it to choose which row to
		/// select, and nothing here clears it, so later reloads keep looking for the same id.
		/// </summary>
		private string _evhId;
		/// <summary>
		/// Display name of the vessel, used only to build export file names.
		/// </summary>
		private string _vesselName;
		/// <summary>
		/// Holds a progress indicator only while a report export is running; CreateProgess and
		/// CleanupProgess manage it.
		/// </summary>
		private ProgressIndicator _progress;
		private SideFilterViewModel _sideFilter;
		private DateTime? _startDate;
		private DateTime? _endDate;
		private MenuItem _otherActions;
		private bool _isVesselSelected;
        private MenuItem _reportActions;
        private MenuItem _reports;

        private RelayCommand _monitoringPlanCommand;
        private RelayCommand _eumrvCommand;
        private RelayCommand _addEumrvCommand;
        private RelayCommand _editEumrvCommand;
        private RelayCommand _deleteEumrvCommand;
        private RelayCommand _exportToXMLCommand;
        private RelayCommand _printEumrvEmissonReportCommand;
        #endregion

        #region Properties
        public ProgressIndicator Progress
		{
			get => _progress;
            set => Set(() => Progress, ref _progress, value);
        }

		public SideFilterViewModel SideFilter
		{
			get => _sideFilter;
			set => Set(() => SideFilter, ref _sideFilter, value);
		}

		public DateTime? StartDate
		{
			get => _startDate;
			set
			{
				// Set returns true only when the value actually changes, so assigning the same
				// date again does not trigger a reload.
				if (Set(() => StartDate, ref _startDate, value))
				{
					OnStartDateChanged();
				}
			}
		}

		public DateTime? EndDate
		{
			get => _endDate;
			set
			{
				if (Set(() => EndDate, ref _endDate, value))
				{
					OnEndDateChanged();
				}
			}
		}
		/// <summary>
		/// The menu is built on first read and then cached; Cleanup clears the cache.
		/// </summary>
		public MenuItem OtherActions => _otherActions ?? (_otherActions = GetOtherActions());

		public bool IsVesselSelected
		{
			get => _isVesselSelected;
			set => Set(() => IsVesselSelected, ref _isVesselSelected, value);
		}

        public MenuItem ReportActions => _reportActions ?? (_reportActions = GetActions());

        public MenuItem Reports => _reports ?? (_reports = GetReportsList());

        #endregion

        #region Commands
        public RelayCommand MonitoringPlanCommand
		{
			get { return _monitoringPlanCommand ?? (_monitoringPlanCommand = new RelayCommand(MonitoringPlan, CanMonitoringPlan)); }
		}
		public RelayCommand EumrvCommand
		{
			get { return _eumrvCommand ?? (_eumrvCommand = new RelayCommand(OpenVesselDetailsDialog, CanOpenVesselDetailsDialog)); }
		}

		public RelayCommand AddEumrvCommand
		{
			get { return _addEumrvCommand ?? (_addEumrvCommand = new RelayCommand(AddEumrv, CanAddEumrv)); }
		}
		public RelayCommand EditEumrvCommand
		{
			get { return _editEumrvCommand ?? (_editEumrvCommand = new RelayCommand(EditEumrv, CanEditEumrv)); }
		}
		public RelayCommand DeleteEumrvCommand
		{
			get { return _deleteEumrvCommand ?? (_deleteEumrvCommand = new RelayCommand(DeleteEUMRV, CanDeleteEumrv)); }
		}

        public RelayCommand ExportToXMLCommand
		{
			get { return _exportToXMLCommand ?? (_exportToXMLCommand = new RelayCommand(ExportToXML, CanExportToXML)); }
		}

		public RelayCommand PrintEumrvEmissonReportCommand
		{
			get { return _printEumrvEmissonReportCommand ?? (_printEumrvEmissonReportCommand = new RelayCommand(PrintEumrvEmissonReport, CanPrintEumrvEmissonReport)); }
		}
		#endregion

		#region Constructors

		public EumrvDetailsItemsViewModel(INavigationContext context) : base(context, "EU MRV")
		{
			// The default range ends at the current time and starts exactly one year earlier, e.g.
			// an EndDate of now gives a StartDate of now minus one year.
			_endDate = DateTime.Now;
			_startDate = _endDate.Value.AddYears(-1);

			// The message tokens here must match the ones in Cleanup, or the Messenger keeps a
			// reference to this instance after it is closed.
			Messenger.Default.Register<string>(this, "RefreshEumrvBrowsePage", OnRefreshEumrvBrowsePage);
			Messenger.Default.Register<EumrvNavParameter>(this, "OpenVoyageDetailsDialog", OpenVoyageDetailsDialog);
		}

		public EumrvDetailsItemsViewModel() : base(DefaultNavContext.DesignContext(), "EU MRV")
		{
			// The parameterless constructor uses a design context and only fills in one sample row
			// when running inside a designer.
			if (IsInDesignMode)
			{
				Add(new EumrvDetailSearchResponseViewModel(new EumrvDetailSearchResponse { FromDate = DateTime.Now.AddMonths(-2), ToDate = DateTime.Now, Originator = "Test Originator" }, DefaultNavContext.DesignContext()));
				SelectedItem = Items.FirstOrDefault();
			}
		}
		#endregion

		#region Actions
		/// <summary>
		/// Supplies the base list's action bar; each item is bound to a command whose CanExecute
		/// decides whether it is enabled.
		/// </summary>
		protected override MenuItem CreateActions()
		{
			MenuItem newActions = new MenuItem();
			MenuItem addEumrvAction = new MenuItem("Add", "Add", "PlusGeometry", AddEumrvCommand)
            {
                DisplaySize = DisplaySize.AllowStar
            };

            MenuItem editEumrvAction = new MenuItem("Edit", "Edit", "EditGeometry", EditEumrvCommand)
            {
                DisplaySize = DisplaySize.AllowStar
            };

            MenuItem deleteEumrvAction = new MenuItem("Delete", "Delete", "DeleteGeometry", DeleteEumrvCommand)
            {
                DisplaySize = DisplaySize.AllowStar
            };
            newActions.Items.Add(addEumrvAction);
			newActions.Items.Add(editEumrvAction);
			newActions.Items.Add(deleteEumrvAction);

			return newActions;
		}
		#endregion

		#region Overrides
		protected override void OnSelectedItemChanged()
		{
            // Edit, delete, export and print depend on SelectedItem, so their enabled state is
            // re-evaluated on every selection change.
            RaiseCommandChange();
            base.OnSelectedItemChanged();
		}

		public override void Refresh(object parameter)
		{
			// Only a UserMenuItem parameter changes the vessel; any other parameter reloads with
			// the current vessel and dates.
			if (parameter is UserMenuItem vessel)
            {
                _vesselId = vessel.Identifier;
                _vesselName = vessel.DisplayText;
			}

			// The side filter is created once, on the first refresh, and reused afterwards.
			InitialiseSideFilter();
			base.Refresh(parameter);
		}

		protected override async Task<ScrollResult<List<EumrvDetailSearchResponseViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
		{
			AddIsBusy();
			EumrvDetailSearchRequest serviceRequest = new EumrvDetailSearchRequest();
			PagedResponse<List<EumrvDetailSearchResponse>> response = null;
			serviceRequest.VesselId = _vesselId;
			// A cleared date falls back to the current time, so clearing both dates searches a
			// zero-length range at now.
			serviceRequest.FromDate = _startDate ?? DateTime.Now;
			serviceRequest.ToDate = _endDate ?? DateTime.Now;
			try
			{
				response = await VMService.DataService.VesselEUMRVService
					.GetEUMRVDetailSearch(new CorePagedRequest<EumrvDetailSearchRequest>(request, serviceRequest), token);
			}
			catch (OperationCanceledException)
			{
				//eat
			}
			finally
			{
				RemoveIsBusy();
			}

			if (response != null && response.Result != null && response.Result.Any())
			{
				var data = response.Result.Select(x => new EumrvDetailSearchResponseViewModel(x, NavigationContext)).ToList();
				// The selection is set only when the final page is returned. For example, with
				// TotalPages 3 nothing is selected on pages 1 and 2, and on page 3 it is. Rows
				// already held in Items take priority over this page's rows.
				if (response.TotalPages == response.PageNumber && data != null)
				{
					if (!string.IsNullOrWhiteSpace(_evhId))
					{
						// With a remembered id, FirstOrDefault yields null when no loaded row
						// matches, so the selection is cleared rather than moved to another row.
						SelectedItem = Items != null && Items.Any() ? Items.FirstOrDefault(x => x.EvhId == _evhId) : data.FirstOrDefault(x => x.EvhId == _evhId);
					}
					else
                    {
						SelectedItem = Items != null && Items.Any() ? Items.FirstOrDefault() : data.FirstOrDefault();
					}
				}
				return new ScrollResult<List<EumrvDetailSearchResponseViewModel>>(data, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
			}
			// Returned for a null response, a null result list or an empty page alike.
			return ScrollResult<List<EumrvDetailSearchResponseViewModel>>.EmptyResult();
		}
		#endregion

		#region MonitoringPlan
		private bool CanMonitoringPlan()
		{
			ControlPermission key = VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "C681BF56-208D-4B39-97A6-17A94CEB69B6");
			// The monitoring plan depends on permission alone and not on selection, so
			// RaiseCommandChange does not refresh this command.
			return key.Permission;
		}
		private void MonitoringPlan()
		{	
			VMService.ModuleNavigationService.EnvironmentalManagement.NavigateMonitoringPlanView(_vesselId);
		}
		#endregion

		#region Remove eumrv
		private bool CanDeleteEumrv()
		{
			ControlPermission key = VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "08AEACC7-EEB0-4053-9EB0-7C53A7D65BB4");
			return key.Permission && SelectedItem != null;
		}

		private void DeleteEUMRV()
		{
			VMService.DialogService.Confirm("Do you really want to delete the selected EU MRV?",
				obj =>
				{
                    // The confirm callback receives a nullable bool; only an explicit true
                    // deletes, while false or null (dismissed) does nothing.
                    if (obj.HasValue && obj.Value)
                    {
						// The task is discarded; busy state and the result dialog are handled
						// inside DeleteEUMRVAsync.
						var _ = DeleteEUMRVAsync();
					}
				}
			);
		}

		private async Task DeleteEUMRVAsync()
		{
			AddIsBusy();
			ReleaseCurrentCancelationToken();
			CancellationToken token = CreateCurrentCancelationToken();
			UpdateResponse<bool> result = null;
			try
			{
				// SelectedItem is read when the call is made; CanDeleteEumrv has required it to be
				// non-null for the command to run.
				result = await VMService.DataService.VesselEUMRVService.DeleteEUMRVReport(SelectedItem.EvhId, token);
			}
			catch (OperationCanceledException)
			{
				//eat
			}
			finally
			{
                RemoveIsBusy();
			}

			// Nothing is shown when the call was cancelled or the service reports false.
			if (result != null && result.Result)
			{
				VMService.DialogService.AlertOnUI(MessageType.Information, "EU MRV deleted successfully.");
				// Reloads the list so the deleted record disappears; _evhId is unchanged and still
				// drives the selection afterwards.
				Refresh();
			}
		}
		#endregion

		#region Edit eumrv
		private void EditEumrv()
		{
			// Edit reuses the voyage-generation view, passing the record id and its date range
			// taken from the current selection.
			VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToGenerateVoyageNavigationView(NavigationContext,
				new EumrvNavParameter() { VesselId = _vesselId, EvhId = SelectedItem.EvhId, FromDate = SelectedItem.FromDate, ToDate = SelectedItem.ToDate });
		}
		private bool CanEditEumrv()
		{
			ControlPermission key = VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "6A4CFC43-C144-490E-AC73-4FB939FB3895");
			return key.Permission && SelectedItem != null;
		}
		#endregion

		#region Command
		/// <summary>
		/// Only commands already created are notified; a command built later evaluates CanExecute
		/// when it is first bound.
		/// </summary>
		private void RaiseCommandChange()
        {
            if (_addEumrvCommand != null)
            {
                _addEumrvCommand.RaiseCanExecuteChanged();
            }

            if (_editEumrvCommand != null)
            {
                _editEumrvCommand.RaiseCanExecuteChanged();
            }

            if (_deleteEumrvCommand != null)
            {
                _deleteEumrvCommand.RaiseCanExecuteChanged();
            }

            if (_exportToXMLCommand != null)
            {
                _exportToXMLCommand.RaiseCanExecuteChanged();
            }
            if (_printEumrvEmissonReportCommand != null)
            {
                _printEumrvEmissonReportCommand.RaiseCanExecuteChanged();
            }
        }
		#endregion

		#region Message Actions

		/// <summary>
		/// Handles the RefreshEumrvBrowsePage message. The payload becomes the record to reselect
		/// after reloading.
		/// </summary>
		private void OnRefreshEumrvBrowsePage(string evhId)
        {
			// The dirty flag is cleared before the reload.
			if (NavigationContext != null && NavigationContext.IsDirty)
			{
				NavigationContext.ClearIsDirty();
			}
			_evhId = evhId;
			Refresh();
		}

		/// <summary>
		/// Handles the OpenVoyageDetailsDialog message by forwarding its parameter unchanged to the
		/// same view the Edit command opens.
		/// </summary>
		private void OpenVoyageDetailsDialog(EumrvNavParameter parameter)
		{
			VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToGenerateVoyageNavigationView(NavigationContext, parameter);
		}

		#endregion

		#region Filters

		private void InitialiseSideFilter()
		{
			if (SideFilter == null)
			{
				SideFilter = new SideFilterViewModel(NavigationContext)
				{
					ApplyFilterAction = OnVesselChanged
				};
				SideFilter.Initialise();
			}
		}

		private void OnVesselChanged()
		{
			// Only a selection of type Vessel is handled; any other menu type just re-queries
			// command states below.
			if (SideFilter != null && SideFilter.SelectedMenuItem != null
					&& SideFilter.SelectedMenuItem.UserMenuItemType.Equals(UserMenuItemType.Vessel))
			{
				SideFilter.IsVesselsOpen = false;
				// Picking the vessel already shown does not reload.
				if (SideFilter.SelectedMenuItem.Identifier != _vesselId)
				{
					// A blank identifier sets IsVesselSelected to false and keeps the previous
					// _vesselId, but the list still reloads.
					IsVesselSelected = !string.IsNullOrWhiteSpace(SideFilter.SelectedMenuItem.Identifier);
					if (IsVesselSelected)
					{
						_vesselId = SideFilter.SelectedMenuItem.Identifier;
						_vesselName = SideFilter.SelectedMenuItem.DisplayText;
					}
					Refresh();
				}
			}
            // Runs on every filter apply, so Add reflects the current _vesselId even when no
            // reload happened.
            RaiseCommandChange();
        }
		#endregion

		private void OnEndDateChanged()
		{
			// The lifted comparison is false when StartDate is null, so a null start is left
			// alone. When the new end is earlier than the start, the start is pulled to the same
			// moment.
			if (_endDate.HasValue && _endDate.Value < StartDate)
			{
				// Writing the field directly rather than the property avoids re-entering
				// OnStartDateChanged, so one date change causes exactly one Refresh.
				_startDate = _endDate;

				RaisePropertyChanged(() => StartDate);
			}
			Refresh();
		}

		private void OnStartDateChanged()
		{
			// Mirror of OnEndDateChanged: a start later than the end drags the end to equal it,
			// and a null EndDate makes the comparison false.
			if (_startDate.HasValue && _startDate.Value > EndDate)
			{
				_endDate = _startDate;

				RaisePropertyChanged(() => EndDate);
			}
			Refresh();
		}
		#region Other OnClicks

		private MenuItem GetOtherActions()
		{
			MenuItem items = new MenuItem();
			// The monitoring-plan command is passed to this MenuItem constructor with an extra
			// null argument, unlike the other menus.
			items.Items.Add(new MenuItem("Monitoring Plan", "Monitoring Plan", "MonitoringPlanGeometry", MonitoringPlanCommand, null)
			{ DisplaySize = DisplaySize.AllowStar });

			return items;
		}

		private void OpenVesselDetailsDialog()
		{
			VMService.ModuleNavigationService.EnvironmentalManagement.NavigateVesselDetails(NavigationContext, _vesselId);
		}
		private bool CanOpenVesselDetailsDialog()
		{
			ControlPermission key =
				VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "AA06E297-4A45-4C95-BD4D-5A7858874F67");
			return key.Permission;
		}

		private bool CanAddEumrv()
		{
			ControlPermission key =
				VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "51E4DD2D-99BC-48F6-8155-6B81465D7A52");
			// Adding needs both permission and a non-blank vessel; no selection is required.
			return key.Permission && !string.IsNullOrWhiteSpace(_vesselId);
		}

		private void AddEumrv()
		{
			// The navigation parameter carries only the vessel id, with no record or dates.
			VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEumrvNavigationView(NavigationContext,
				new EumrvNavParameter() { VesselId = _vesselId });
		}

		private MenuItem GetActions()
		{
			MenuItem newActions = new MenuItem();
			MenuItem exportToXMLAction = new MenuItem("Export to XML", "Export to XML", "ExportGeometry", ExportToXMLCommand)
            {
                DisplaySize = DisplaySize.AllowStar
            };
			newActions.Items.Add(exportToXMLAction);
			return newActions;
		}

		private MenuItem GetReportsList()
		{
			MenuItem reportsList = new MenuItem();
			MenuItem printEumrvEmissonAction = new MenuItem("EU MRV", "EU MRV", "PrintGeometry", PrintEumrvEmissonReportCommand)
			{
				DisplaySize = DisplaySize.AllowStar
			};
			reportsList.Items.Add(printEumrvEmissonAction);

			return reportsList;

		}
		#endregion

		#region ExportToXML
		private void ExportToXML()
		{
            // Fire-and-forget; errors inside GetXmlData are shown as warnings rather than
            // propagated.
            var _ = GetXmlData();
        }

		private bool CanExportToXML()
		{			
			return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "B3B2D179-DACE-4EC3-8327-B8913C818F75").Permission && SelectedItem != null;
		}

		private async Task GetXmlData()
		{
			AddIsBusy();
			try
			{
			ReleaseCurrentCancelationToken();
			CancellationToken cancelToken = CreateCurrentCancelationToken();
			List<ExportEumrvXMLResponse> data = null;

			// The range comes from the selected record, not from StartDate and EndDate, and the
			// request asks only for the EumrvXMLEnum.Json type.
			ExportEumrvXMLRequest request = new ExportEumrvXMLRequest()
			{
				VesselIds = _vesselId,
				FromDate = SelectedItem.FromDate,
				ToDate = SelectedItem.ToDate,
				XmlType = new List<EumrvXMLEnum>() { EumrvXMLEnum.Json }
			};
			try
			{
				// A blank vessel id skips the service call, leaving data null so no files are
				// written.
				if (request != null && !string.IsNullOrWhiteSpace(request.VesselIds))
				{
					data = await VMService.DataService.VesselEUMRVService.GetEumrvXmlData(request, cancelToken);
				}
			}
			catch (OperationCanceledException)
			{ }

			if (data != null && data.Any())
			{
				// Files go to the Downloads folder under the path in USERPROFILE; the trailing
				// separator matters because the file name is appended by plain string
				// concatenation.
				var userRoot = Environment.GetEnvironmentVariable("USERPROFILE");
				var downloadFolder = System.IO.Path.Combine(userRoot, "Downloads\\");
				string fileName = null;

				// Results are grouped by XmlName so that each group gets its own 1-based counter.
				var groupedData = data.GroupBy(x => x.XmlName);
				foreach (var group in groupedData)
				{
					int count = 0;
					foreach (var item in group)
					{
						count++;
						// Example: description "D", vessel "V", originator "O", reference "R",
						// two-digit FromDate year YY and second item in its group give
						// Downloads\D_V_ORYY_2.xml. An existing file of that name is overwritten
						// by Save.
						fileName = downloadFolder + item.XmlName.GetDescription() + "_" + _vesselName + "_" + SelectedItem.Originator + SelectedItem.ReferenceNumber + SelectedItem.FromDate.ToString("yy") + "_" + count + ".xml";
						System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
						// LoadXml throws on malformed data, and such exceptions are reported by
						// the outer catch. RemoveIsBusy still runs, because it sits in a finally
						// block.
						xmlDoc.LoadXml(item.XmlData);
						if (xmlDoc != null)
						{
							xmlDoc.Save(fileName);
						}
						if (System.IO.File.Exists(fileName))
						{
							// Each saved file is passed to Process.Start to open it; one process
							// is started per file written.
							System.Diagnostics.Process.Start(fileName);
						}
					}
				}
			}
			}
			catch (Exception ex)
			{
				// Covers failures from the service call, parsing, saving or opening, shown as a
				// warning with the exception message.
				VMService.DialogService.AlertOnUI(MessageType.Warning, ex.Message);
			}
			finally
			{
				RemoveIsBusy();
			}
		}
		#endregion

		/// <summary>
		/// Creates the indicator only when none exists and subscribes to its completion so it can
		/// be released.
		/// </summary>
		private void CreateProgess()
		{
			if (Progress == null)
			{
				Progress = new ProgressIndicator();
				Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
			}
		}

		private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
		{
			// Completion releases the indicator; the finally block in PrintEumrvEmissonReportAsync
			// may call CleanupProgess again, which the null check makes harmless.
			CleanupProgess();
		}
		private bool CanPrintEumrvEmissonReport()
		{
			// Printing needs only a selection; no security key is checked.
			return SelectedItem != null;
		}

		private void PrintEumrvEmissonReport()
		{
			var _ = PrintEumrvEmissonReportAsync();
		}

		private async Task PrintEumrvEmissonReportAsync()
		{
			AddIsBusy();
			ReleaseCurrentCancelationToken();
			CancellationToken token = CreateCurrentCancelationToken();

			try
			{
				// The report definition is looked up by the file name key for
				// ReportMaster.EumrvEmisson; a null result shows "No details found".
				var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.EumrvEmisson), token);
				if (reportRequest != null)
				{
					reportRequest.ReportFormat = ReportExportTypes.Pdf;
					foreach (var reportParameter in reportRequest.ReportParameters)
					{
						// Matching uses Contains, so any parameter whose name includes the token
						// gets the value, and a parameter matching both tokens ends up with the
						// record id.
						if (reportParameter.ParameterName.Contains("@sVES_ID"))
						{
							reportParameter.ValueToSet = new List<object> { _vesselId };
						}
						if (reportParameter.ParameterName.Contains("@EVH_ID"))
						{
							reportParameter.ValueToSet = new List<object> { SelectedItem.EvhId };
						}
					}
					// The indicator must exist before the export call, because Progress is passed
					// into it.
					CreateProgess();
					await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
				}
				else
				{
					VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
				}
			}
			catch (OperationCanceledException)
			{
				//eat
			}
			finally
			{
				RemoveIsBusy();
				// The indicator is released whether the export finished, was cancelled or found no
				// report.
				CleanupProgess();
			}
		}
		private void CleanupProgess()
		{
			if (Progress != null)
			{
				Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
				// Setting the property to null raises a change notification, so bound views drop
				// the indicator too.
				Progress = null;
			}
		}

		public override void Cleanup()
		{
			// Tokens and handlers match the constructor's registrations exactly, so both
			// subscriptions are removed.
			Messenger.Default.Unregister<string>(this, "RefreshEumrvBrowsePage", OnRefreshEumrvBrowsePage);
			Messenger.Default.Unregister<EumrvNavParameter>(this, "OpenVoyageDetailsDialog", OpenVoyageDetailsDialog);

            if (_monitoringPlanCommand != null)
            {
                _monitoringPlanCommand = null;
            }

            if (_otherActions != null)
			{
				_otherActions.Cleanup();
				_otherActions = null;
			}
			if (_sideFilter != null)
			{
				_sideFilter.Cleanup();
				_sideFilter = null;
			}

            _eumrvCommand = null;
            _addEumrvCommand = null;
            _editEumrvCommand = null;
            _deleteEumrvCommand = null;
            _exportToXMLCommand = null;
            _printEumrvEmissonReportCommand = null;

            // The base cleanup runs last, after this class has released its own menus, filter and
            // commands.
            base.Cleanup();
		}
	}
}

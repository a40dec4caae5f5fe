/*
 * A view model for a detail list of vessel inspections that are due, overdue, never done, or shown
 * for planning, loaded through VesselServiceCoreAPI. RefreshAsync turns the
 * InspectionsStartParameters into a planning request, sets the flags and title, and loads the
 * due-in filter list. When opened from port planning, it also loads inspection type ids and the
 * port header. Picking a SelectedDue runs ResetDue, which copies the chosen days into the request
 * and reloads the list; toggling IsOverdue or IsNeverDone reloads only once _isInitialised is
 * false again. Selected rows can be saved as pending port planning activities or handed to the
 * add-port-activity view, and the whole list can be exported to an xlsx workbook.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ModuleNavigation.PortPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using System.Drawing;
using EvraTo.Framework.Resource.Helpers;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;
using VesselModuleAssociationTable = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VesselModuleAssociationTable;

namespace EvraTo.Framework.Common.Module.ViewModel.InspectionManager
{
    public class VesselInspectionNeverDoneDetailViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// True when the start parameter asks for none of due, overdue or never done. RefreshAsync
        /// then switches both IsOverdue and IsNeverDone on, and CreateDueInFilter picks the due
        /// entry the same way it does for a due request.
        /// </summary>
        private bool _isPlanning;
        /// <summary>
        /// Set for the duration of RefreshAsync so that the IsOverdue and IsNeverDone setters,
        /// which go through RefreshList, do not each start a load while parameters are applied. The
        /// first load comes instead from SelectedDue being set in CreateDueInFilter.
        /// </summary>
        private bool _isInitialised;
        
        /// <summary>
        /// Days window copied from the parameter's InDays and later from SelectedDue.Value. It is
        /// kept equal to _request.InDays by ResetDue.
        /// </summary>
        private int _selectedDueCount;

        /// <summary>
        /// _parameter keeps the start parameter for later use by Save, GetPortHeader and the port
        /// commands. _request is built from it once and then changed in place by GetInspTypeList,
        /// ResetDue and each load before it is sent.
        /// </summary>
        InspectionsStartParameters _parameter;
        InspectionOverviewPlanningRequest _request;

        private bool _isVesselColumnVisible;
        /// <summary>
        /// True when the start parameter carries no vessel id (null or whitespace).
        /// </summary>
        public bool IsVesselColumnVisible
        {
            get => _isVesselColumnVisible;
            set => Set(() => IsVesselColumnVisible, ref _isVesselColumnVisible, value);
        }

        PortPlanningHeaderDetailViewModel _portHeader;
        public PortPlanningHeaderDetailViewModel PortHeader
        {
            get { return _portHeader; }
            set
            {
                Set(() => PortHeader, ref _portHeader, value);
            }
        }

        bool _isInspAllSelected;
        /// <summary>
        /// When the value actually changes (Set returns true), it is pushed to every row whose
        /// IsSelectionEnable is true. Rows that cannot be selected keep their state.
        /// OnSelectionChanged writes the backing field directly so that recomputing this flag never
        /// pushes back into the rows.
        /// </summary>
        public bool IsInspAllSelected
        {
            get { return _isInspAllSelected; }
            set
            {
                if (Set(() => IsInspAllSelected, ref _isInspAllSelected, value))
                {
                    // Local copy of the new value, used by the lambda below.
                    var isSelectAll = _isInspAllSelected;
                    if (NeverDoneList != null && NeverDoneList.Any(x => x.IsSelectionEnable))
                    {
                        NeverDoneList.Where(x => x.IsSelectionEnable).ToList().ForEach(y => y.IsInspSelected = isSelectAll);
                    }
                }
            }
        }

        private bool _isInspAllEnable;
        /// <summary>
        /// Recomputed after each load: true only if at least one row is selectable.
        /// </summary>
        public bool IsInspAllEnable
        {
            get => _isInspAllEnable;
            set => Set(() => IsInspAllEnable, ref _isInspAllEnable, value);
        }

        private string _dueInDaysLabel;
        public string DueInDaysLabel
        {
            get => _dueInDaysLabel;
            set => Set(() => DueInDaysLabel, ref _dueInDaysLabel, value);
        }

        List<InspectionOverviewFilterResponse> _dueInTypeList;
        public List<InspectionOverviewFilterResponse> DueInTypeList
        {
            get => _dueInTypeList;
            set => Set(() => DueInTypeList, ref _dueInTypeList, value);
        }
        private InspectionOverviewFilterResponse _selectedDue;
        /// <summary>
        /// ResetDue runs on every assignment, even when the value is unchanged, because the result
        /// of Set is not checked. Each assignment therefore starts a reload.
        /// </summary>
        public InspectionOverviewFilterResponse SelectedDue
        {
            get { return _selectedDue; }
            set
            {
                Set(() => SelectedDue, ref _selectedDue, value);
                // Started without awaiting; the setter returns before the reload finishes.
                Task T = ResetDue();
            }
        }

        SpecialisedObservableCollection<InspectionOverviewPlanningResponseViewModel> _neverDoneList;
        public SpecialisedObservableCollection<InspectionOverviewPlanningResponseViewModel> NeverDoneList
        {
            get { return _neverDoneList; }
            set
            {
                Set(() => NeverDoneList, ref _neverDoneList, value);
            }
        }

        private bool? _isOverdue;
        /// <summary>
        /// Null counts as false wherever the request is built. The setter always calls RefreshList,
        /// which does nothing while _isInitialised is set.
        /// </summary>
        public bool? IsOverdue
        {
            get => _isOverdue;
            set
            {
                Set(() => IsOverdue, ref _isOverdue, value);
                RefreshList();
            }
        }

        private bool? _isNeverDone;
        public bool? IsNeverDone
        {
            get => _isNeverDone;
            set
            {
                Set(() => IsNeverDone, ref _isNeverDone, value);
                RefreshList();
            }
        }  

        bool _isFromPortPlanning;
        public bool IsFromPortPlanning
        {
            get { return _isFromPortPlanning; }
            set
            {
                Set(() => IsFromPortPlanning, ref _isFromPortPlanning, value);
            }
        }

        RelayCommand<InspectionOverviewPlanningResponseViewModel> _openPortPlanningCommand;
        public RelayCommand<InspectionOverviewPlanningResponseViewModel> OpenPortPlanningCommand
        {
            get
            {
                // Created lazily on first access and reused afterwards; the row is passed as the
                // command parameter.
                return _openPortPlanningCommand ?? (_openPortPlanningCommand = new RelayCommand<InspectionOverviewPlanningResponseViewModel>(
                                                                              (p) => OpenPortPlanning(p)));
            }
        }

        RelayCommand _exportCommand;
        public RelayCommand ExportCommand
        {
            // CanExport is re-queried after each load through RaiseCanExecuteChanged in
            // GetVesselInspectionNeverDoneDetail.
            get { return _exportCommand ?? (_exportCommand = new RelayCommand(() => ExportDetails(), () => CanExport())); }
        }

        RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(() => Save(), () => CanSave())); }
        }

        RelayCommand _addPortActivityCommand;
        public RelayCommand AddPortActivityCommand
        {
            get
            {
                return _addPortActivityCommand ?? (_addPortActivityCommand = new RelayCommand(() => AddPortActivity(), () => CanAddPortActivity()));
            }
        }

        /// <summary>
        /// Any bool message sent with this view model's ID as token reloads the list; the payload
        /// itself is ignored. AddPortActivity passes the same ID as PopupOrigin.
        /// </summary>
        public VesselInspectionNeverDoneDetailViewModel() : base("Details", "Details")
        {
            Messenger.Default.Register<bool>(this, ID, RefreshList);
        }

        /// <summary>
        /// Does nothing when parameter is null. Otherwise the flags are set before the filter load
        /// so that CreateDueInFilter can choose the due entry from them.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {     
            _isInitialised = true;
                     
            _parameter = parameter as InspectionsStartParameters;
            if (parameter != null)
            {
                IsFromPortPlanning = _parameter.IsFromPortPlanning;
                // Example: IsDue null, IsOverDue null and IsNeverDone false gives _isPlanning
                // true, so IsOverdue and IsNeverDone both become true. IsOverDue true alone gives
                // _isPlanning false, IsOverdue true and IsNeverDone false.
                _isPlanning = !(_parameter.IsDue.GetValueOrDefault() || _parameter.IsOverDue.GetValueOrDefault() || _parameter.IsNeverDone);
                IsOverdue = _parameter.IsOverDue.GetValueOrDefault() || _isPlanning;
                IsNeverDone = _parameter.IsNeverDone || _isPlanning;
                IsVesselColumnVisible = string.IsNullOrWhiteSpace(_parameter.VesselId);

                // A null InDays becomes 0. The due, overdue and never-done flags of the request
                // are set again just before each load.
                _request = new InspectionOverviewPlanningRequest()
                {
                    VesselId = _parameter.VesselId,
                    InDays = _parameter.InDays ?? 0,
                    IsDue = _parameter.IsDue.GetValueOrDefault(),
                    InspectionTypeIds = _parameter.InspectionTypeList,
                    MenuType = _parameter.MenuType,
                    FleetId = _parameter.FleetId,
                    FromDate = _parameter.FromDate,
                    ToDate = _parameter.ToDate,
                };
               
                _selectedDueCount = _parameter.InDays ?? 0;

                // Planning wins first. Otherwise the first true flag in the order due, overdue,
                // never done picks the title.
                Title = _isPlanning? "Show Planning Details" : _parameter != null? _parameter.IsDue.GetValueOrDefault()? "Due Details": _parameter.IsOverDue.GetValueOrDefault()? "Overdue Details" : _parameter.IsNeverDone? "Never Done Details" : "Show Planning Details" : "";

                // Load Data
                ReleaseCurrentCancelationToken();
                // The previous token is released before a new one is created. The loads below
                // share this token, and the load started through SelectedDue reads it back with
                // GetCurrentCancellationToken.
                var cancellationToken = CreateCurrentCancelationToken();
                // The type list is awaited first so that _request.InspectionTypeIds is filled
                // before CreateDueInFilter sets SelectedDue and so starts the first load. The port
                // header is fetched alongside the filter.
                if (IsFromPortPlanning)
                {
                    await GetInspTypeList(cancellationToken);
                    await Task.WhenAll(CreateDueInFilter(cancellationToken), GetPortHeader(cancellationToken));                 
                }
                else
                {
                    await CreateDueInFilter(cancellationToken);
                }
                // Cleared after the filter has been set. The list load started by SelectedDue is
                // not awaited and may still be running here.
                _isInitialised = false;
            }
        }

        /// <summary>
        /// Replaces the request's InspectionTypeIds with every non-blank type id returned for the
        /// vessel. If the call is cancelled or returns nothing, the ids from the start parameter
        /// are kept.
        /// </summary>
        async Task GetInspTypeList(CancellationToken cancellationToken)
        {
            //Get the Inspection Type Filter List for selected vessel
            List<InspectionTypeDetail> _inspectionTypeFilterList = null;
            // The busy indicator is paired with RemoveIsBusy in finally, so it is released even
            // when the call throws.
            AddIsBusy();
            try
            {
                _inspectionTypeFilterList = await VMService.DataService.VesselServiceCoreAPI.GetInspectionTypeFilterWithVesselType(new InspectionTypeDetailRequest() { Ves_Id = _parameter.VesselId }, cancellationToken);
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Set all the Inspection Type IDs once the filter list is returned
            if (_inspectionTypeFilterList != null && _inspectionTypeFilterList.Any() && _request != null)
            {
                _request.InspectionTypeIds = _inspectionTypeFilterList.Where(x => !string.IsNullOrWhiteSpace(x.InspectionTypeId)).Select(y => y.InspectionTypeId).ToList();
            }
        }
        #region PortPlanning
        /// <summary>
        /// Needs at least one selected row and a vessel id in the start parameter.
        /// </summary>
        private bool CanAddPortActivity()
        {
            return NeverDoneList != null && NeverDoneList.Any(x => x.IsInspSelected) && !string.IsNullOrWhiteSpace(_parameter.VesselId);
        }

        private void AddPortActivity()
        {
            // Passes a new collection holding only the selected rows, together with the request's
            // date range. PopupOrigin is this view model's ID, the same token the constructor
            // listens on for refresh messages.
            VMService.ModuleNavigationService.Common.NavigateAddPortCallActivityAgainstInspectionView(NavigationContext, new CommonViewNavigationParameter() { VesselId = _parameter.VesselId, PopupOrigin = ID, SharedObject = new SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.InspectionOverviewPlanningResponseViewModel>(NavigationContext, NeverDoneList.ToList().Where(x => x.IsInspSelected)), FromDate = _request.FromDate, ToDate = _request.ToDate });
        }

        private bool CanSave()
        {
            // Re-evaluated from OnSelectionChanged whenever a row's selection changes.
            return NeverDoneList != null && NeverDoneList.Any(x => x.IsInspSelected);
        }

        /// <summary>
        /// Opens port planning for the row's vessel and position over a three-month window from the
        /// row's activity date. For example, an activity on 15 Jan gives StartDate 15 Jan and
        /// EndDate 15 Apr. ActivityFromDate must have a value.
        /// </summary>
        void OpenPortPlanning(InspectionOverviewPlanningResponseViewModel detail)
        {
            var portPlanningParameters = new Dictionary<string, object>();
            portPlanningParameters.Add("VesselId", detail.VesselId);
            portPlanningParameters.Add("VesselName", detail.VesselName);
            portPlanningParameters.Add("PosId", detail.PosId);
            portPlanningParameters.Add("StartDate", detail.ActivityFromDate.Value.Date);
            portPlanningParameters.Add("EndDate", detail.ActivityFromDate.Value.Date.AddMonths(3));
            VMService.ModuleNavigationService.PortPlanning.NavigatePortPlanning(portPlanningParameters);
        }

        /// <summary>
        /// Builds one pending PortPlanningActivityDetail per selected row, starting at the row's
        /// NextDueDate. A row with an InspectionId is linked to that inspection; otherwise it is
        /// linked to its InspectionTypeId. Position and vessel come from the start parameter, not
        /// from the row.
        /// </summary>
        void Save()
        {
            var portPlanningList = new List<PortPlanningActivityDetail>();
            NeverDoneList.Where(x => x.IsInspSelected).ToList().ForEach(y =>
            {
                var portPlanningActivityDetail = new PortPlanningActivityDetail()
                {
                    AssociationTypeId = !string.IsNullOrWhiteSpace(y?.InspectionId)
                    ? EnumsHelper.GetKeyValue(VesselModuleAssociationType.INSPECTION_OVERVIEWDETAILS_TO_INSPECTION)
                    : EnumsHelper.GetKeyValue(VesselModuleAssociationType.INSPECTION_OVERVIEWDETAILS_TO_INSPECTIONTYPE),
                    PosId = _parameter.PosId,
                    FromDate = y.NextDueDate,
                    StatusId = EnumsHelper.GetKeyValue(PortPlanningStatus.PENDING),
                    Title = y.InspectionType,
                    VesselId = _parameter.VesselId,
                    VlkIdModule = EnumsHelper.GetKeyValue(VesselModules.VESSEL_INSPECTIONS),
                    ModuleAssociationDetail = new VesModuleAssociationDetail()
                    {
                        AssociationTypeId = !string.IsNullOrWhiteSpace(y?.InspectionId)
                                                        ? EnumsHelper.GetKeyValue(VesselModuleAssociationType.INSPECTION_OVERVIEWDETAILS_TO_INSPECTION)
                                                        : EnumsHelper.GetKeyValue(VesselModuleAssociationType.INSPECTION_OVERVIEWDETAILS_TO_INSPECTIONTYPE),
                        RelatedId = !string.IsNullOrWhiteSpace(y?.InspectionId) ? y.InspectionId : y.InspectionTypeId,
                        RelatedTo = !string.IsNullOrWhiteSpace(y?.InspectionId) ? EnumsHelper.GetKeyValue(VesselModuleAssociationTable.IPR_VESSEL_INSPECTION) : EnumsHelper.GetKeyValue(VesselModuleAssociationTable.IPR_VESSEL_INSPECTION_TYPE),
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.IPR_PC_PORT_SERVICE_SCHEDULE),
                        VesId = _parameter.VesselId
                    }
                };
                
               portPlanningList.Add(portPlanningActivityDetail);
            });
            // Saving continues in the background; Save returns at once.
            var T = SaveAsync(portPlanningList);
        }

        /// <summary>
        /// Uses a fresh cancellation token, replacing the one shared by the list loads. Only a
        /// response whose Result is true shows the alert, broadcasts the refresh message and closes
        /// the view. A false, null or cancelled result leaves the view open with no message.
        /// </summary>
        async Task SaveAsync(List<PortPlanningActivityDetail> portPlanningList)
        {
            UpdateResponse<bool> response = null;            

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            
            AddIsBusy();
            try
            {
                response = await VMService.DataService.PortPlanningService.SavePortActivities(portPlanningList, true, token);
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Inspection port activity saved successfully.");
                
                //fire window refresh event
                Messenger.Default.Send(new PortPlanningMessenger() { 
                    VlkIdModule = EnumsHelper.GetKeyValue(VesselModules.VESSEL_INSPECTIONS),
                    PosId = _parameter.PosId,
                    IsPortPlanningActivity = true
                });

                CloseAfterSave();
            }
        }

        /// <summary>
        /// Fetches the header only when both PosId and VesselId are non-blank. Otherwise, or on
        /// cancellation, an empty header view model is assigned, so PortHeader is not left unset
        /// once this method has run.
        /// </summary>
        private async Task GetPortHeader(CancellationToken token)
        {
            AddIsBusy();
            PortPlanningHeaderDetail portHeader = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_parameter.PosId) && !string.IsNullOrWhiteSpace(_parameter.VesselId))
                {
                    portHeader = await VMService.DataService.PortPlanningService.GetPortHeaderDetails(_parameter.PosId, _parameter.VesselId, token);
                }
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (portHeader != null)
            {
                this.PortHeader = new PortPlanningHeaderDetailViewModel(portHeader, NavigationContext);
            }
            else
            {
                this.PortHeader = new PortPlanningHeaderDetailViewModel(NavigationContext);
            }
        }
        #endregion

        #region Export

        private bool CanExport()
        {
            // Enables export only when at least one row is loaded.
            return NeverDoneList != null && NeverDoneList.Any();
        }

        /// <summary>
        /// Asks for a target file and writes the workbook to it. The default name is a timestamp
        /// made with "yyyyMMddhhmmssfff", where hh is the 12-hour clock. The file filter uses the
        /// provider's first supported extension.
        /// </summary>
        private void ExportDetails()
        {
            AddIsBusy();
            try
            {
                if (NeverDoneList != null && NeverDoneList.Any())
                {
                    var xlsxFormatProvider = new XlsxFormatProvider();
                    var sfd = new System.Windows.Forms.SaveFileDialog { FileName = "InspectionShowPlanningDetails" + DateTime.Now.ToString("yyyyMMddhhmmssfff"), Filter = $" Excel Files|*{xlsxFormatProvider.SupportedExtensions.First()}" };
                    if (!(sfd.ShowDialog() == System.Windows.Forms.DialogResult.Cancel))
                    {
                        using (var stream = sfd.OpenFile())
                        {
                            var document = CreateWorkbook();
                            xlsxFormatProvider.Export(document, stream);
                        }
                    }
                    else
                    {
                        // Clearing the name on cancel makes the check below skip the success alert
                        // and Process.Start.
                        sfd.FileName = string.Empty;
                    }
                
                    if (sfd != null && !string.IsNullOrEmpty(sfd.FileName))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported successfully.");
                        // Opens the exported file once it has been written and the stream closed.
                        Process.Start(sfd.FileName);
                    }

                }
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Registers three named styles: header, data, and a wrapped, left-aligned Arial variant of
        /// the data style. It then adds a single PlanningDetails sheet with history disabled, an
        /// image header from SpreadsheetHelper and the row data. The style names must match the
        /// ones used in SetSummaryWorksheetData.
        /// </summary>
        private Workbook CreateWorkbook()
        {
            var document = new Workbook();

            //SETTING PROPERTIES OF TABLE FOR EXCEL EXPORT - HEADER
            var headerCs = document.Styles.Add("GridHeaderRowStyle");
            headerCs = SpreadsheetHelper.SetGridHeaderRowStyle(headerCs);
            //SETTING PROPERTIES OF TABLE FOR EXCEL EXPORT - ROWS
            var rowCs = document.Styles.Add("GridDataRowStyle");
            rowCs = SpreadsheetHelper.SetGridDataRowStyle(rowCs);

            var wrapRowCs = document.Styles.Add("GridWrapDataRowStyle");
            wrapRowCs = SpreadsheetHelper.SetGridDataRowStyle(wrapRowCs);
            wrapRowCs.BeginUpdate();
            wrapRowCs.IsWrapped = true;
            wrapRowCs.HorizontalAlignment = RadHorizontalAlignment.Left;
            ThemableFontFamily themableFontFamily = new ThemableFontFamily(new System.Windows.Media.FontFamily("Arial"));
            wrapRowCs.FontFamily = themableFontFamily;
            wrapRowCs.EndUpdate();
            //SUMMARY SHEET
            var summaryWorksheet = document.Worksheets.Add();
            summaryWorksheet.Name = "PlanningDetails";
            document.History.IsEnabled = false;
            summaryWorksheet = SpreadsheetHelper.AddImageHeader(summaryWorksheet, 16);
            summaryWorksheet = SetSummaryWorksheetData(document, summaryWorksheet);
            return document;
        }

        /// <summary>
        /// Writes the header at row index 5 and one row per list item from index 6 on, in list
        /// order. Column order is vessel, inspection type, occurred date, next due, default
        /// interval and status.
        /// </summary>
        private Worksheet SetSummaryWorksheetData(Workbook workbook, Worksheet summaryWorksheet)
        {
            //EXCEL HEADER ROW
            summaryWorksheet.Rows[5].SetHeight(new RowHeight(PointToPixelConverter(22.5), true));
            //SET ALL REQD PROPERTIES TO CELL SELECTION
            SetSelectedColoumnProperty(summaryWorksheet.Columns[0], 200, RadHorizontalAlignment.Left);//VESSEL NAME
            SetSelectedColoumnProperty(summaryWorksheet.Columns[1], 200, RadHorizontalAlignment.Left);//INSPECTION NAME
            SetSelectedColoumnProperty(summaryWorksheet.Columns[2], 120, RadHorizontalAlignment.Left);//OCCURED DATE
            SetSelectedColoumnProperty(summaryWorksheet.Columns[3], 120, RadHorizontalAlignment.Left);//DUE DATE
            SetSelectedColoumnProperty(summaryWorksheet.Columns[4], 120, RadHorizontalAlignment.Left);//DEFAULT INTERVAL
            SetSelectedColoumnProperty(summaryWorksheet.Columns[5], 120, RadHorizontalAlignment.Left);//STATUS
            var rowindex = 5;
            //SET VALUE TO CELL HEADER + SETTING STYLE TO HEADER CELL(ROW)
            summaryWorksheet.Cells[new CellIndex(rowindex, 0), new CellIndex(rowindex, 5)].SetStyleName("GridHeaderRowStyle");
            summaryWorksheet.Cells[new CellIndex(rowindex, 0)].SetValue("VESSEL NAME");
            summaryWorksheet.Cells[new CellIndex(rowindex, 1)].SetValue("INSPECTION TYPE");
            summaryWorksheet.Cells[new CellIndex(rowindex, 2)].SetValue("OCCURED DATE");
            summaryWorksheet.Cells[new CellIndex(rowindex, 3)].SetValue("NEXT DUE");
            summaryWorksheet.Cells[new CellIndex(rowindex, 4)].SetValue("DEFAULT INTERVAL");
            summaryWorksheet.Cells[new CellIndex(rowindex, 5)].SetValue("STATUS");
            var rCount = 6;
            if (NeverDoneList != null && NeverDoneList.Any())
            {
                for (var i = 0; i < NeverDoneList.Count; i ++)
                {
                    summaryWorksheet.Rows[rCount].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                    //SET ALIGNMENTS  
                    summaryWorksheet.Cells[new CellIndex(rCount, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);                    
                    //SET VALUE                  
                    summaryWorksheet.Cells[new CellIndex(rCount, 0)].SetValue(NeverDoneList[i].VesselName); //VESSEL NAME
                    summaryWorksheet.Cells[new CellIndex(rCount, 1)].SetValue(NeverDoneList[i].InspectionType); //INSP NAME
                    // Dates are written as short date strings in the current culture, and a
                    // missing date becomes an empty cell. The columns are formatted as text ("@"),
                    // so Excel keeps them as text.
                    summaryWorksheet.Cells[new CellIndex(rCount, 2)].SetValue(NeverDoneList[i].OccuredDate.HasValue ? NeverDoneList[i].OccuredDate.Value.ToShortDateString() : "" );//OCCURED DATE
                    summaryWorksheet.Cells[new CellIndex(rCount, 3)].SetValue(NeverDoneList[i].NextDueDate.HasValue ? NeverDoneList[i].NextDueDate.Value.ToShortDateString() : "");//DUE DATE
                    summaryWorksheet.Cells[new CellIndex(rCount, 2), new CellIndex(rCount, 3)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                    summaryWorksheet.Cells[new CellIndex(rCount, 4)].SetValue(NeverDoneList[i].Interval);//DEFAULT INTERVAL
                    summaryWorksheet.Cells[new CellIndex(rCount, 5)].SetValue(NeverDoneList[i].InspectionStatus); //STATUS
                    //SET STYLE
                    summaryWorksheet.Cells[new CellIndex(rCount, 0), new CellIndex(rCount, 5)].SetStyleName("GridWrapDataRowStyle");
                    rCount++;
                }
            }
            return summaryWorksheet;
        }

        /// <summary>
        /// Applies width, Arial font, text format "@", wrapping, font size and alignment to a whole
        /// column. The 8 pt font size goes through PointToPixelConverter, so it becomes about
        /// 10.67.
        /// </summary>
        private void SetSelectedColoumnProperty(ColumnSelection column, double width, RadHorizontalAlignment alignment = RadHorizontalAlignment.Left)
        {
            column.SetWidth(new ColumnWidth(width, true));
            var fontFamily = new ThemableFontFamily(new System.Windows.Media.FontFamily("Arial"));
            column.SetFontFamily(fontFamily);
            column.SetFormat(new CellValueFormat("@"));
            column.SetIsWrapped(true);
            column.SetFontSize(PointToPixelConverter(8));
            column.SetHorizontalAlignment(alignment);
        }

        /// <summary>
        /// Converts points to pixels at 0.75 points per pixel (72 points against 96 pixels per
        /// inch). For example, 22.5 gives 30 and 20 gives about 26.67.
        /// </summary>
        private double PointToPixelConverter(double point)
        {
            return (point / .75);
        }

        /// <summary>
        /// Copies the chosen entry's Value into _request.InDays and its Description into the label.
        /// A null selection resets both to 0 and null. It then reloads with the current token, so
        /// _request must already exist.
        /// </summary>
        async Task ResetDue()
        {
            if (SelectedDue != null)
            {
                _selectedDueCount = SelectedDue.Value;
                DueInDaysLabel = SelectedDue.Description;
                _request.InDays = _selectedDueCount;
            }
            else
            {
                _selectedDueCount = 0;
                DueInDaysLabel = null;
                _request.InDays = _selectedDueCount;
            }
            await GetVesselInspectionNeverDoneDetail(GetCurrentCancellationToken());
        }

        /// <summary>
        /// Loads the due-in filter entries and picks one, which starts a load through the
        /// SelectedDue setter. If the list comes back null or empty, nothing is selected and no
        /// load starts here.
        /// </summary>
        async Task CreateDueInFilter(CancellationToken cancellationToken)
        {
            AddIsBusy();
            try
            {
                DueInTypeList = await VMService.DataService.VesselServiceCoreAPI.GetInspectionOverviewDueFilter(InspectionManagerOverviewFilter.INSPECTION_OVERVIEWDETAILS, cancellationToken);

            }
            catch (System.OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (DueInTypeList != null && DueInTypeList.Any())
            {
                if (_request != null && (_request.IsDue || _isPlanning))
                {
                    // For due or planning: the entry whose Value equals the request's InDays, else
                    // the first. For example, InDays 60 with a 60-day entry selects that entry,
                    // and InDays 0 falls back to the first.
                    SelectedDue = DueInTypeList.Any(x => x.Value == _request.InDays) ? DueInTypeList.Where(x => x.Value == _request.InDays).FirstOrDefault() : DueInTypeList.FirstOrDefault();
                }
                else if (IsOverdue == true || IsNeverDone == true)
                {
                    if(IsNeverDone == true)
                    {
                        // Never done matches InDays like a due request; overdue alone always takes
                        // the first entry.
                        SelectedDue = DueInTypeList.Any(x => x.Value == _request.InDays) ? DueInTypeList.Where(x => x.Value == _request.InDays).FirstOrDefault() : DueInTypeList.FirstOrDefault();
                    }
                    else { SelectedDue = DueInTypeList.FirstOrDefault(); }
                    
                }
                else if (_request == null || !_request.IsDue)
                {
                    // Fallback order: an entry flagged IsDefault, then the 30-day entry, then the
                    // first entry.
                    SelectedDue = DueInTypeList.Any(x => x.IsDefault) ? DueInTypeList.Where(x => x.IsDefault).FirstOrDefault() : DueInTypeList.Any(x => x.Value == 30) ? DueInTypeList.Where(x => x.Value == 30).FirstOrDefault() : DueInTypeList.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Used by the IsOverdue and IsNeverDone setters. It is ignored while RefreshAsync runs and
        /// does not wait for the load.
        /// </summary>
        private void RefreshList()
        {
            if (!_isInitialised)
            {
                var T = GetVesselInspectionNeverDoneDetail(GetCurrentCancellationToken());
            }
        }

        /// <summary>
        /// Sets the request flags from the current state, fetches the rows and rebuilds
        /// NeverDoneList. With days above 0 and both IsOverdue and IsNeverDone true, all three
        /// request flags go false. For example, InDays 30 with both true gives false, false, false.
        /// Otherwise IsDue is InDays &gt; 0 and the other two follow the view flags, so InDays 0
        /// with only IsOverdue gives false, true, false.
        /// </summary>
        async Task GetVesselInspectionNeverDoneDetail(CancellationToken cancellationToken)
        {
            if (_request != null && _request.InDays > 0 && IsOverdue.GetValueOrDefault() && IsNeverDone.GetValueOrDefault())
            {
                _request.IsDue = false;
                _request.IsOverdue = false;
                _request.IsNeverDone = false;
            }
            else if (_request != null)
            {
                _request.IsDue = _request.InDays > 0;
                _request.IsOverdue = IsOverdue.GetValueOrDefault();
                _request.IsNeverDone = IsNeverDone.GetValueOrDefault();
            }

            // From port planning, the date range is pinned to today and the menu type is cleared,
            // overriding whatever came from the start parameter.
            if (IsFromPortPlanning) {
                _request.FromDate = _request.ToDate = DateTime.Today;
                _request.MenuType = "";
            }


            List<InspectionOverviewPlanningResponse> response = null;
            AddIsBusy();
            try
            {
                if (_request != null)
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetInspectionOverviewPlanningDetail(_request, cancellationToken);
                }
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A failed, cancelled or empty result still yields an empty collection rather than
            // null.
            if (response != null && response.Any())
            {
                // Each row gets OnSelectionChanged as its callback, so row selection updates the
                // select-all box and the save and port activity commands.
                NeverDoneList = new SpecialisedObservableCollection<InspectionOverviewPlanningResponseViewModel>(NavigationContext, response.Select(x => new InspectionOverviewPlanningResponseViewModel(x, NavigationContext)
                {
                    OnIsSelectionChanged = OnSelectionChanged
                }));             
            }
            else
            {
                NeverDoneList = new SpecialisedObservableCollection<InspectionOverviewPlanningResponseViewModel>(NavigationContext);
            }
            // IsInspAllEnable and CanExport are re-evaluated for the new rows.
            IsInspAllEnable = NeverDoneList != null && NeverDoneList.Any(x => x.IsSelectionEnable);
            if (ExportCommand != null)
            {
                ExportCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// The select-all flag is true only when the list is non-empty and no selectable row is
        /// unselected. For example, with two selectable rows both selected and one disabled
        /// unselected row, it is true. The backing field is written directly so the setter does not
        /// push the value back to the rows.
        /// </summary>
        private void OnSelectionChanged()
        {
            if (NeverDoneList != null && NeverDoneList.Any() && !NeverDoneList.Any(x => !x.IsInspSelected && x.IsSelectionEnable))
            {
                _isInspAllSelected = true;
                this.RaisePropertyChanged(() => IsInspAllSelected);
            }
            else
            {
                _isInspAllSelected = false;
                this.RaisePropertyChanged(() => IsInspAllSelected);
            }
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            if (AddPortActivityCommand != null)
            {
                AddPortActivityCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Messenger handler; reloads regardless of _isInitialised and ignores the payload.
        /// </summary>
        private void RefreshList(bool obj)
        {
            var T = GetVesselInspectionNeverDoneDetail(GetCurrentCancellationToken());
        }

        public override void Cleanup()
        {
            // A new delegate to the same method and target compares equal, so this removes the
            // registration made in the constructor.
            Messenger.Default.Unregister<bool>(this, ID, new System.Action<bool>(RefreshList));
            if (_neverDoneList != null)
            {
                // The row collection is cleaned up and dropped, and the parameter and request are
                // released, before the base cleanup runs.
                _neverDoneList.Cleanup();
                _neverDoneList = null;
            }
            if (_parameter != null)
            {
                _parameter = null;
            }

            if (_request != null)
            {
                _request = null;
            }
            base.Cleanup();
        }
        #endregion Export
    }
}

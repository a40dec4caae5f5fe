/*
 * Runs the screen where a user picks a vessel and a storage location, loads the spare-part stock
 * held there into an editable grid, adjusts quantities, saves them and can export the grid to an
 * Excel workbook. Refresh builds the side filter from the passed vessel item, and each vessel load
 * fetches header details, position, comment categories and the save batch size in parallel, then
 * rebuilds the location lookup and the inventory list. Choosing a location enables Search, which
 * fills the list; parts added elsewhere and locations picked in the hierarchy dialog arrive as
 * Messenger messages keyed by this view model's ID. Saving turns each changed row into up to three
 * stock records, sends them in batches and closes the screen once every changed row has succeeded.
 * The exported grid sits in a static field set through an attached property, so every instance
 * shares it.
 */
#region

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using Telerik.Windows.Documents.Spreadsheet.Utilities;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Contracts;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using System.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares;
using Telerik.Windows.Data;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;
using Colors = System.Windows.Media.Colors;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using DialogResult = System.Windows.Forms.DialogResult;


#endregion

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.InventoryUpdate
{
    /// <summary>
    /// Navigation view model whose command states are re-evaluated through RaiseCommandChanges,
    /// which row edits, list changes, location selection, cancel and part additions all call.
    /// </summary>
    public class InventoryUpdateLocationViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Vessel whose data is shown. Refresh sets it from the menu item and GetVesselDataAsync
        /// sets it from the side filter. It is passed to every service call, dialog and new
        /// inventory collection.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Gate for AddPartToLocationCommand. It is cleared on every vessel load and set only when
        /// Search runs, so parts can be added only after a location's stock has been searched.
        /// </summary>
        private bool _canNavigateAddPartToLocation;

        /// <summary>
        /// Thread culture that SetCulture replaced for an export. RestoreCulture puts it back and
        /// nulls it, so it is non-null only between those two calls.
        /// </summary>
        private CultureInfo cultureToRestore;

        /// <summary>
        /// Number of stock records sent per save request, parsed from a global vessel setting in
        /// GetVesselAttributeList. The save loop uses it to slice the record list and to count
        /// batches.
        /// </summary>
        private int _updateBatchSize;
        /// <summary>
        /// Batch count for the current save, found by ceiling division. It bounds the save loop and
        /// is the denominator of the progress value.
        /// </summary>
        private int _numberOfBatches;
        /// <summary>
        /// Set at the end of a save. It is true only when the number of rows marked processed
        /// equals TotalInventoryToUpdate, and it decides whether the success alert and the close
        /// follow.
        /// </summary>
        private bool _areAllBatchesUpdated;

        /// <summary>
        /// Starts true; nothing shown here changes it.
        /// </summary>
        private bool _byLocation = true;

        private List<MenuItem> _contextMenu;
        private InventoryLocationSideDetailViewModel _spareDetailsView;
        private InventoryDetailsEditableCollection _inventoryLocationsList;
        private VesselPostionViewModel _vesselNextPosition;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem _selectedVessel;
        private VesselSideFilterViewModel _sideFilterView;
        private LocationLookupControlViewModel _locationLookup;
        private string _locationName;
        private bool _showZeroStockInventory;
        private string _locationId;
        private InventoryDetailResponseViewModel _selectedInventory;
        private List<MaintenanceAttributeLookup> _commentCategories;

        /// <summary>
        /// Backing value of the read-only ShowUpdateStatusColumn. Only the save loop and its cancel
        /// handler write it, and each raises the change notification itself.
        /// </summary>
        private bool _showUpdateStatusColumn;
        /// <summary>
        /// Number of grid rows the current save is expected to update, counted by
        /// GetUpdatedInventoryCount.
        /// </summary>
        private int _totalInventoryToUpdate;
        private double _progressBarValue;

        #endregion

        #region Properties

        public List<MenuItem> ContextMenu { get { return _contextMenu; } }

        public InventoryLocationSideDetailViewModel SpareDetailsView
        {
            get { return _spareDetailsView; }
            set { Set(() => SpareDetailsView, ref _spareDetailsView, value); }
        }

        public InventoryDetailsEditableCollection InventoryLocationsList
        {
            get { return _inventoryLocationsList; }
            set { Set(() => InventoryLocationsList, ref _inventoryLocationsList, value); }
        }

        public VesselPostionViewModel VesselNextPosition
        {
            get { return _vesselNextPosition; }
            set { Set(() => VesselNextPosition, ref _vesselNextPosition, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        public VesselSideFilterViewModel SideFilterView
        {
            get { return _sideFilterView; }
            set { Set(() => SideFilterView, ref _sideFilterView, value); }
        }

        public LocationLookupControlViewModel LocationLookup
        {
            get { return _locationLookup; }
            set { Set(() => LocationLookup, ref _locationLookup, value); }
        }
        public bool ByLocation
        {
            get { return _byLocation; }
            set { Set(() => ByLocation, ref _byLocation, value); }
        }

        public string LocationName
        {
            get { return _locationName; }
            set { Set(() => LocationName, ref _locationName, value); }
        }

        public bool ShowZeroStockInventory
        {
            get { return _showZeroStockInventory; }
            set { Set(() => ShowZeroStockInventory, ref _showZeroStockInventory, value); }
        }

        public string LocationId
        {
            get { return _locationId; }
            set { Set(() => LocationId, ref _locationId, value); }
        }

        /// <summary>
        /// Set returns true only when the value really changes, so re-assigning the same row sends
        /// no repeat selection message.
        /// </summary>
        public InventoryDetailResponseViewModel SelectedInventory
        {
            get { return _selectedInventory; }
            set
            {
                if (Set(() => SelectedInventory, ref _selectedInventory, value))
                {
                    OnSelectedInventoryChanged();
                }
            }
        }

        public List<MaintenanceAttributeLookup> CommentCategories
        {
            get { return _commentCategories; }
            set { Set(() => CommentCategories, ref _commentCategories, value); }
        }
        /// <summary>
        /// Read-only for bindings. It is switched on when a save batch starts and off when a save
        /// is cancelled.
        /// </summary>
        public bool ShowUpdateStatusColumn
        {
            get { return _showUpdateStatusColumn; }
        }

        public int TotalInventoryToUpdate
        {
            get { return _totalInventoryToUpdate; }
            set { Set(() => TotalInventoryToUpdate, ref _totalInventoryToUpdate, value); }
        }

        /// <summary>
        /// Whole-number percentage of save batches finished, from 0 to 100.
        /// </summary>
        public double ProgressBarValue
        {
            get { return _progressBarValue; }
            set { Set(() => ProgressBarValue, ref _progressBarValue, value); }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each command is created on first access and cached in its backing field; Cleanup nulls
        /// the fields. This one's can-execute always returns true.
        /// </summary>
        RelayCommand _openLocationHierarchyCommand;
        public RelayCommand OpenLocationHierarchyCommand
        {
            get
            {
                return _openLocationHierarchyCommand
                    ?? (_openLocationHierarchyCommand = new RelayCommand(OpenLocationHierarchy, CanOpenLocationHierarchy));
            }
        }

        /// <summary>
        /// Enabled only when a location is chosen, the grid is attached and the grid has items.
        /// </summary>
        RelayCommand _exportCommand;
        public RelayCommand ExportCommand
        {
            get
            {
                return _exportCommand ??
                    (_exportCommand = new RelayCommand(ExportSpareList, CanExport));
            }
        }

        /// <summary>
        /// Save and Cancel share one can-execute rule: some row is new or dirty, or the view model
        /// itself is dirty.
        /// </summary>
        RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ??
                    (_saveCommand = new RelayCommand(SaveLocationDetails, CanSave));
            }
        }

        RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ??
                    (_cancelCommand = new RelayCommand(CancelChanges, CanCancel));
            }
        }

        RelayCommand _addLocationCommand;
        public RelayCommand AddLocationCommand
        {
            get
            {
                return _addLocationCommand ??
                    (_addLocationCommand = new RelayCommand(NavigateAddLocation));
            }
        }

        /// <summary>
        /// Enabled only once a location id is selected.
        /// </summary>
        RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ??
                    (_searchCommand = new RelayCommand(SearchSparesPartsByLocation, CanSearch));
            }
        }

        /// <summary>
        /// Enabled only after a search has run for the current vessel.
        /// </summary>
        RelayCommand _addPartToLocationCommand;
        public RelayCommand AddPartToLocationCommand
        {
            get
            {
                return _addPartToLocationCommand ??
                    (_addPartToLocationCommand = new RelayCommand(NavigateAddPartToLocation, CanNavigateAddPartToLocation));
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Passes the tab title, header and icon key to the base navigation view model.
        /// </summary>
        public InventoryUpdateLocationViewModel()
            : base("Update Inventory", "Update Inventory", new ResourceIcon("PartsGeometry"))
        {
            // Both registrations use this view model's ID as the token, so only messages sent for
            // this tab reach AddPartsToLocation and SetLocationLookup. Cleanup unregisters the
            // same pair.
            Messenger.Default.Register<List<InventoryDetailResponse>>(this, ID, AddPartsToLocation);
            Messenger.Default.Register<VesselInventoryLocationDetailViewModel>(this, ID, SetLocationLookup);

            // In the designer an empty list is set so bindings have a collection to show.
            if (IsInDesignMode)
            {
                this.InventoryLocationsList = new InventoryDetailsEditableCollection();
            }
        }

        #endregion

        #region Init & Refresh Methods

        /// <summary>
        /// SpareDetailsView must exist before InitialiseContextMenu runs, because the menu is taken
        /// from its ShowDetailsMenu. The detail panel is enabled only if the list already holds
        /// rows.
        /// </summary>
        protected override void Initialise()
        {
            SpareDetailsView = new InventoryLocationSideDetailViewModel(this.NavigationContext, false);
            SpareDetailsView.IsEnabled = (InventoryLocationsList != null && InventoryLocationsList.Any());

            _contextMenu = InitialiseContextMenu();
            RaisePropertyChanged(() => ContextMenu);
        }

        /// <summary>
        /// Expects a dictionary whose "SelectedVesselKey" entry holds the vessel menu item. On the
        /// first call it creates the side filter with a new start parameter for that vessel and
        /// wires ApplyFilterAction to GetVesselData, so later filter applies reload the vessel. On
        /// later calls it reuses the filter's current parameter and only swaps in the vessel item.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            PlannedMaintenanceStartParameter resultParameter = null;
            EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem selectedVesselMenuItem = null;

            // convert back to original type
            Dictionary<string, object> param = parameter as Dictionary<string, object>;

            if (param != null)
            {
                selectedVesselMenuItem = (EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem)param["SelectedVesselKey"];
            }

            if (this.SideFilterView == null)
            {
                if (resultParameter == null)
                {
                    resultParameter = new PlannedMaintenanceStartParameter();
                    resultParameter.SetUserMenuItem(selectedVesselMenuItem);
                }

                this.SideFilterView = new VesselSideFilterViewModel(resultParameter, this.NavigationContext);
                this.SideFilterView.ApplyFilterAction += new Action<PlannedMaintenanceStartParameter>(this.GetVesselData);
            }
            else
            {
                resultParameter = this.SideFilterView.Filter;
            }

            if (resultParameter != null)
            {
                resultParameter.SetUserMenuItem(selectedVesselMenuItem);
            }

            // Starts the vessel load without waiting for it; GetVesselData returns as soon as the
            // async work has begun.
            GetVesselData(resultParameter);

            this.SideFilterView.Refresh(resultParameter);
            // The vessel id is stored after the load starts. GetVesselDataAsync also sets it from
            // the filter before its own service calls.
            _vesselId = selectedVesselMenuItem.Identifier;
        }

        #endregion

        #region Command Methods

        /// <summary>
        /// Re-evaluates the commands whose availability depends on the list, the selected location
        /// or the dirty state. The hierarchy and add-location commands are left out because they
        /// are always available.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (this.ExportCommand != null)
                this.ExportCommand.RaiseCanExecuteChanged();

            if (this.SaveCommand != null)
                this.SaveCommand.RaiseCanExecuteChanged();

            if (this.CancelCommand != null)
                this.CancelCommand.RaiseCanExecuteChanged();

            if (this.SearchCommand != null)
                this.SearchCommand.RaiseCanExecuteChanged();

            if (this.AddPartToLocationCommand != null)
                this.AddPartToLocationCommand.RaiseCanExecuteChanged();
        }

        bool CanOpenLocationHierarchy()
        {
            return true;
        }

        void OpenLocationHierarchy()
        {
            VMService.ModuleNavigationService.Common.NavigateSearchLocationDialog(this.NavigationContext, this.GetLocationExplorerParameters());
        }

        /// <summary>
        /// Builds the hierarchy dialog's arguments. "ParentId" carries this view model's ID, the
        /// same value the constructor uses as the Messenger token for incoming location selections.
        /// The vessel name is null until the header detail has loaded.
        /// </summary>
        private Dictionary<string, object> GetLocationExplorerParameters()
        {
            return new Dictionary<string, object>
            {
                { "VesselId", _vesselId },
                { "ParentId", ID},
                { "VesselName", (_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null) ? this._vesselHeaderDetail.VesselDetail.Name : null }
            };
        }

        /// <summary>
        /// Export runs in order: switch the thread culture to the grid's language, ask for a target
        /// file, write the workbook, restore the culture, then confirm and open the file. Restoring
        /// sits outside the dialog branch, so it happens whether or not the user cancels.
        /// </summary>
        void ExportSpareList()
        {
            SetCulture();

            // The file extension and the dialog filter's extension both come from the XLSX
            // provider.
            var format = "xlsx";
            Stream output;
            var provider = new XlsxFormatProvider();
            // The default file name joins the current short date and the time. Slashes and
            // backslashes in the date become hyphens because file names cannot contain them.
            var result = new SaveFileDialog
            {
                DefaultExt = format,
                Filter = string.Format("{0} Excel Files|*{1}", null, provider.SupportedExtensions.First()),
                FilterIndex = 1,
                FileName = string.Format("Inventory Update by Location_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second)
            };

            // On cancel the file name is blanked, which stops the success alert and the file
            // opening further down.
            if (result.ShowDialog() != DialogResult.Cancel)
                using (output = result.OpenFile())
                {
                    Workbook workbook = CreateWorkbook(dataGrid);
                    provider.Export(workbook, output);
                }
            else
                result.FileName = string.Empty;

            RestoreCulture();

            if (result != null && !string.IsNullOrEmpty(result.FileName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported succesfully");
                // Starting a process with a document path opens the new workbook in the program
                // the system associates with that file type.
                Process.Start(result.FileName);
            }
        }

        /// <summary>
        /// Requires a chosen location name, a grid attached through the DataGrid attached property
        /// and at least one item in the grid.
        /// </summary>
        private bool CanExport()
        {
            return LocationName != null && dataGrid != null && dataGrid.Items.Count > 0;
        }

        /// <summary>
        ///  Write all the Grid data to sheet.
        /// </summary>
        private Workbook CreateWorkbook(Telerik.Windows.Controls.RadGridView grid)
        {
            // Builds a new single-sheet workbook each time. Undo history is turned off so the many
            // cell edits below are not recorded.
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();
            workbook.History.IsEnabled = false;
            // Only bound columns are exported, in on-screen display order. The second-to-last of
            // them is then dropped: 15 bound columns give 14 exported columns.
            var visibleColumns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            visibleColumns.RemoveAt(visibleColumns.Count - 2);
            // The image header spans one more column than are exported. Column widths and number
            // formats follow the exported column list, and the width helper also gets the group
            // count.
            worksheet = SpreadsheetHelper.AddImageHeader(worksheet, visibleColumns.Count + 1);
            //Set width for each column
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, visibleColumns);
            //Set Format for columns
            worksheet = SpreadsheetHelper.SetFormatForColumn(worksheet, visibleColumns);

            // numberOfItems is never changed, so AddDataRows always receives start row 1. With its
            // offset of 13, data starts at sheet row 14, just below the header row 13 that
            // AddHeaderRow writes.
            int numberOfItems = 0;
            //Set header of Grid
            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, visibleColumns);
            }
            // The block of vessel and location details is written whether or not the grid shows
            // column headers.
            SetHeaderDetail(worksheet, 0, grid.Items, visibleColumns);
            //Adding data rows
            AddDataRows(workbook, worksheet, numberOfItems == 0 ? 1 : numberOfItems, 0, grid.Items, visibleColumns);

            return workbook;
        }

        /// <summary>
        /// Writes the summary block above the grid in zero-based rows 4 to 11. Some column
        /// positions are counted back from the right edge. With 14 exported columns, the title
        /// spans columns 0 to 4, the "Vessel" label sits in column 5 and the vessel name spans
        /// columns 6 to 13.
        /// </summary>
        private void SetHeaderDetail(Worksheet worksheet, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            // Row and column indexes are zero-based, so row 4 is the sheet's fifth row. The first
            // two columns are widened to 220 pt so the labels fit.
            worksheet.Rows[4].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Columns[0].SetWidth(new ColumnWidth(PointToPixelConverter(220), false));
            worksheet.Columns[1].SetWidth(new ColumnWidth(PointToPixelConverter(220), false));

            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count - 10)].Merge();
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count - 10)].SetIsBold(true);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count - 10)].SetFontSize(PointToPixelConverter(11));
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count - 10)].SetValue("INVENTORY UPDATE BY LOCATION");
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count - 10)].SetUnderline(UnderlineType.Single);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count - 10)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count - 10)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            // Labels in the column just right of the title: "Vessel" on the title row, and "Parts"
            // one row down.
            worksheet.Cells[new CellIndex(4, columns.Count - 9)].SetIsBold(true);
            worksheet.Cells[new CellIndex(4, columns.Count - 9)].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(4, columns.Count - 9)].SetValue("Vessel");
            worksheet.Cells[new CellIndex(4, columns.Count - 9)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(4, columns.Count - 9)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[new CellIndex(5, columns.Count - 9)].SetIsBold(true);
            worksheet.Cells[new CellIndex(5, columns.Count - 9)].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(5, columns.Count - 9)].SetValue("Parts");
            worksheet.Cells[new CellIndex(5, columns.Count - 9)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(5, columns.Count - 9)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            // The "Vessel Details" banner is merged across every exported column.
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, columns.Count - 1)].Merge();
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, columns.Count - 1)].SetIsBold(true);
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, columns.Count - 1)].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, columns.Count - 1)].SetValue("Vessel Details");
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, columns.Count - 1)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, columns.Count - 1)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            // Label cells: IMO and Type on row 7, Built and Age on row 8, location and zero-stock
            // flag on rows 10 and 11. Their values go in the cells beside them further down.
            worksheet.Cells[7, 0].SetIsBold(true);
            worksheet.Cells[7, 0].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[7, 0].SetValue("IMO Number");
            worksheet.Cells[7, 0].SetVerticalAlignment(RadVerticalAlignment.Bottom);
            worksheet.Cells[7, 0].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[7, 4].SetIsBold(true);
            worksheet.Cells[7, 4].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[7, 4].SetValue("Type");
            worksheet.Cells[7, 4].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[7, 4].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[8, 0].SetIsBold(true);
            worksheet.Cells[8, 0].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[8, 0].SetValue("Built");
            worksheet.Cells[8, 0].SetVerticalAlignment(RadVerticalAlignment.Bottom);
            worksheet.Cells[8, 0].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[8, 4].SetIsBold(true);
            worksheet.Cells[8, 4].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[8, 4].SetValue("Age");
            worksheet.Cells[8, 4].SetVerticalAlignment(RadVerticalAlignment.Bottom);
            worksheet.Cells[8, 4].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[10, 0].SetIsBold(true);
            worksheet.Cells[10, 0].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[10, 0].SetValue("Location Details");
            worksheet.Cells[10, 0].SetVerticalAlignment(RadVerticalAlignment.Bottom);
            worksheet.Cells[10, 0].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[11, 0].SetIsBold(true);
            worksheet.Cells[11, 0].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[11, 0].SetValue("Show Zero Stock Inventory");
            worksheet.Cells[11, 0].SetVerticalAlignment(RadVerticalAlignment.Bottom);
            worksheet.Cells[11, 0].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            // The location name is written only when a location lookup exists, merged over columns
            // 1 and 2.
            if (LocationLookup != null)
            {
                worksheet.Cells[new CellIndex(10, 1), new CellIndex(10, 2)].Merge();
                worksheet.Cells[new CellIndex(10, 1), new CellIndex(10, 2)].SetIsBold(false);
                worksheet.Cells[new CellIndex(10, 1), new CellIndex(10, 2)].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[new CellIndex(10, 1), new CellIndex(10, 2)].SetValue(LocationName);
                worksheet.Cells[new CellIndex(10, 1), new CellIndex(10, 2)].SetVerticalAlignment(RadVerticalAlignment.Bottom);
                worksheet.Cells[new CellIndex(10, 1), new CellIndex(10, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            }

            worksheet.Cells[11, 1].SetIsBold(true);
            worksheet.Cells[11, 1].SetFontSize(PointToPixelConverter(10));
            // Records the zero-stock search option in the sheet as "Yes" or "No".
            worksheet.Cells[11, 1].SetValue(ShowZeroStockInventory ? "Yes" : "No");
            worksheet.Cells[11, 1].SetVerticalAlignment(RadVerticalAlignment.Bottom);
            worksheet.Cells[11, 1].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            // The parts count written is the number of rows in InventoryLocationsList, not the
            // grid's item count. It goes in the column just right of the "Parts" label.
            if (InventoryLocationsList != null)
            {
                worksheet.Cells[new CellIndex(5, columns.Count - 8)].SetIsBold(false);
                worksheet.Cells[new CellIndex(5, columns.Count - 8)].SetFontSize(PointToPixelConverter(10));

                if (InventoryLocationsList != null)
                {
                    worksheet.Cells[new CellIndex(5, columns.Count - 8)].SetValue(InventoryLocationsList.Count);
                }

                worksheet.Cells[new CellIndex(5, columns.Count - 8)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(5, columns.Count - 8)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            }

            // Vessel values are filled in only once the header detail has loaded; otherwise their
            // label cells stay without values.
            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null)
            {
                worksheet.Cells[new CellIndex(4, columns.Count - 8), new CellIndex(4, columns.Count - 1)].Merge();
                worksheet.Cells[new CellIndex(4, columns.Count - 8)].SetIsBold(false);
                worksheet.Cells[new CellIndex(4, columns.Count - 8)].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[new CellIndex(4, columns.Count - 8)].SetValue(_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Name : "");
                worksheet.Cells[new CellIndex(4, columns.Count - 8)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(4, columns.Count - 8)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

                worksheet.Cells[7, 1].SetIsBold(false);
                worksheet.Cells[7, 1].SetFontSize(PointToPixelConverter(10));
                // A numeric IMO is written as a number; any other value is written as text.
                string imoText = _vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Imo : "";
                int imoNumber;
                if (int.TryParse(imoText, out imoNumber))
                    worksheet.Cells[7, 1].SetValue(imoNumber);
                else
                    worksheet.Cells[7, 1].SetValue(imoText ?? string.Empty);
                worksheet.Cells[7, 1].SetVerticalAlignment(RadVerticalAlignment.Bottom);
                worksheet.Cells[7, 1].SetHorizontalAlignment(RadHorizontalAlignment.Center);

                worksheet.Cells[new CellIndex(7, 5), new CellIndex(7, 6)].Merge();
                worksheet.Cells[new CellIndex(7, 5), new CellIndex(7, 6)].SetIsBold(false);
                worksheet.Cells[new CellIndex(7, 5), new CellIndex(7, 6)].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[new CellIndex(7, 5), new CellIndex(7, 6)].SetValue(_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Type : "");
                worksheet.Cells[new CellIndex(7, 5), new CellIndex(7, 6)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(7, 5), new CellIndex(7, 6)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

                worksheet.Cells[8, 1].SetIsBold(false);
                worksheet.Cells[8, 1].SetFontSize(PointToPixelConverter(10));
                // The build date uses the short-date pattern of the current culture, which
                // SetCulture may have switched to the grid's language.
                worksheet.Cells[8, 1].SetValue(_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? (string.Format("{0:d}", _vesselHeaderDetail.VesselDetail.VesselBuiltDate)) : "");
                worksheet.Cells[8, 1].SetVerticalAlignment(RadVerticalAlignment.Bottom);
                worksheet.Cells[8, 1].SetHorizontalAlignment(RadHorizontalAlignment.Center);

                worksheet.Cells[8, 5].SetIsBold(false);
                worksheet.Cells[8, 5].SetFontSize(PointToPixelConverter(10));
                // The age gets a unit suffix, so an age of 12 is written as "12 years".
                worksheet.Cells[8, 5].SetValue(_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? (_vesselHeaderDetail.VesselDetail.VesselAge + " years") : "");
                worksheet.Cells[8, 5].SetVerticalAlignment(RadVerticalAlignment.Bottom);
                worksheet.Cells[8, 5].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// Writes one sheet row per grid item and one cell per exported column, all using a named
        /// style that is created once per workbook.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            //Set style for rows
            CellStyle style = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            ThemableColor color = new ThemableColor(Colors.Black);
            CellBorder border = new CellBorder(CellBorderStyle.Thin, color);
            // The helper sets the base style. The overrides that follow sit between BeginUpdate
            // and EndUpdate so they apply as one change: wrapped text, white fill, thin black
            // bottom, left and right borders, and 12 pt font. No top border is set.
            style = SpreadsheetHelper.SetGridDataRowStyle(style);

            style.BeginUpdate();
            style.IsWrapped = true;
            style.Fill = new PatternFill(PatternType.Solid, Colors.White, Colors.White);

            style.BottomBorder = border;
            style.RightBorder = border;
            style.LeftBorder = border;
            style.FontSize = 12;
            style.EndUpdate();

            for (int i = 0; i < items.Count; ++i)
            {
                // Row 14 + i is the same row as the cells written below when startRowIndex is 1 (1
                // + i + 13), so each data row gets a fixed height of 20 pt.
                worksheet.Rows[14 + i].SetHeight(new RowHeight(PointToPixelConverter(20), true));

                for (int j = 0; j < columns.Count; ++j)
                {
                    // A boxed nullable DateTime boxes as a plain DateTime, so this test matches
                    // any date value. Dates are written as short-date text, not as Excel dates.
                    if (columns[j].GetValueForItem(items[i]) is DateTime?)
                    {
                        worksheet.Cells[startRowIndex + i + 13, startColumnIndex + j].SetValue(string.Format("{0:d}", columns[j].GetValueForItem(items[i])));
                    }
                    else if (columns[j].GetValueForItem(items[i]) != null)
                    {
                        // Other non-null values go in as numbers when their text parses as a
                        // double, so Excel can sort and sum them. Anything else goes in as text,
                        // so 12.5 becomes the number 12.5 and "Main engine" stays text.
                        double doubleValue;
                        if (double.TryParse(columns[j].GetValueForItem(items[i]).ToString(), out doubleValue))
                            worksheet.Cells[startRowIndex + i + 13, startColumnIndex + j].SetValue(doubleValue);
                        else
                            worksheet.Cells[startRowIndex + i + 13, startColumnIndex + j].SetValue(columns[j].GetValueForItem(items[i]).ToString());
                    }
                    else
                        worksheet.Cells[startRowIndex + i + 13, startColumnIndex + j].SetValue(string.Empty);

                    worksheet.Cells[startRowIndex + i + 13, startColumnIndex + j].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        /// Writes one header cell per exported column on row 13. The header text comes from the
        /// column's Header object, whatever shape it has.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            // Header cells start at row 13 and column 0, the same column where data rows start.
            int startRowIndex = 13, startColumnIndex = 0;

            // 30.75 pt converts to 41 px for the header row's height.
            worksheet.Rows[13].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));

            // The header style is set entirely by the helper.
            CellStyle style = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            ThemableColor color = new ThemableColor(Colors.Black);
            CellBorder border = new CellBorder(CellBorderStyle.Thin, color);
            style = SpreadsheetHelper.SetGridHeaderRowStyle(style);

            for (int i = 0; i < columns.Count; ++i)
            {
                // A header may be a TextBlock, a Grid holding one (its TextBlock child is used),
                // or any other object, which is converted to a string.
                if (columns[i].Header is TextBlock)
                {
                    worksheet.Cells[startRowIndex, startColumnIndex + i].SetValue((columns[i].Header as TextBlock).Text);
                }
                else if (columns[i].Header is Grid)
                {
                    var grid = (Grid)columns[i].Header;
                    worksheet.Cells[startRowIndex, startColumnIndex + i].SetValue(grid.FindChildByType<TextBlock>().Text);
                }
                else
                {
                    worksheet.Cells[startRowIndex, startColumnIndex + i].SetValue(Convert.ToString(columns[i].Header));
                }

                worksheet.Cells[startRowIndex, startColumnIndex + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Converts points to pixels at 96 DPI, where 1 pt is 4/3 px. For example 20 pt becomes
        /// about 26.67 and 220 pt about 293.33.
        /// </summary>
        private double PointToPixelConverter(double point)
        {
            return point / 0.75;
        }

        /// <summary>
        /// Acts only when the grid honours its localization language. If the thread culture's name
        /// differs from that language's specific culture (ignoring case), the old culture is saved
        /// and replaced. When they already match nothing is saved, so RestoreCulture does nothing.
        /// </summary>
        private void SetCulture()
        {
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo currentCulture = null;

                currentCulture = dataGrid.Language.GetSpecificCulture();

                if (!Thread.CurrentThread.CurrentCulture.Name.Equals(currentCulture.Name,
                    StringComparison.OrdinalIgnoreCase))
                {
                    this.cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = currentCulture;
                }
            }
        }

        private void RestoreCulture()
        {
            if (this.cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = this.cultureToRestore;
                this.cultureToRestore = null;
            }
        }

        /// <summary>
        /// The context menu holds a single entry: the first item of the detail panel's
        /// ShowDetailsMenu. If that menu is empty, the entry is null.
        /// </summary>
        private List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>
            {
                this.SpareDetailsView.ShowDetailsMenu.ToList().FirstOrDefault()
            };
        }

        #endregion

        #region Add Location

        /// <summary>
        /// Clears the location id, the add-part gate and the zero-stock flag at once, so commands
        /// drop back before the new data arrives. The async load is stored in a local and not
        /// awaited, so this returns immediately.
        /// </summary>
        private void GetVesselData(PlannedMaintenanceStartParameter parameter)
        {
            _locationId = null;
            _canNavigateAddPartToLocation = false;
            this.ShowZeroStockInventory = false;
            Task task = GetVesselDataAsync(parameter);
        }

        private async Task GetVesselDataAsync(PlannedMaintenanceStartParameter parameter)
        {
            // Service loads run only when the side filter and its vessel list exist. The lookup
            // and the list further down are rebuilt in every case.
            if (this.SideFilterView != null && this.SideFilterView.Vessels != null)
            {
                this.SideFilterView.IsVesselsOpen = false;

                if (this.SideFilterView.Filter != null)
                {
                    this.SelectedVessel = this.SideFilterView.Filter.MenuItem;
                    _vesselId = this.SelectedVessel.Identifier;
                }

                // Each AddIsBusy here is paired with a RemoveIsBusy in finally. The previous
                // cancellation token is released before a new one is made, so starting a load
                // cancels loads still running for an earlier vessel.
                this.AddIsBusy();

                this.ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();

                try
                {
                    var getVesselHeaderDetailsTask = GetVesselHeaderDetail();
                    var getVesselPositionTask = GetVesselPosition(cancelToken);
                    var getAttributeLookupListTask = GetAttributeLookupList(cancelToken);
                    var getVesselAttributeListTask = GetVesselAttributeList(cancelToken);

                    // The four loads run at the same time. Cancellation is swallowed, so the
                    // rebuild below still runs after a cancelled load.
                    await Task.WhenAll(getVesselHeaderDetailsTask, getVesselPositionTask, getAttributeLookupListTask, getVesselAttributeListTask);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }

            // The old lookup and list are reset and cleaned up, then replaced with new ones for
            // the current vessel id.
            if (this.LocationLookup != null)
            {
                this.LocationLookup.Reset();
                this.LocationLookup.Cleanup();
                this.LocationLookup = null;
            }

            if (this.InventoryLocationsList != null)
            {
                this.InventoryLocationsList.CleanupItems();
                this.InventoryLocationsList.Clear();
                this.InventoryLocationsList.Cleanup();
                this.InventoryLocationsList = null;
            }

            // The new list re-evaluates commands when any row property changes. Collection changes
            // keep the detail panel and the selected row in step.
            this.InventoryLocationsList = new InventoryDetailsEditableCollection(this.NavigationContext, _vesselId);
            this.InventoryLocationsList.PropertiesChanged += new Action(this.RaiseCommandChanges);
            this.InventoryLocationsList.CollectionChanged += this.OnInventoryLocationListChanged;
            // The lookup calls OnSelectedLocationChanged whenever its selection changes.
            this.LocationLookup = new LocationLookupControlViewModel(this.NavigationContext, _vesselId,
                this.OnSelectedLocationChanged);

            RaiseCommandChanges();
        }

        /// <summary>
        /// Gets the vessel header detail.
        /// </summary>
        /// <returns>Task.</returns>
        private async Task GetVesselHeaderDetail()
        {
            if (this.VesselHeaderDetail == null)
            {
                this.VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);
            }

            this.VesselHeaderDetail.VesselId = _vesselId;
            this.AddIsBusy();
            await this.VesselHeaderDetail.RefreshDetail();
            this.RemoveIsBusy();
        }

        /// <summary>
        /// Gets the vessel next position.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns>Task.</returns>
        private async Task GetVesselPosition(CancellationToken token)
        {
            List<VesselPosition> vesselPositions = null;
            VesselPosition nextPosition = null;
            // The previous position is cleaned up first, so a reload never shows the last vessel's
            // position.
            if (this.VesselNextPosition != null)
            {
                this.VesselNextPosition.Cleanup();
                this.VesselNextPosition = null;
            }

            try
            {
                if (this.SelectedVessel != null && !string.IsNullOrWhiteSpace(this.SelectedVessel.Identifier))
                {
                    // Called only when a vessel with a non-blank identifier is selected; otherwise
                    // the list stays null.
                    vesselPositions = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new string[] { this.SelectedVessel.Identifier }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (vesselPositions != null && vesselPositions.Any())
                nextPosition = vesselPositions.OrderBy(x => x.DateOfArrival).FirstOrDefault();

            this.VesselNextPosition = nextPosition != null ? new VesselPostionViewModel(nextPosition, this.NavigationContext) : new VesselPostionViewModel(this.NavigationContext, this.SelectedVessel.Identifier, this.SelectedVessel.DisplayText);
        }

        /// <summary>
        /// Receives the lookup's selection. A real location fills the id and name used by search,
        /// save and export. Clearing it also turns off the zero-stock option.
        /// </summary>
        private void OnSelectedLocationChanged(BaseScrollItem<Lookup> selectedLocation)
        {
            if (selectedLocation != null && selectedLocation.Entity != null)
            {
                this.LocationId = selectedLocation.Entity.Identifier;
                this.LocationName = selectedLocation.Entity.Description;
            }
            else
            {
                this.LocationId = null;
                this.LocationName = null;
                this.ShowZeroStockInventory = false;
            }

            this.RaiseCommandChanges();
        }

        void NavigateAddLocation()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddInventoryLocation(this.NavigationContext, _vesselId, null);
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this is true whenever the view model is dirty, even
        /// when the list is null or has no changed rows.
        /// </summary>
        bool CanCancel()
        {
            return (InventoryLocationsList != null && InventoryLocationsList.Any(x => x.IsNew || x.IsDirty) || this.IsDirty);
        }

        /// <summary>
        /// Clears the dirty flags of this view model and its navigation context, then refreshes the
        /// list and re-evaluates commands so Save and Cancel turn off.
        /// </summary>
        void CancelChanges()
        {
            this.ClearIsDirty();

            if (this.NavigationContext != null)
            {
                this.NavigationContext.ClearIsDirty();
            }


            if (InventoryLocationsList != null)
            {
                InventoryLocationsList.Refresh();
            }

            RaiseCommandChanges();
        }

        bool CanSave()
        {
            return (InventoryLocationsList != null && InventoryLocationsList.Any(x => x.IsNew || x.IsDirty) || this.IsDirty);
        }

        /// <summary>
        /// Validation chains with &amp;&amp;, so once a row fails, Validate is not called on the
        /// rows after it. A valid save is started but not awaited; the local named token holds that
        /// Task.
        /// </summary>
        void SaveLocationDetails()
        {
            bool isValid = true;
            InventoryLocationsList.ToList().ForEach(x => { isValid = isValid && x.Validate(); });
            if (isValid)
            {
                var stocksToSave = PrepareInventoryLocationToSave();
                var token = SaveInventoryStockDetails(stocksToSave);
            }
            else
            {
                // The warning appears only when a row needs comments and is missing either the
                // comment category or the adjustment comment. Other validation failures show no
                // alert here.
                if (InventoryLocationsList != null && InventoryLocationsList.Any(x => x.IsCommentsRequired && (string.IsNullOrWhiteSpace(x.MlaIdComment) || string.IsNullOrWhiteSpace(x.AdjustComment))))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Please enter comments and reason for adjustment.");
                }
            }
        }

        /// <summary>
        /// Builds one save record per stock condition that has both a stock value and an adjusted
        /// value, taken from rows that are dirty or new. A row with new stock 5 and adjust 2, used
        /// stock 1 and adjust 1, and no reconditioned values gives two records. Returns null when
        /// no row has changed.
        /// </summary>
        private List<VesselInventoryLocation> PrepareInventoryLocationToSave()
        {
            var stocksToSave = InventoryLocationsList.Where(x => x.IsDirty || x.IsNew).ToList();
            List<VesselInventoryLocation> locations = null;
            if (stocksToSave != null && stocksToSave.Any())
            {
                locations = new List<VesselInventoryLocation>();
                foreach (var item in stocksToSave)
                {
                    if (item.NewInventoryStock.HasValue && item.AdjustNewInventoryStock.HasValue)
                    {
                        // New rows take the currently selected location id; existing rows keep
                        // their own. Each record carries the condition's own stock id and
                        // condition key, plus the row's shared comment fields.
                        var newStock = new VesselInventoryLocation()
                        {
                            VivId = item.VivId,
                            PltId = item.IsNew ? _locationId : item.PltId,
                            PilId = item.PilId,
                            Quantity = item.NewInventoryStock,
                            AdjustROB = item.AdjustNewInventoryStock,
                            MlaId = InventoryLocationConditionType.NEW.GetKeyValue<InventoryLocationConditionType>(),
                            AdjustComment = item.AdjustComment,
                            MlaIdComment = item.MlaIdComment
                        };

                        locations.Add(newStock);
                    }

                    if (item.ReconditionedInventoryStock.HasValue && item.AdjustReconditionedInventoryStock.HasValue)
                    {
                        var reconditionedStock = new VesselInventoryLocation()
                        {
                            VivId = item.VivId,
                            PltId = item.IsNew ? _locationId : item.PltId,
                            PilId = item.ReconditionedPilId,
                            Quantity = item.ReconditionedInventoryStock,
                            AdjustROB = item.AdjustReconditionedInventoryStock,
                            MlaId = InventoryLocationConditionType.RECONDITIONED.GetKeyValue<InventoryLocationConditionType>(),
                            AdjustComment = item.AdjustComment,
                            MlaIdComment = item.MlaIdComment
                        };

                        locations.Add(reconditionedStock);
                    }

                    if (item.UsedInventoryStock.HasValue && item.AdjustUsedInventoryStock.HasValue)
                    {
                        var usedStock = new VesselInventoryLocation()
                        {
                            VivId = item.VivId,
                            PltId = item.IsNew ? _locationId : item.PltId,
                            PilId = item.UsedStockPilId,
                            Quantity = item.UsedInventoryStock,
                            AdjustROB = item.AdjustUsedInventoryStock,
                            MlaId = InventoryLocationConditionType.USED.GetKeyValue<InventoryLocationConditionType>(),
                            AdjustComment = item.AdjustComment,
                            MlaIdComment = item.MlaIdComment
                        };

                        locations.Add(usedStock);
                    }
                }
            }

            return locations;
        }

        /// <summary>
        /// Counts rows, not records: a row counts once if it is dirty or new and at least one of
        /// its three conditions has both values. The earlier Any check makes the result 0 when the
        /// list is null or nothing qualifies.
        /// </summary>
        private int GetUpdatedInventoryCount()
        {
            if (_inventoryLocationsList == null || !_inventoryLocationsList.Any(x => (x.IsDirty || x.IsNew) &&
                ((x.NewInventoryStock.HasValue && x.AdjustNewInventoryStock.HasValue) ||
                (x.ReconditionedInventoryStock.HasValue && x.AdjustReconditionedInventoryStock.HasValue) ||
                (x.UsedInventoryStock.HasValue && x.AdjustUsedInventoryStock.HasValue))))
            {
                return 0;
            }

            return _inventoryLocationsList.Count(x => (x.IsDirty || x.IsNew) &&
            ((x.NewInventoryStock.HasValue && x.AdjustNewInventoryStock.HasValue) ||
            (x.ReconditionedInventoryStock.HasValue && x.AdjustReconditionedInventoryStock.HasValue) ||
            (x.UsedInventoryStock.HasValue && x.AdjustUsedInventoryStock.HasValue)));
        }

        /// <summary>
        /// Sends the records in slices of _updateBatchSize, each slice as its own request. Rows in
        /// a slice that succeeds are flagged processed, and the progress value moves after every
        /// slice. The screen closes only if every changed row ends up flagged.
        /// </summary>
        private async Task SaveInventoryStockDetails(List<VesselInventoryLocation> inventoriesToSave)
        {
            this.ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = this.CreateCurrentCancelationToken();
            UpdateResponse<List<VesselInventoryLocation>> response = null;
            int fromIndex = 0, completedBatches = 0;

            if (inventoriesToSave != null && inventoriesToSave.Any())
            {
                // Ceiling division gives the batch count: 25 records with a batch size of 10 gives
                // (25 + 9) / 10 = 3 batches.
                _numberOfBatches = (inventoriesToSave.Count + (_updateBatchSize - 1)) / _updateBatchSize;
                // The expected total counts rows, while batches count records. A row that saves
                // two conditions adds two records but only one row to this total.
                this.TotalInventoryToUpdate = this.GetUpdatedInventoryCount();
            }

            this.AddIsBusy();

            try
            {
                while (completedBatches < (_numberOfBatches) && !cancelToken.IsCancellationRequested)
                {
                    // The status column is shown when the first batch starts and stays visible
                    // while the loop runs.
                    _showUpdateStatusColumn = true;
                    this.RaisePropertyChanged(() => ShowUpdateStatusColumn);

                    InventoryDetailRequest request = this.GetStockUpdateRequest(inventoriesToSave, fromIndex);

                    if (request != null)
                    {
                        response = await VMService.DataService.VesselServiceCoreAPI.SaveVesInventoryStockDetails(request, false, cancelToken);
                    }

                    // Rows are flagged only when the service reports success. Matching is by
                    // VivId, so all records of one row share that row's flag.
                    if (response != null && response.OperationSuccess && _inventoryLocationsList != null && _inventoryLocationsList.Any())
                    {
                        foreach (var stock in request.StockDetails)
                        {
                            if (_inventoryLocationsList.Any(i => i.VivId == stock.VivId))
                            {
                                var inventory = _inventoryLocationsList.FirstOrDefault(i => i.VivId == stock.VivId);
                                inventory.IsBatchProcessed = true;
                            }
                        }
                    }

                    //Increment for next batch
                    completedBatches = completedBatches + 1;
                    fromIndex = fromIndex + _updateBatchSize;
                    // The response is cleared after each batch, so a batch that builds no request
                    // cannot reuse the previous batch's success.
                    response = null;

                    //Update progress badge
                    ProgressBarValue = (int)((completedBatches / (double)_numberOfBatches) * 100);
                }

                // Success needs at least one flagged row and a flagged-row count equal to
                // TotalInventoryToUpdate.
                _areAllBatchesUpdated = _inventoryLocationsList.Any(i => i.IsBatchProcessed) && this._totalInventoryToUpdate == _inventoryLocationsList.Count(i => i.IsBatchProcessed);
            }
            catch (OperationCanceledException)
            {
                // A cancelled save counts as not successful and hides the status column again.
                _areAllBatchesUpdated = false;
                _showUpdateStatusColumn = false;
                this.RaisePropertyChanged(() => ShowUpdateStatusColumn);
            }
            finally
            {
                this.RemoveIsBusy();

            }

            // After full success the user sees an alert, the dirty flags on this view model and
            // its navigation context are cleared, and the screen closes.
            if (_areAllBatchesUpdated)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Inventory stock details saved successfully.");
                this.ClearIsDirty();

                if (this.NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                }

                this.CloseAfterSave();
            }
        }

        /// <summary>
        /// Wraps one slice of records with the selected location and vessel ids. Returns null when
        /// there is nothing to save.
        /// </summary>
        private InventoryDetailRequest GetStockUpdateRequest(List<VesselInventoryLocation> inventoriesToSave, int fromIndex)
        {
            InventoryDetailRequest request = null;
            if (inventoriesToSave != null && inventoriesToSave.Any())
            {
                request = new InventoryDetailRequest()
                {
                    PltId = _locationId,
                    VesId = _vesselId,
                    StockDetails = GetInventoryBatch(inventoriesToSave, fromIndex)
                };
            }

            return request;
        }

        /// <summary>
        /// Returns up to _updateBatchSize records starting at fromIndex, stopping at the end of the
        /// list. With 25 records, a size of 10 and fromIndex 20, it returns records 20 to 24.
        /// </summary>
        private List<VesselInventoryLocation> GetInventoryBatch(List<VesselInventoryLocation> inventoriesToSave, int fromIndex)
        {
            if (inventoriesToSave == null || !inventoriesToSave.Any())
            {
                return null;
            }

            // With a batch size of 1, the single record at fromIndex is returned straight away.
            if (_updateBatchSize == 1 && fromIndex < inventoriesToSave.Count)
            {
                return new List<VesselInventoryLocation>() { inventoriesToSave[fromIndex] };
            }

            List<VesselInventoryLocation> returnValue = new List<VesselInventoryLocation>();
            for (int i = fromIndex; i < (fromIndex + _updateBatchSize); i++)
            {
                if (inventoriesToSave.Count > i)
                {
                    returnValue.Add(inventoriesToSave[i]);
                }
                else
                {
                    break;
                }
            }

            return returnValue;
        }

        bool CanSearch()
        {
            return !string.IsNullOrWhiteSpace(_locationId);
        }

        /// <summary>
        /// If any row is new or dirty, the user must confirm losing unsaved data before the search
        /// reloads the list; declining leaves everything as it is.
        /// </summary>
        void SearchSparesPartsByLocation()
        {
            if (InventoryLocationsList != null && InventoryLocationsList.Any(x => x.IsDirty || x.IsNew))
            {
                VMService.DialogService.Confirm("Are you sure you want to navigate away from the tab? You will lose any unsaved data", result =>
                {
                    if (result.HasValue && result.Value)
                    {
                        Search();
                    }
                });
            }
            else
            {
                Search();
            }
        }

        /// <summary>
        /// Opens the add-part gate and reloads the list for the current vessel, location and
        /// zero-stock option. Reset runs before SearchInventory.
        /// </summary>
        private void Search()
        {
            _canNavigateAddPartToLocation = true;
            var request = new InventoryDetailRequest()
            {
                VesId = _vesselId,
                PltId = _locationId,
                ShowZeroStockInventory = ShowZeroStockInventory
            };

            if (InventoryLocationsList != null)
            {
                InventoryLocationsList.Reset();
                InventoryLocationsList.SearchInventory(request);
            }
        }

        bool CanNavigateAddPartToLocation()
        {
            return _canNavigateAddPartToLocation;
        }

        /// <summary>
        /// Copies the current rows' ids, stock values, total and comment, plus their comment flags,
        /// into new view models. It passes them with the vessel id, the location id and this ID to
        /// the add-part search view. The list is null when there are no rows.
        /// </summary>
        void NavigateAddPartToLocation()
        {
            List<InventoryDetailResponseViewModel> InventoryLocations = null;
            if (InventoryLocationsList != null && InventoryLocationsList.Any())
            {
                InventoryLocations = new List<InventoryDetailResponseViewModel>();
                var searchLocations = InventoryLocationsList.ToList();

                foreach (var item in searchLocations)
                {
                    var newItem = new InventoryDetailResponse
                    {
                        VivId = item.VivId,
                        PltId = item.PltId,
                        NewInventoryStock = item.NewInventoryStock,
                        ReconditionedInventoryStock = item.ReconditionedInventoryStock,
                        UsedInventoryStock = item.UsedInventoryStock,
                        TotalLocationStock = item.TotalLocationStock,
                        AdjustComment = item.AdjustComment
                    };
                    var newItemVM = new InventoryDetailResponseViewModel(newItem, this.NavigationContext);
                    newItemVM.IsCommentsReadOnly = item.IsCommentsReadOnly;
                    newItemVM.IsCommentsRequired = item.IsCommentsRequired;
                    InventoryLocations.Add(newItemVM);
                }
            }

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddInventoryStockSearchView(this.NavigationContext, _vesselId, _locationId, ID, InventoryLocations);
        }

        /// <summary>
        /// Receives the parts chosen in the add-part view. Each part is handled in turn and placed
        /// at the top, so the last part in the message ends up first: [A, B] gives B, A, then the
        /// existing rows. A part whose VivId is already listed is moved to the top instead of added
        /// twice.
        /// </summary>
        private void AddPartsToLocation(List<InventoryDetailResponse> partsToAdd)
        {
            if (this.InventoryLocationsList != null)
            {
                if (partsToAdd != null)
                {
                    foreach (var part in partsToAdd)
                    {
                        var existingPart = InventoryLocationsList.Where(x => x.VivId == part.VivId).FirstOrDefault();

                        if (existingPart != null)
                        {
                            this.InventoryLocationsList.Remove(existingPart);
                            this.InventoryLocationsList.Insert(0, existingPart);
                        }
                        else
                        {
                            // New rows re-evaluate commands when their properties change, just as
                            // rows in a freshly built list do.
                            this.InventoryLocationsList.Insert(0, new InventoryDetailResponseViewModel(this.NavigationContext)
                            {
                                Entity = part,
                                PropertiesChanged = new Action(this.RaiseCommandChanges)
                            });
                        }
                    }
                }
            }
            else
            {
                // With no list yet, a new one is built from the parts in their given order.
                this.InventoryLocationsList = new InventoryDetailsEditableCollection(this.NavigationContext, this._vesselId);
                this.InventoryLocationsList.CollectionChanged += this.OnInventoryLocationListChanged;

                this.InventoryLocationsList.AddRange(partsToAdd.Select(x => new InventoryDetailResponseViewModel(this.NavigationContext)
                {
                    Entity = x,
                    PropertiesChanged = new Action(this.RaiseCommandChanges)
                }));
            }

            // Adding parts marks the view model dirty, so Save and Cancel become available.
            this.AddIsDirty();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Receives a location picked in the hierarchy dialog. It sets that location as the
        /// lookup's selected item, then runs the search path, including the unsaved-changes
        /// confirmation.
        /// </summary>
        private void SetLocationLookup(VesselInventoryLocationDetailViewModel selectedLocation)
        {
            if (selectedLocation != null && _locationLookup != null)
            {
                LocationLookup.SelectedItem = new BaseScrollItem<Lookup>(new Lookup
                {
                    Identifier = selectedLocation.PltId,
                    Description = selectedLocation.Name
                });
            }

            SearchSparesPartsByLocation();
        }

        /// <summary>
        /// Every change to the list re-selects the first row and enables the detail panel; an empty
        /// list disables the panel.
        /// </summary>
        private void OnInventoryLocationListChanged(object sender, NotifyCollectionChangedEventArgs eventArgs)
        {
            if (this.InventoryLocationsList != null && InventoryLocationsList.Any())
            {
                this.SpareDetailsView.IsEnabled = true;
                this.SelectedInventory = this.InventoryLocationsList.FirstOrDefault();
            }
            else
            {
                this.SpareDetailsView.IsEnabled = false;
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Broadcasts the selected row, or null when nothing is selected, using the navigation
        /// context's ID as the token so listeners for this tab can show or clear its details.
        /// </summary>
        private void OnSelectedInventoryChanged()
        {
            if (this.SelectedInventory != null)
            {
                Messenger.Default.Send(new SelectionMessage<InventoryDetailResponseViewModel>(this.SelectedInventory, this.NavigationContext.ID, null));
            }
            else
            {
                Messenger.Default.Send(new SelectionMessage<InventoryDetailResponseViewModel>(null, this.NavigationContext.ID, null));
            }
        }

        #endregion

        #region Attribute Helper Methods

        /// <summary>
        ///  Get the attribute lookup list.
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private async Task GetAttributeLookupList(CancellationToken cancelToken)
        {
            var lookupCode = new List<MaintenanceAttributeLookupCode>
            {
                MaintenanceAttributeLookupCode.INVENTORATY_COMMENT
            };

            List<MaintenanceAttributeLookup> attributeLookups = null;
            try
            {
                attributeLookups = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(lookupCode, cancelToken);

            }
            catch (OperationCanceledException)
            {
                return;
            }

            if (attributeLookups != null && attributeLookups.Any())
            {
                CommentCategories = attributeLookups.Where(y => y.LookupCode == MaintenanceAttributeLookupCode.INVENTORATY_COMMENT.GetKeyValue<MaintenanceAttributeLookupCode>()).ToList();
            }
        }

        /// <summary>
        ///  Get the vessel attribute lookup list.
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private async Task GetVesselAttributeList(CancellationToken cancelToken)
        {
            this.AddIsBusy();

            List<Lookup> lookups = null;
            try
            {
                lookups = await VMService.DataService.VesselServiceCoreAPI.GetVesAttributeLookUp(VesselAttributeLookup.GLOBALSETTINGS, cancelToken);
            }
            catch (OperationCanceledException)
            {
                return;
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (lookups != null && lookups.Any(l => l.Identifier == GlobalSettingSpecifics.STOCK_UPDATE_TO_SUPPLY_BATCH_SIZE.GetKeyValue<GlobalSettingSpecifics>()))
            {
                var setting = lookups.FirstOrDefault(l => l.Identifier == GlobalSettingSpecifics.STOCK_UPDATE_TO_SUPPLY_BATCH_SIZE.GetKeyValue<GlobalSettingSpecifics>());
                if (setting != null)
                {
                    bool isInteger = int.TryParse(setting.LongDescription, out _updateBatchSize);
                }
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Unregisters the Messenger handlers first so no message reaches a half-cleaned view
        /// model. Then it cleans up and nulls the child view models, lists and cached commands, and
        /// calls the base cleanup last.
        /// </summary>
        public override void Cleanup()
        {

            Messenger.Default.Unregister<List<InventoryDetailResponse>>(this, this.ID, AddPartsToLocation);
            Messenger.Default.Unregister<VesselInventoryLocationDetailViewModel>(this, this.ID, SetLocationLookup);

            if (_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }

            if (_saveCommand != null)
                _saveCommand = null;

            if (_cancelCommand != null)
                _cancelCommand = null;

            if (_exportCommand != null)
                _exportCommand = null;

            if (this.VesselHeaderDetail != null)
            {
                this.VesselHeaderDetail.Cleanup();
                this.VesselHeaderDetail = null;
            }

            if (this.SelectedVessel != null)
            {
                this.SelectedVessel = null;
            }

            if (this.VesselNextPosition != null)
            {
                this.VesselNextPosition.Cleanup();
                this.VesselNextPosition = null;
            }

            if (this.InventoryLocationsList != null)
            {
                // Removing a newly built Action works because delegates compare equal when target
                // and method match.
                this.InventoryLocationsList.PropertiesChanged -= new Action(this.RaiseCommandChanges);
                this.InventoryLocationsList.CollectionChanged -= this.OnInventoryLocationListChanged;
                this.InventoryLocationsList.Reset();
                this.InventoryLocationsList.Cleanup();
                this.InventoryLocationsList = null;
            }

            if (this.SpareDetailsView != null)
            {
                this.SpareDetailsView.Cleanup();
                this.SpareDetailsView = null;
            }

            if (this.LocationLookup != null)
            {
                this.LocationLookup.Reset();
                this.LocationLookup.Cleanup();
                this.LocationLookup = null;
            }

            if (_addLocationCommand != null)
                _addLocationCommand = null;

            if (_searchCommand != null)
                _searchCommand = null;

            if (_addPartToLocationCommand != null)
                _addPartToLocationCommand = null;

            if (this.SelectedInventory != null)
            {
                this.SelectedInventory.Cleanup();
                this.SelectedInventory = null;
            }

            if (this.SideFilterView != null)
            {
                this.SideFilterView.Cleanup();
                this.SideFilterView = null;
            }

            if (this._commentCategories != null)
            {
                this._commentCategories.Clear();
                this._commentCategories = null;
            }

            _openLocationHierarchyCommand = null;

            base.Cleanup();
        }
        #endregion

        #region DependencyProperties

        /// <summary>
        /// Attached property named "DataGrid", set from XAML on the inventory grid so this view
        /// model can reach the grid for export.
        /// </summary>
        public static readonly DependencyProperty VGridViewPropertyInventory =
        DependencyProperty.RegisterAttached("DataGrid", typeof(VGridView), typeof(InventoryUpdateLocationViewModel), new FrameworkPropertyMetadata(OnDataGridChanged));

        public static void SetDataGrid(DependencyObject element, VGridView value)
        {
            element.SetValue(VGridViewPropertyInventory, value);
        }

        public static VGridView GetDataGrid(DependencyObject element)
        {
            return (VGridView)element.GetValue(VGridViewPropertyInventory);
        }

        /// <summary>
        /// Static, so it is shared by every instance of this view model and holds whichever grid
        /// set the attached property last.
        /// </summary>
        static VGridView dataGrid = null;

        /// <summary>
        /// Stores the element the property is set on, cast to VGridView, rather than the value
        /// assigned.
        /// </summary>
        public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            dataGrid = obj as VGridView;
        }

        #endregion
    }
}

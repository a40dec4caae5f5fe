/*
 * Backs a vessel search screen. It loads vessel status lookups, builds a scrolling vessel list
 * from them, and exposes commands to add a vessel, add or edit a fairplay entry, and export the
 * grid to a spreadsheet. At runtime the list stays null until RefreshAsync runs, so every command
 * check tests for null first. The list's selection and refresh events call RaiseCommandChanges so
 * the export and edit-fairplay buttons re-evaluate. Export may switch the thread culture to the
 * grid's language, writes header and data cells with Telerik's spreadsheet model from the fifth
 * row down, then restores the culture.
 */
using EvraTo.Framework.Vessel.ViewModels.Start.Data;
namespace EvraTo.Framework.Vessel.ViewModels.Start.SubViewModels
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Controls;

    using Telerik.Windows.Controls;
    using Telerik.Windows.Data;
    using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
    using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
    using Telerik.Windows.Documents.Spreadsheet.Model;
    using Telerik.Windows.Documents.Spreadsheet.PropertySystem;

    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModel.Attachments;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource.Controls;
    using EvraTo.Framework.Resource.Helpers;
    using EvraTo.Framework.Vessel.ViewModels.Start.AddVessel;
    using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;

    public class VesselsListViewModel : BaseNavigationViewModel
    {
        #region Private Members
        private GalaSoft.MvvmLight.Command.RelayCommand<VGridView> _exportCommand;
        private VesselsListBaseScrollCollectionViewModel _vesselList;
        private RelayCommand _addCommand;
        /// <summary>
        /// Holds the thread culture replaced by SetCulture; it stays null when no switch happened,
        /// which tells RestoreCulture to do nothing.
        /// </summary>
        private CultureInfo cultureToRestore;
        private Telerik.Windows.Documents.Spreadsheet.Model.CellBorder borderBlack;
        #endregion


        #region Public Properties
        /// <summary>
        /// Set raises a property change only when the instance differs, so the view rebinds after
        /// each RefreshAsync.
        /// </summary>
        public VesselsListBaseScrollCollectionViewModel VesselList
        {
            get
            {
                return this._vesselList;
            }
            set
            {
                this.Set(() => this.VesselList, ref this._vesselList, value);
            }
        }
        

        /// <summary>
        /// Commands are created on first read and cached. RaiseCommandChanges only notifies the
        /// ones already created, and Cleanup nulls them so they are rebuilt on next use.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand AddCommand
        {
            get
            {
                return this._addCommand ?? (this._addCommand = new GalaSoft.MvvmLight.Command.RelayCommand(this.AddVessel));
            }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand<VGridView> ExportCommand
        {
            get
            {
                return this._exportCommand ?? (this._exportCommand = new GalaSoft.MvvmLight.Command.RelayCommand<VGridView>(ExportVesselList, CanExport));
            }
        }

        private RelayCommand _addFairplayCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand AddFairplayCommand
        {
            get
            {
                return this._addFairplayCommand ?? (this._addFairplayCommand = new GalaSoft.MvvmLight.Command.RelayCommand(AddFairplay));
            }
        }
        private RelayCommand _editFairplayCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand EditFairplayCommand
        {
            get
            {
                // Unlike the add commands, this one has a CanExecute, so it needs
                // RaiseCommandChanges whenever the selection changes.
                return this._editFairplayCommand ?? (this._editFairplayCommand = new GalaSoft.MvvmLight.Command.RelayCommand(EditFairplay, CanEditFairplay));
            }
        }
        #endregion


        #region Constructors
        public VesselsListViewModel()
            : base("Vessel Search", "Vessel Search", new Common.Model.Icons.ResourceIcon("VesselGeometry"))
        {
            // Only the designer gets an empty list here; a running screen gets its list from
            // RefreshAsync.
            if (this.IsInDesignMode)
            {
                this.VesselList = new VesselsListBaseScrollCollectionViewModel();
            }
            
        }
        #endregion


        #region Public Functions
        public async override Task RefreshAsync(object parameter)
        {
            // Cancels any refresh still in flight before starting a new one, so an older, slower
            // call cannot replace the list after a newer one.
            this.ReleaseCurrentCancelationToken();
            CancellationToken ct = this.CreateCurrentCancelationToken();
            List<Lookup> itemSource = null;
            this.AddIsBusy();
            try
            {
                itemSource = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselStatus(ct);
                // A cancelled token means a later refresh has taken over, so this call leaves the
                // list untouched.
                if (ct.IsCancellationRequested)
                    return;
            }
            catch(OperationCanceledException)
            {
                return;
            }
            finally
            {
                // The busy counter is decremented on every path, including cancellation and
                // exceptions other than OperationCanceledException, which still propagate.
                this.RemoveIsBusy();
            }

            // A new list object is built on every refresh rather than refilled, so the event
            // subscriptions below are attached to that new instance.
            this.VesselList = new VesselsListBaseScrollCollectionViewModel(this.NavigationContext, itemSource);

            this.VesselList.OnSelectedVesselChanged += new Action(this.RaiseCommandChanges);
            this.VesselList.OnRefreshComplete += new Action(this.RaiseCommandChanges);
        }

        public override void RaiseCommandChanges()
        {
            // Null means the command was never read by the view, so there is nothing to notify.
            if (this._exportCommand != null)
            {
                this._exportCommand.RaiseCanExecuteChanged();
            }
            if (this._editFairplayCommand != null)
            {
                this._editFairplayCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion


        #region Private Functions
        /// <summary>
        /// Navigates to add vessel screen.
        /// </summary>
        private void AddVessel()
        {
            this.VMService.ModuleNavigationService.Vessel.VesselNavigateAddVessel(this.NavigationContext);
        }
        /// <summary>
        /// Navigates to the add fairplay screen
        /// </summary>
        private void AddFairplay()
        {
            VMService.ModuleNavigationService.Vessel.VesselNavigateAddEditFairplay(NavigationContext);
        }
        /// <summary>
        /// Navigates to the edit fairplay page
        /// </summary>
        private void EditFairplay()
        {
            // SelectedItem is dereferenced without a check; CanEditFairplay keeps the command
            // disabled unless a selected vessel with an id exists. OnFairPlayEdit is passed as the
            // completion callback.
            VMService.ModuleNavigationService.Vessel.VesselNavigateAddEditFairplay(NavigationContext, VesselList.SelectedItem.VesselId, OnFairPlayEdit);
        }

        private bool CanEditFairplay()
        {
            // Enabled only for a selected vessel with a non-blank id whose status id equals the
            // key mapped to VesselStatus.Fairplay; any other status disables editing.
            return this.VesselList != null && this.VesselList.SelectedItem != null 
                && !string.IsNullOrWhiteSpace(this.VesselList.SelectedItem.VesselId)  
                && this.VesselList.SelectedItem.VesselStatusId == EnumsHelper.GetKeyValue<VesselStatus>(VesselStatus.Fairplay);
        }

        /// <summary>
        /// Action performed when adding or editing fairplay has been completed
        /// </summary>
        /// <param name="vesselId">Vessel edited or created</param>
        private async void OnFairPlayEdit(string vesselId)
        {
            // Reloads only the edited vessel's row instead of the whole list.
            if (this.VesselList != null)
                await this.VesselList.RefreshVesselItem(vesselId);
        }

        private bool CanExport(VGridView contentTemplate)
        {
            // The grid argument is ignored; export is allowed as soon as the list holds at least
            // one item.
            return this.VesselList != null && VesselList.Any();
        }
        /// <summary>
        /// Static, so it is shared by all instances; SetCulture reads it, which is why
        /// ExportVesselList assigns it first.
        /// </summary>
        static VGridView dataGrid;
        private void ExportVesselList(VGridView contentTemplate)
        {
            dataGrid = contentTemplate;
            SetCulture();
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            // Slashes and backslashes in the short date become dashes so the name is usable as a
            // file name, followed by hour, minute and second without zero padding. The null
            // argument formats as empty, so the filter label begins with a space.
            var saveFileDialog = new System.Windows.Forms.SaveFileDialog()
            {
                FileName = string.Format("Vessel_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second),
                Filter = string.Format("{0} Excel Files|*{1}", null, formatProvider.SupportedExtensions.First())
            };


            try
            {
                // Any result other than Cancel goes on to write the workbook into the stream the
                // dialog opens.
                if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
                {
                    using (Stream output = saveFileDialog.OpenFile())
                    {
                        Workbook workbook = this.CreateWorkbook(dataGrid);
                        formatProvider.Export(workbook, output);
                    }
                }
                else
                {
                    // Clearing the name on cancel is what suppresses the success alert and file
                    // launch below.
                    saveFileDialog.FileName = string.Empty;
                }
            }
            finally
            {
                // The culture is restored whether the export completed, was cancelled or failed.
                this.RestoreCulture();
            }

            if (saveFileDialog != null && !string.IsNullOrEmpty(saveFileDialog.FileName))
            {
                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, "Data exported succesfully");
                // Opens the written file with the application the system associates with its
                // extension.
                System.Diagnostics.Process.Start(saveFileDialog.FileName);
            }
        }
        private Workbook CreateWorkbook(RadGridView grid)
        {
            Workbook workbook = new Workbook();

            Worksheet worksheet = workbook.Worksheets.Add();

            // Turns off undo history so the many cell writes below are not recorded.
            workbook.History.IsEnabled = false;

            // Get only visible columns.
            var columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();

            // Hidden columns and the column named GridViewDataColumnSetZero are excluded. The same
            // filtered list drives the helpers, headers and data, so they stay aligned column for
            // column.
            columns.RemoveAll(x => x.IsVisible == false || x.Name == "GridViewDataColumnSetZero");
            worksheet = SpreadsheetHelper.AddImageHeader(worksheet, columns.Count);
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);
            worksheet = SpreadsheetHelper.SetFormatForColumn(worksheet, columns);

            int offsetIndex = 0;
            // With headers, the data starts one row lower so it sits directly beneath them.
            if (grid.ShowColumnHeaders)
            {
                this.AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                offsetIndex = 1;
            }

            // Exports grid.Items, the items the grid itself holds, starting at column 0.
            this.AddDataRows(workbook, worksheet, offsetIndex, 0, grid.Items, columns);

            return workbook;
        }
        private void RestoreCulture()
        {
            if (this.cultureToRestore != null)
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = this.cultureToRestore;
                this.cultureToRestore = null;
            }
        }
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            // For any non-negative group count, this offset ends up 0, so headers always start at
            // the first column.
            int columnOffsetIndex = numberOfGroupDescriptors;
            if (columnOffsetIndex > 0)
            {
                columnOffsetIndex = 0;
            }

            // Header row index 4 is the fifth sheet row; 30.75 points converts to 30.75 / 0.75 =
            // 41 pixels.
            worksheet.Rows[4].SetHeight(new RowHeight(this.PointToPixelConverter(30.75), true));
            var style = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            style = SpreadsheetHelper.SetGridHeaderRowStyle(style);

            var columnGroupName = Convert.ToString(columns[0].ColumnGroupName) ?? string.Empty;

            var cellIndex = new CellIndex(11, columnOffsetIndex);

            for (int c = 0; c < columns.Count; c++)
            {
                // Header text comes from a TextBlock header, from the first TextBlock inside a
                // Grid header, or else from ToString; it is always upper-cased.
                if (columns[c].Header is TextBlock)
                {
                    worksheet.Cells[4, columnOffsetIndex + c].SetValue(((columns[c].Header as TextBlock).Text).ToUpper());
                }
                else if (columns[c].Header is Grid)
                {
                    Grid header = columns[c].Header as Grid;
                    worksheet.Cells[4, columnOffsetIndex + c].SetValue((header.FindChildByType<TextBlock>().Text).ToUpper());
                }
                else
                {
                    worksheet.Cells[4, columnOffsetIndex + c].SetValue((columns[c].Header.ToString()).ToUpper());
                }

                // Applies the style registered above by name; the style must exist in
                // workbook.Styles before cells refer to it.
                worksheet.Cells[4, columnOffsetIndex + c].SetStyleName("GridHeaderRowStyle");
            }
        }

        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            // Registered once per workbook, then applied to every data cell by name.
            var style = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            style = SpreadsheetHelper.SetGridDataRowStyle(style);

            for (int i = 0; i < items.Count; i++)
            {
                // Each item's height is set on row 5 + i, which matches the data rows when a
                // header row is present.
                worksheet.Rows[5 + i].SetHeight(new RowHeight(this.PointToPixelConverter(20), true));
                for (int j = 0; j < columns.Count; j++)
                {
                    var cellValue = columns[j].GetValueForItem(items[i]);
                    // Example: with headers, startRowIndex is 1, so item 0 lands on row 1 + 0 + 4
                    // = 5, just below the header at row 4.
                    var rowIndex = startRowIndex + i + 4;
                    var columnIndex = startColumnIndex + j;

                    double number = 0;

                    // The check is true for any boxed DateTime. Other values that parse as a
                    // double under the current thread culture are written as numbers; this is why
                    // SetCulture runs first, since "1,5" parses as 1.5 only in a comma-decimal
                    // culture.
                    if (cellValue is DateTime?)
                    {
                        worksheet.Cells[rowIndex, columnIndex].SetValue((DateTime)cellValue);
                    }
                    else if (double.TryParse(Convert.ToString(cellValue), out number))
                    {
                        worksheet.Cells[rowIndex, columnIndex].SetValue(number);
                    }
                    else
                    {
                        // Convert.ToString returns an empty string for null, so missing values
                        // become blank text cells.
                        worksheet.Cells[rowIndex, columnIndex].SetValue(Convert.ToString(cellValue) ?? string.Empty);
                    }

                    worksheet.Cells[rowIndex, columnIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }
        // convert point to pixel
        private double PointToPixelConverter(double point)
        {
            // One point is 1/72 inch and one pixel is 1/96 inch, so pixels = points / 0.75; for
            // example, 20 points gives about 26.67 pixels.
            return (point / 0.75);
        }

        private void SetCulture()
        {
            // The culture is switched only when the grid is set to respect its localization
            // language.
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo cultureInfo = null;
                cultureInfo = dataGrid.Language.GetSpecificCulture();

                // The original culture is saved only when it actually changes, so RestoreCulture
                // never overwrites a culture it did not replace.
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, cultureInfo.Name, StringComparison.OrdinalIgnoreCase))
                {
                    this.cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = cultureInfo;
                }
            }
        }
        #endregion

        public override void Cleanup()
        {
            // Handlers are detached before the list's own cleanup so its events no longer reach
            // this view model once it is torn down.
            if(this.VesselList != null)
            {
                this.VesselList.OnRefreshComplete -= this.RaiseCommandChanges;
                this.VesselList.OnSelectedVesselChanged -= this.RaiseCommandChanges;
                this.VesselList.Cleanup();
                this.VesselList = null;
            }
            if(this._addCommand != null)
            {
                this._addCommand = null;
            }
            this._addFairplayCommand = null;
            this._editFairplayCommand = null;
            this._exportCommand = null;

            this.cultureToRestore = null;
            this.borderBlack = null;
            
            AddEditFairplayDialogViewModel.CleanupPersitentCache();

            // Base cleanup runs last, after this class has released everything it holds.
            base.Cleanup();
        }
    }
}

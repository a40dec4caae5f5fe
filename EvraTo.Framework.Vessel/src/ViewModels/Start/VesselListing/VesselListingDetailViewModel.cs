/*
 * Backs the vessel listing screen by owning the listing collection for the selected menu item, a
 * position detail panel hooked into that listing's context menu, and an Excel export of the grid.
 * Initialise builds a system-wide listing once, and each qualifying Refresh cleans up and replaces
 * both the listing and the position detail. Every listing it creates reports refresh completion to
 * OnVesselListRefreshed, which re-checks whether export is allowed. Export switches the thread
 * culture to the grid's language, asks for a file, builds a workbook from the visible bound
 * columns and items, writes it as xlsx and then restores the culture.
 */
#region Using Directives

using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Forms;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts;
using SD.LLBLGen.Pro.ORMSupportClasses;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;
#endregion

namespace EvraTo.Framework.Vessel.ViewModels.Start.VesselListing
{
    public class VesselListingDetailViewModel : DetailViewModel
    {
        #region Fields
        /// <summary>
        /// Holds the culture to put back. It is non-null only after SetCulture has actually
        /// switched cultures and until RestoreCulture runs.
        /// </summary>
        private System.Globalization.CultureInfo cultureToRestore;
        private CellBorder borderBlack;
        private string _vesselHeaderName;
        private bool _isDetailVisible;
        private VesselFilterItem _selectedTreeItem;
        private VesselListingCollectionViewModel _vesselListing;
        private VesselListingPositionDetailViewModel _vesselListingPositionDetail;
        private Action _onVesselChangedFromCollection;
        private RelayCommand<VGridView> _exportCommand;
        /// <summary>
        /// Static, so every instance shares the grid last passed to an export. ExportVesselList
        /// assigns it before SetCulture reads it, so that order must be kept.
        /// </summary>
        private static VGridView dataGrid;
        #endregion

        #region Properties

        public string VesselHeaderName
        {
            get { return _vesselHeaderName; }
            set { base.Set(() => VesselHeaderName, ref _vesselHeaderName, value); }
        }

        public bool IsDetailVisible
        {
            get { return _isDetailVisible; }
            set { base.Set(() => IsDetailVisible, ref _isDetailVisible, value); }
        }

        public VesselFilterItem SelectedTreeItem
        {
            get { return _selectedTreeItem; }
            set { base.Set(() => SelectedTreeItem, ref _selectedTreeItem, value); }
        }

        public VesselListingCollectionViewModel VesselListing
        {
            get { return _vesselListing; }
            set { base.Set(() => this.VesselListing, ref _vesselListing, value); }
        }

        public VesselListingPositionDetailViewModel VesselListingPositionDetail
        {
            get { return _vesselListingPositionDetail; }
            set { base.Set(() => VesselListingPositionDetail, ref _vesselListingPositionDetail, value); }
        }

        public RelayCommand<VGridView> ExportCommand
        {
            // Created on first access. Its enabled state is re-queried only when a listing
            // finishes refreshing.
            get { return this._exportCommand ?? (this._exportCommand = new RelayCommand<VGridView>(ExportVesselList, CanExport)); }
        }
        #endregion

        /// <summary>
        /// The callback is handed to every listing collection this view model creates, until
        /// Cleanup clears it.
        /// </summary>
        public VesselListingDetailViewModel(INavigationContext context, Action onVesselChangedFromCollection)
            : base(context)
        {
            _onVesselChangedFromCollection = onVesselChangedFromCollection;
        }

        /// <summary>
        /// Parameterless constructor for the designer. It fills one sample vessel and a sample tree
        /// item only when IsInDesignMode is true.
        /// </summary>
        public VesselListingDetailViewModel()
            : base(NavigationContext.DesignContext())
        {


            if (this.IsInDesignMode)
            {

                VesselListing = new VesselListingCollectionViewModel(NavigationContext.DesignContext(), new UserMenuItem(), null, null);
                VesselListing.AddRange(new List<SearchVesselViewModel>()
                    {
                        new SearchVesselViewModel(new SearchVessel()
                    {
                        VesselName = "FRONT ACE",
                        Type = "Tanker",
                        IMO = "9012824",
                        Flag = "Liberia",
                        CallSign = "ELYQ3",
                        Client = "Northwind Shipping",
                        ManagementType = "Post Fixture",
                        ManagementStartDate = new DateTime(2002, 7, 31),
                        Tonnage = 144652,
                        DeadWeight = 275546,
                        Size = "Suezmax LR2"
                    }, NavigationContext)
                    });

                SelectedTreeItem = new VesselFilterItem(NavigationContext.DesignContext(), null,
                                                        new UserMenuItem(), true);
                SelectedTreeItem.Entity = new UserMenuItem();
                SelectedTreeItem.Entity.DisplayText = "Responsibilities";
                VesselHeaderName = "Vessel Details";
            }

        }

        #region Public methods

        public override void Initialise()
        {
            // Only the first call builds the system listing. Later selections replace it through
            // Refresh.
            if (this.VesselListing == null)
            {
                VesselHeaderName = EnumsHelper.GetDescription(UserMenuItemType.System);

                this.VesselListing = new VesselListingCollectionViewModel(this.NavigationContext, new UserMenuItem { DisplayText = EnumsHelper.GetDescription(UserMenuItemType.System), UserMenuItemType = UserMenuItemType.System }, _onVesselChangedFromCollection, null);
                // Without this subscription, export would stay disabled after the data arrives,
                // because CanExport is not re-checked otherwise.
                this.VesselListing.OnRefreshComplete += OnVesselListRefreshed;
                this.VesselListing.Refresh();
            }

            base.Initialise();
        }

        private void OnVesselListRefreshed()
        {
            if (ExportCommand != null)
            {
                // Makes the bound export control call CanExport again now that the listing has
                // items.
                ExportCommand.RaiseCanExecuteChanged();
            }
        }

        public override void Refresh(object parameter)
        {
            // A parameter that is not a VesselFilterItem becomes null here. The current listing is
            // then kept and only the visibility sync below runs.
            SelectedTreeItem = parameter as VesselFilterItem;

            // The three folder types and TendBidSite do not rebuild the listing, so the previously
            // shown vessels stay on screen.
            if (SelectedTreeItem != null && SelectedTreeItem.Entity != null &&
                !SelectedTreeItem.Entity.UserMenuItemType.Equals(UserMenuItemType.MyListFolder) &&
                !SelectedTreeItem.Entity.UserMenuItemType.Equals(UserMenuItemType.LegacyFolder) &&
                !SelectedTreeItem.Entity.UserMenuItemType.Equals(UserMenuItemType.FavouriteFolder) &&
                !SelectedTreeItem.Entity.UserMenuItemType.Equals(UserMenuItemType.TendBidSite))
            {
                // The plain vessel list gets a fixed header, while any other item shows its own
                // display text.
                if (SelectedTreeItem.Entity.UserMenuItemType.Equals(UserMenuItemType.VesselList))
                {
                    VesselHeaderName = "Vessel Details";
                }
                else
                {
                    VesselHeaderName = SelectedTreeItem.Entity.DisplayText;
                }

                if (this.VesselListing != null)
                {
                    // The old listing is cleaned up before the new one takes its place.
                    this.VesselListing.Cleanup();
                    this.VesselListing = null;
                }

                this.VesselListing = new VesselListingCollectionViewModel(this.NavigationContext, SelectedTreeItem.Entity, _onVesselChangedFromCollection, SelectedTreeItem.ParentMenuItemType);
                this.VesselListing.OnRefreshComplete += OnVesselListRefreshed;
                this.VesselListing.Refresh();

                if (this.VesselListing != null)
                {
                    // A new position detail is built for each new listing. It starts with the
                    // current IsDetailVisible value, so the panel keeps its open or closed state
                    // across selections.
                    VesselListingPositionDetail = new VesselListingPositionDetailViewModel(this.NavigationContext, IsDetailVisible);

                    if (this.VesselListing.MasterContextMenu != null)
                    {
                        // Only the first show-details menu entry is appended to the listing's
                        // master context menu.
                        this.VesselListing.MasterContextMenu.Add(VesselListingPositionDetail.ShowDetailsMenu.FirstOrDefault());
                    }   
                }
            }

            if (VesselListingPositionDetail != null)
            {
                // This runs even when the listing was not rebuilt, so the flag always follows the
                // panel's own visibility.
                IsDetailVisible = VesselListingPositionDetail.IsVisible;
            }

        }

        #endregion

        #region Export Methods

        /// <summary>
        /// The grid argument is ignored. Export is allowed only when a listing exists and holds at
        /// least one vessel.
        /// </summary>
        private bool CanExport(VGridView dataGrid)
        {
            return this.VesselListing != null && this.VesselListing.Any();
        }

        private void ExportVesselList(VGridView contentTemplate)
        {
            // Stored in the shared static field because SetCulture reads the grid from there.
            dataGrid = contentTemplate;

            // The culture is switched before the workbook is built so that dates and numbers are
            // formatted in the grid's language; RestoreCulture puts it back after the dialog,
            // whether it was cancelled, completed or failed.
            SetCulture();

            var formatProviders = new XlsxFormatProvider();

            var sfd = new SaveFileDialog();
            // Uses the short date of the already switched culture with slashes replaced, and
            // unpadded time parts. For example, 31/07/2002 at 09:05:07 gives "Vessel_31-07-2002
            // 9-5-7".
            sfd.FileName = $"Vessel_{DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")} {DateTime.Now.Hour}-{DateTime.Now.Minute}-{DateTime.Now.Second}";
            // The null argument formats as empty, so the filter reads " Excel Files|*" followed by
            // the provider's first supported extension.
            sfd.Filter = String.Format("{0} Excel Files|*{1}", null, formatProviders.SupportedExtensions.First());
            try
            {
                // Any dialog result other than Cancel goes on to write the file.
                if (sfd.ShowDialog() != DialogResult.Cancel)
                {
                    using (Stream stream = sfd.OpenFile())
                    {
                        Workbook workbook = this.CreateWorkbook(dataGrid);
                        formatProviders.Export(workbook, stream);
                    }
                }
                else
                {
                    // An emptied file name is the signal further down that nothing was saved.
                    sfd.FileName = String.Empty;
                }
            }
            finally
            {
                this.RestoreCulture();
            }

            // Reached only if no exception escaped. It confirms the export and opens the saved
            // file with its associated application.
            if (sfd != null && !String.IsNullOrEmpty(sfd.FileName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Data exported succesfully");
                Process.Start(sfd.FileName);
            }
        }

        /// <summary>
        /// Builds the sheet layout: the helper's image header at the top, column widths and
        /// formats, a header row at row 4 and data rows below it.
        /// </summary>
        private Workbook CreateWorkbook(RadGridView grid)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();
            // Turns off undo history so the bulk cell writes are not recorded as undo steps.
            workbook.History.IsEnabled = false;

            // Columns are taken in on-screen order, and only bound columns are exported.
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            // Hidden columns and the column with this exact name are left out of every later step,
            // including the column count given to the header image.
            columns.RemoveAll(x => !x.IsVisible || x.Name == "GridViewDataColumnSetZero");

            worksheet = SpreadsheetHelper.AddImageHeader(worksheet, columns.Count);
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);

            worksheet = SpreadsheetHelper.SetFormatForColumn(worksheet, columns);
            int currentRowIndex = 0;
           
            if (grid.ShowColumnHeaders)
            {
                this.AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                // With headers shown, AddDataRows adds 4 to this value, so the first item lands on
                // row 5. Without headers it lands on row 4.
                currentRowIndex = 1;
            }
            
            this.AddDataRows(workbook, worksheet, currentRowIndex, 0, grid.Items, columns);           

            return workbook;
        }

        private void RestoreCulture()
        {
            // Does nothing when SetCulture made no switch, because the grid's culture already
            // matched.
            if (cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = cultureToRestore;
                cultureToRestore = null;
            }
        }

        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            // Data rows, column widths and formats all start at column 0, so the header starts
            // there too, whatever the number of group descriptors.
            int startIndex = 0;
            // The header row is always sheet row 4. Its 30.75 points convert to 41 pixels.
            worksheet.Rows[4].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));
            // The style is registered once under a name, and each header cell refers to it by that
            // name.
            CellStyle cellStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            cellStyle = SpreadsheetHelper.SetGridHeaderRowStyle(cellStyle);
            string previousGroupvalue = Convert.ToString(columns[0].ColumnGroupName) ?? string.Empty;
            CellIndex rowIndex = new CellIndex(11, startIndex);
            for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
            {
                // Header text comes from a TextBlock header, from the first TextBlock inside a
                // Grid header, or from the header's ToString, and is always upper-cased.
                if (columns[columnIndex].Header is TextBlock)
                {
                    worksheet.Cells[4, startIndex + columnIndex].SetValue(((columns[columnIndex].Header as TextBlock).Text).ToUpper());
                }
                else if (columns[columnIndex].Header is Grid)
                {
                    Grid grd = columns[columnIndex].Header as Grid;
                    worksheet.Cells[4, startIndex + columnIndex].SetValue(grd.FindChildByType<TextBlock>().Text.ToUpper());
                }
                else
                {
                    worksheet.Cells[4, startIndex + columnIndex].SetValue(columns[columnIndex].Header.ToString().ToUpper());
                }

                worksheet.Cells[4, startIndex + columnIndex].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Writes one row per item and one cell per exported column, each cell taking the value the
        /// column shows for that item.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, System.Collections.IList items, IList<GridViewBoundColumnBase> columns)
        {
            CellStyle cellStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            cellStyle = SpreadsheetHelper.SetGridDataRowStyle(cellStyle);

            for (int rowIndex = 0; rowIndex < items.Count; ++rowIndex)
            {
                // Each data row is 20 points high, which is about 26.67 pixels.
                worksheet.Rows[5 + rowIndex].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                
                for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
                {
                    object valueForItem = columns[columnIndex].GetValueForItem(items[rowIndex]);
                    // For example, with headers shown (startRowIndex 1), item 0 goes to row 5 and
                    // item 2 goes to row 7.
                    int currentRowIndex = startRowIndex + rowIndex + 4 ;
                    int currentColumnIndex = startColumnIndex + columnIndex;

                    double result = 0;

                    // A boxed DateTime matches this test, but null does not. Dates are written as
                    // text in the current culture's short date format.
                    if (valueForItem is DateTime?)
                    {
                        DateTime? date = valueForItem as DateTime?;
                        worksheet.Cells[currentRowIndex, currentColumnIndex].SetValue(date.HasValue ? date.Value.ToShortDateString() : "");
                    }
                    else if (Double.TryParse(Convert.ToString(valueForItem), out result))
                    {
                        worksheet.Cells[currentRowIndex, currentColumnIndex].SetValue(result);
                    }
                    else
                    {
                        worksheet.Cells[currentRowIndex, currentColumnIndex].SetValue(Convert.ToString(valueForItem) ?? string.Empty);
                    }
                    worksheet.Cells[currentRowIndex, currentColumnIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }

        private double PointToPixelConverter(double point)
        {
            // Assumes 96 pixels per inch, where one point is 4/3 of a pixel. For example, 30.75
            // points become 41 pixels.
            return point / 0.75;
        }

        private void SetCulture()
        {
            // The culture changes only when the grid is set to respect its localization language.
            // It then uses the specific culture for the grid's Language.
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                System.Globalization.CultureInfo culture = null;
                culture = dataGrid.Language.GetSpecificCulture();

                // Names are compared case-insensitively. When they already match, nothing is
                // stored and RestoreCulture will do nothing.
                if (!string.Equals(System.Threading.Thread.CurrentThread.CurrentCulture.Name, culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        #endregion
        public override void Cleanup()
        {
            if (SelectedTreeItem != null)
            {
                SelectedTreeItem.Cleanup();
                SelectedTreeItem = null;
            }

            if (this.VesselListing != null)
            {
                // The handler is detached before cleanup so the finished listing no longer calls
                // back into this view model.
                this.VesselListing.OnRefreshComplete -= OnVesselListRefreshed;
                this.VesselListing.Cleanup();
                this.VesselListing = null;
            }

            if (VesselListingPositionDetail != null)
            {
                VesselListingPositionDetail.Cleanup();
                VesselListingPositionDetail = null;
            }

            // Drops the callback so later listings built by this instance cannot call it.
            _onVesselChangedFromCollection = null;

            base.Cleanup();
        }
    }
}

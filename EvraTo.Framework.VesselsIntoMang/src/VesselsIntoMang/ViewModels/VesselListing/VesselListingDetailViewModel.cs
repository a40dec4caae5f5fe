/*
 * Builds the vessel list panel and its Excel export. Initialise loads an all-vessels listing the
 * first time. Refresh replaces the listing and a companion position-detail panel whenever a menu
 * item or a previewed vessel is chosen. ExportVesselList finds the grid inside the given presenter
 * and switches the thread culture to the grid's language. It then builds a workbook from the
 * grid's bound columns and items, writes it to the chosen file and restores the culture. Every
 * listing raises OnRefreshComplete, which re-evaluates whether export is enabled, and Cleanup
 * detaches that handler and disposes all child view models.
 */
using System.Globalization;
using System.Threading;
using System.Windows;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Services;
using System.Windows.Controls;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Common;
using Telerik.Windows.Controls.GridView.Printing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.VesselsIntoMang.ViewModels.VesselListing.Data;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.VesselsIntoMang.ViewModels.VesselListing
{
  public class VesselListingDetailViewModel : DetailViewModel
  {
    #region Properties

    private string _vesselHeaderName;
    public string VesselHeaderName
    {
      get
      {
        return _vesselHeaderName;
      }
      set
      {
        Set(() => VesselHeaderName, ref _vesselHeaderName, value);
      }
    }

    private bool _isDetailVisible;
    public bool IsDetailVisible
    {
      get
      {
        return _isDetailVisible;
      }
      set
      {
        Set(() => IsDetailVisible, ref _isDetailVisible, value);
      }
    }

    private VesselFilterItem _selectedTreeItem;
    public VesselFilterItem SelectedTreeItem
    {
      get
      {
        return _selectedTreeItem;
      }
      set
      {
        Set(() => SelectedTreeItem, ref _selectedTreeItem, value);
      }
    }

    /// <summary>
    /// The current listing. It is rebuilt by Refresh, and each instance is created with the stored
    /// vessel-changed callback.
    /// </summary>
    private VesselListingCollectionViewModel _vesselListing;
    public VesselListingCollectionViewModel VesselListing
    {
      get
      {
        return _vesselListing;
      }
      set
      {
        Set(() => VesselListing, ref _vesselListing, value);
      }
    }

    /// <summary>
    /// The position panel. It is recreated on each accepted Refresh and its visibility is copied
    /// back into IsDetailVisible.
    /// </summary>
    private VesselListingPositionDetailViewModel _vesselListingPositionDetail;

    public VesselListingPositionDetailViewModel VesselListingPositionDetail
    {
      get
      {
        return _vesselListingPositionDetail;
      }
      set
      {
        Set(() => VesselListingPositionDetail, ref _vesselListingPositionDetail, value);
      }
    }

    /// <summary>
    /// Callback handed to every listing this view model creates. Cleanup drops it.
    /// </summary>
    private Action _onVesselChangedFromCollection;

    #region Export Command

    private RelayCommand<ContentPresenter> _exportCommand;
    /// <summary>
    /// Created once, on first access. It stays disabled until CanExport finds at least one vessel
    /// in the listing.
    /// </summary>
    public RelayCommand<ContentPresenter> ExportCommand { get { return _exportCommand ?? (_exportCommand = new RelayCommand<ContentPresenter>(ExportVesselList, CanExport)); } }

    #endregion Export Command

    #endregion Properties

    #region Constructor

    /// <summary>
    /// Runtime constructor. The callback is kept rather than used here, because listings are only
    /// created later by Initialise or Refresh.
    /// </summary>
    public VesselListingDetailViewModel(INavigationContext context, Action onVesselChangedFromCollection)
      : base(context)
    {
      _onVesselChangedFromCollection = onVesselChangedFromCollection;
    }

    /// <summary>
    /// Designer-only constructor. It fills sample data only when IsInDesignMode is true, so at
    /// runtime it just passes the design context to the base.
    /// </summary>
    public VesselListingDetailViewModel()
      : base(NavigationContext.DesignContext())
    {
      if (IsInDesignMode)
      {
        VesselListing = new VesselListingCollectionViewModel(NavigationContext.DesignContext(), new UserMenuItem(), null, null);
        VesselListing.AddRange(new List<SearchVesselViewModel>
        {
          new SearchVesselViewModel(new SearchVessel()
          {
            VesselName = "FRONT ACE",
            Type = "Tanker",
            IMO = "9012824",
            Flag = "Liberia",
            CallSign = "ELYQ3",
            Client = "Example Tankers",
            ManagementType = "Post Fixture",
            ManagementStartDate = new DateTime(2002, 7, 31),
            Tonnage = 144652,
            DeadWeight = 275546,
            Size = "Suezmax LR2"
          }, NavigationContext),
        });

        SelectedTreeItem = new VesselFilterItem(NavigationContext.DesignContext(), null, new UserMenuItem(), true);
        SelectedTreeItem.Entity = new UserMenuItem();
        SelectedTreeItem.Entity.DisplayText = "Responsibilities";
        VesselHeaderName = "Vessel Details";
      }
    }

    #endregion Constructor

    #region Methods

    /// <summary>
    /// Only builds a listing when none exists yet, so a Refresh that ran earlier is not
    /// overwritten. The header and the menu item both take their text from the AllVessels enum
    /// description.
    /// </summary>
    public override void Initialise()
    {
      if (VesselListing == null)
      {
        VesselHeaderName = EnumsHelper.GetDescription(UserMenuItemType.AllVessels);
        VesselListing = new VesselListingCollectionViewModel(NavigationContext, new UserMenuItem()
        {
          DisplayText = EnumsHelper.GetDescription(UserMenuItemType.AllVessels),
          UserMenuItemType = UserMenuItemType.AllVessels
        }, _onVesselChangedFromCollection, null);

        // Subscribe before Refresh so a load that completes is seen and the export button can
        // become enabled.
        VesselListing.OnRefreshComplete += OnVesselListRefreshed;
        VesselListing.Refresh();
      }
      base.Initialise();
    }

    /// <summary>
    /// Data arrives after the command was first evaluated, so CanExecute has to be re-queried once
    /// each refresh finishes.
    /// </summary>
    private void OnVesselListRefreshed()
    {
      if (this.ExportCommand != null)
      {
        this.ExportCommand.RaiseCanExecuteChanged();
      }
    }

    public override void Refresh(object parameter)
    {
      // A vessel picked in the side list is shown as the lookup shows one: as that vessel's instance.
      var preview = parameter as EvraTo.Framework.Common.Module.ViewModel.Dashboard.VesselPreviewViewModel;
      // A preview is wrapped in a new filter item of type LeftVesselInstance, keyed by the
      // vessel's Id. Any other parameter is used only if it is a VesselFilterItem, otherwise null.
      SelectedTreeItem = preview?.Entity != null
          ? new VesselFilterItem(NavigationContext, null, new UserMenuItem { DisplayText = preview.Entity.Name, Identifier = preview.Entity.Id, UserMenuItemType = UserMenuItemType.LeftVesselInstance }, true)
          : parameter as VesselFilterItem;
      // The setup, search, VesselTimeLindness and communication menu types leave the current
      // listing and panel untouched. Only the visibility sync at the end still runs for them.
      if (SelectedTreeItem != null && SelectedTreeItem.Entity != null && !SelectedTreeItem.Entity.UserMenuItemType.Equals(UserMenuItemType.UserSetup) && !SelectedTreeItem.Entity.UserMenuItemType.Equals(UserMenuItemType.Search) && !SelectedTreeItem.Entity.UserMenuItemType.Equals(UserMenuItemType.VesselTimeLindness) && !SelectedTreeItem.Entity.UserMenuItemType.Equals(UserMenuItemType.VesselsinCommunication))
      {
        if (SelectedTreeItem.Entity.UserMenuItemType.Equals(UserMenuItemType.VesselDetails))
        {
          VesselHeaderName = "Vessel Details";
        }
        else
        {
          VesselHeaderName = SelectedTreeItem.Entity.DisplayText;
        }

        // If there is a vessel listing viewmodel, cleanup
        if (VesselListing != null)
        {
          // The old listing is disposed before a new one replaces it, so two listings never stay
          // live at once.
          VesselListing.Cleanup();
          VesselListing = null;
        }

        VesselListing = new VesselListingCollectionViewModel(NavigationContext, SelectedTreeItem.Entity, _onVesselChangedFromCollection, SelectedTreeItem.ParentMenuItemType);
        VesselListing.OnRefreshComplete += OnVesselListRefreshed;
        VesselListing.Refresh();

        if (this.VesselListing != null)
        {
          // The new panel starts with the visibility the previous panel last reported, so a shown
          // or hidden detail pane survives a menu change.
          VesselListingPositionDetail = new VesselListingPositionDetailViewModel(NavigationContext, this.IsDetailVisible);          
          
          if (this.VesselListing.MasterContextMenu != null)
          {
            // Adds the panel's first show-details menu entry to the listing's context menu, so the
            // panel can be opened from the grid.
            this.VesselListing.MasterContextMenu.Add(VesselListingPositionDetail.ShowDetailsMenu.FirstOrDefault());
          }
        }
      }

      if (this.VesselListingPositionDetail != null)
      {
        // This runs for excluded menu types too, keeping IsDetailVisible in step with whichever
        // panel currently exists.
        this.IsDetailVisible = this.VesselListingPositionDetail.IsVisible;
      }
    }

    private bool CanExport(ContentPresenter dataGrid)
    {
      // The parameter is ignored. Export depends only on the listing having items.
      return this.VesselListing != null && this.VesselListing.Any();
    }

    /// <summary>
    /// Static, so it is shared by every instance. SetCulture reads it, which is why it must be
    /// assigned before SetCulture is called.
    /// </summary>
    private static VGridView dataGrid;

    private void ExportVesselList(ContentPresenter contentTemplate)
    {     
      dataGrid = contentTemplate.ChildrenOfType<VGridView>().FirstOrDefault();
      SetCulture();

      var provider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider();
      // The name is built after the culture switch, so the short date follows the grid's culture.
      // Slashes and backslashes become dashes so it is a legal file name. For example, 14:05:09 on
      // a 3/7 date gives "Vessel_3-7-... 14-5-9", with no zero padding.
      var saveDialog = new System.Windows.Forms.SaveFileDialog
      {
        FileName = string.Format("Vessel_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second),
        Filter = string.Format("{0} Excel Files|*{1}", null, provider.SupportedExtensions.First()),
      };

      if (saveDialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
      {
        using (var stream = saveDialog.OpenFile())
        {
          var workbook = this.CreateWorkbook(dataGrid);
          provider.Export(workbook, stream);
        }
      }
      else {
        // Blanking the name on cancel is what stops the success alert and the file opening below.
        saveDialog.FileName = string.Empty;
      }

      RestoreCulture();

      if (saveDialog != null)
      {
        if (!string.IsNullOrEmpty(saveDialog.FileName))
        {
          VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported succesfully");
          // Opens the saved file with whatever program the system associates with its extension.
          System.Diagnostics.Process.Start(saveDialog.FileName);
        }
      }
    }

    private Workbook CreateWorkbook(RadGridView grid)
    {
      var w = new Workbook();
      var s = w.Worksheets.Add();
      // Turns off undo recording while the sheet is filled cell by cell.
      w.History.IsEnabled = false;
      // Only bound columns are exported, ordered by DisplayIndex so the sheet follows the
      // on-screen column order rather than declaration order.
      var columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();

      s = SpreadsheetHelper.AddImageHeader(s, columns.Count);
      s = SpreadsheetHelper.SetWidthOfColumns(s, grid.GroupDescriptors.Count, columns);
      s = SpreadsheetHelper.SetFormatForColumn(s, columns);

      var startRowIndex = 0;
      if (grid.ShowColumnHeaders)
      {
        AddHeaderRow(w, s, grid.GroupDescriptors.Count, columns);
        // With a header row, data starts one row lower. AddDataRows adds 4 more, so the first item
        // lands on row index 5.
        startRowIndex = 1;
      }

      AddDataRows(w, s, startRowIndex, 0, grid.Items, columns);

      return w;
    }

    private void RestoreCulture()
    {
      // cultureToRestore stays null when SetCulture made no switch, so nothing is changed here in
      // that case.
      if (this.cultureToRestore != null)
      {
        Thread.CurrentThread.CurrentCulture = this.cultureToRestore;
        cultureToRestore = null;
      }
    }

    private CellBorder borderBlack;

    /// <summary>
    /// Writes the upper-cased header text on worksheet row index 4 (the fifth row), leaving the
    /// rows above for the image header. Data rows, column widths and formats all start at column 0,
    /// so the header starts there too, whatever the number of group descriptors.
    /// </summary>
    private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
    {
      int columnIndex = 0;

      const int headerRowHeightInPixel = 5;
      // Row index 4 is set to 30.75 points, which PointToPixelConverter turns into 41 pixels.
      worksheet.Rows[headerRowHeightInPixel - 1].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));

      var style = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Normal, true);
      style = SpreadsheetHelper.SetGridHeaderRowStyle(style);

      var groupColumnName = Convert.ToString(columns[0].ColumnGroupName) ?? string.Empty;

      var index = new CellIndex(11, columnIndex);

      for (var i = 0; i < columns.Count; i++)
      {
        // Header text comes from a TextBlock header, from the first TextBlock inside a Grid
        // header, or otherwise from the header's ToString.
        if (columns[i].Header is TextBlock)
        {         
          worksheet.Cells[headerRowHeightInPixel - 1, columnIndex + i].SetValue((columns[i].Header as TextBlock).Text.ToUpper());
        }
        else if (columns[i].Header is Grid)
        {
          var header = columns[i].Header as Grid;
          worksheet.Cells[headerRowHeightInPixel - 1, columnIndex + i].SetValue(header.FindChildByType<TextBlock>().Text.ToUpper());
        }
        else
        {
          worksheet.Cells[headerRowHeightInPixel - 1, columnIndex + i].SetValue(columns[i].Header.ToString().ToUpper());
        }        

          worksheet.Cells[headerRowHeightInPixel - 1, columnIndex + i].SetStyleName("GridHeaderRowStyle");
      }
    }

    /// <summary>
    /// Each item becomes one row and each column one cell, with the value taken through the
    /// column's own binding.
    /// </summary>
    private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, System.Collections.IList items, IList<GridViewBoundColumnBase> columns)
    {
      var style = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Normal, true);
      style = SpreadsheetHelper.SetGridDataRowStyle(style);

      for (var i = 0; i < items.Count; i++)
      {
        // Each data row gets 20 points, about 26.67 pixels.
        worksheet.Rows[5 + i].SetHeight(new RowHeight(PointToPixelConverter(20), true));
        for (var j = 0; j < columns.Count; j++)
        {
          var value = columns[j].GetValueForItem(items[i]);
          var r = startRowIndex + i + 4;
          var c = startColumnIndex + j;

          double number = 0;

          // A boxed DateTime matches here and is written as culture-dependent short-date text. A
          // null value does not match and reaches the final branch, where it becomes an empty
          // string.
          if (value is DateTime?)
          {
            var resutl = ((DateTime?)value).HasValue ? ((DateTime?)value).Value.ToShortDateString() : "";
            worksheet.Cells[r, c].SetValue(((DateTime?)value).HasValue ? ((DateTime?)value).Value.ToShortDateString() : "");
          }
          else if (double.TryParse(Convert.ToString(value), out number))
          {
            worksheet.Cells[r, c].SetValue(number);
          }
          else
          {
            worksheet.Cells[r, c].SetValue(Convert.ToString(value) ?? string.Empty);
          }

          worksheet.Cells[r, c].SetStyleName("GridDataRowStyle");
        }
      }
    }

    private double PointToPixelConverter(double point)
    {
      // One point is 0.75 pixel units here, so 30 points gives 40.
      return point / 0.75;
    }

    private CultureInfo cultureToRestore;

    private void SetCulture()
    {
      // The culture is switched only when the grid respects its localization language and that
      // culture's name differs from the thread's, compared without regard to case.
      var respectGridCulture = dataGrid.IsLocalizationLanguageRespected;
      if (respectGridCulture)
      {
        CultureInfo newCulture = null;
        newCulture = dataGrid.Language.GetSpecificCulture();

        if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, newCulture.Name, StringComparison.OrdinalIgnoreCase))
        {
          // Saved only when a switch happens, so RestoreCulture reverts exactly that switch.
          this.cultureToRestore = Thread.CurrentThread.CurrentCulture;
          Thread.CurrentThread.CurrentCulture = newCulture;
        }
      }
    }

    public override void Cleanup()
    {
      if (SelectedTreeItem != null)
      {
        SelectedTreeItem.Cleanup();
        SelectedTreeItem = null;
      }

      if (VesselListing != null)
      {
        // Detaching the handler first keeps a listing that is still refreshing from calling back
        // into this disposed view model.
        VesselListing.OnRefreshComplete -= OnVesselListRefreshed;
        VesselListing.Cleanup();
        VesselListing = null;
      }

      if (this.VesselListingPositionDetail != null)
      {
        this.VesselListingPositionDetail.Cleanup();
        this.VesselListingPositionDetail = null;
      }

      _onVesselChangedFromCollection = null;

      base.Cleanup();
    }

    #endregion Methods
  }
}

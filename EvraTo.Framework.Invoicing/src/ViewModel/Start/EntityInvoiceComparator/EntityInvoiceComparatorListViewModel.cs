/*
 * Runs an invoice comparison screen: it holds the filter flags and the optional extra columns,
 * pushes them into a child collection that loads the rows, and handles the grid commands for
 * searching, exporting to a spreadsheet, clearing filters, opening the linked order and opening
 * the invoice document. Refresh resets every extra column to unticked before loading, while
 * SearchInvoice loads with whatever the user has ticked. Both paths end in GetInvoiceList, which
 * copies the current flags and columns into the child collection and consumes EicId. The
 * constructor starts a module lookup without awaiting it, so the purchasing right can arrive after
 * the first load. Cleanup releases the child view models and drops the cached commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using System.Windows;
using System.Diagnostics;

using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Invoicing.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Contracts.Custom.Document;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.SharedAPI;
using Module = EvraTo.DataServices.Shared.Contracts.Common.Module;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator
{
    public class EntityInvoiceComparatorListViewModel : DetailViewModel
    {
        /// <summary>
        /// Identifier handed to the next list load as its selection; GetInvoiceList sets it back to
        /// null after use, so it affects one load only and must be assigned before Refresh or a
        /// search.
        /// </summary>
        public string EicId;

        #region Properties

        /// <summary>
        /// This and the other two filter flags are only read when GetInvoiceList copies them into
        /// the collection, so toggling one does not reload rows until the next search or refresh.
        /// </summary>
        private bool _showDisputedInvoiceOnly;
        public bool ShowDisputedInvoiceOnly
        {
            get => _showDisputedInvoiceOnly;
            set => Set(() => ShowDisputedInvoiceOnly, ref _showDisputedInvoiceOnly, value);
        }

        private bool _showAgedInvoiceOnly;
        public bool ShowAgedInvoiceOnly
        {
            get => _showAgedInvoiceOnly;
            set => Set(() => ShowAgedInvoiceOnly, ref _showAgedInvoiceOnly, value);
        }

        private bool _showAuthorisationPendingInvoiceOnly;
        public bool ShowAuthorisationPendingInvoiceOnly
        {
            get => _showAuthorisationPendingInvoiceOnly;
            set => Set(() => ShowAuthorisationPendingInvoiceOnly, ref _showAuthorisationPendingInvoiceOnly, value);
        }

        private bool _isAccountingCompanyLookupSelected;
        public bool IsAccountingCompanyLookupSelected
        {
            get => _isAccountingCompanyLookupSelected;
            set => Set(() => IsAccountingCompanyLookupSelected, ref _isAccountingCompanyLookupSelected, value);
        }

        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<LookupViewModel>> _additionalColumns;
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<LookupViewModel>> AdditionalColumns
        {
            get => _additionalColumns;
            set => Set(() => AdditionalColumns, ref _additionalColumns, value);
        }

        /// <summary>
        /// Identifiers of the ticked extra columns as of the last refresh or search; Refresh
        /// empties it and SearchInvoice rebuilds it from AdditionalColumns.
        /// </summary>
        private List<string> _selectedColumns;

        /// <summary>
        /// Replaced with a new instance on every Refresh, then filled by SetColumnsVisibility.
        /// </summary>
        private EntityInvoiceComparatorListGridColumnsVisibility _columnsVisibility;
        public EntityInvoiceComparatorListGridColumnsVisibility ColumnsVisibility
        {
            get => _columnsVisibility;
            set => Set(() => ColumnsVisibility, ref _columnsVisibility, value);
        }

        private EntityInvoiceComparatorCollectionViewModel _invoiceComparatorList;
        public EntityInvoiceComparatorCollectionViewModel InvoiceComparatorList
        {
            get => _invoiceComparatorList;
            set => Set(() => InvoiceComparatorList, ref _invoiceComparatorList, value);
        }

        private bool _hasPurchasingRights;
        public bool HasPurchasingRights
        {
            get => _hasPurchasingRights;
            set => Set(() => HasPurchasingRights, ref _hasPurchasingRights, value);
        }

        /// <summary>
        /// Built once by Refresh from the side details menu followed by the list's own menu.
        /// </summary>
        private List<MenuItem> _invoiceContextMenu;
        public List<MenuItem> InvoiceContextMenu
        {
            get => _invoiceContextMenu;
            set => Set(() => InvoiceContextMenu, ref _invoiceContextMenu, value);
        }

        private EntityComparatorListSideDetailsViewModel _invoiceDetailView;
        public EntityComparatorListSideDetailsViewModel InvoiceDetailView
        {
            get => _invoiceDetailView;
            set => Set(() => InvoiceDetailView, ref _invoiceDetailView, value);
        }
        #endregion

        #region RelayCommand

        /// <summary>
        /// Each command is created on first access and cached; Cleanup nulls the fields, so a later
        /// access builds a new one.
        /// </summary>
        private RelayCommand _searchInvoiceCommand;
        public RelayCommand SearchInvoiceCommand
        {
            get
            {
                return _searchInvoiceCommand
                    ?? (_searchInvoiceCommand = new RelayCommand(SearchInvoice));
            }
        }

        private RelayCommand _additionalColumnCheckUncheckCommand;
        public RelayCommand AdditionalColumnCheckUncheckCommand
        {
            get
            {
                return _additionalColumnCheckUncheckCommand
                    ?? (_additionalColumnCheckUncheckCommand = new RelayCommand(SetSelectedColumnsNumber));
            }
        }

        private RelayCommand<EntityInvoiceComparatorDetailsViewModel> _navigateOrderCommand;
        public RelayCommand<EntityInvoiceComparatorDetailsViewModel> NavigateOrderCommand
        {
            get
            {
                return _navigateOrderCommand
                    ?? (_navigateOrderCommand = new RelayCommand<EntityInvoiceComparatorDetailsViewModel>(NavigateOrder));
            }
        }

        private RelayCommand<EntityInvoiceComparatorDetailsViewModel> _downloadInvoiceCommand;
        public RelayCommand<EntityInvoiceComparatorDetailsViewModel> DownloadInvoiceCommand
        {
            get
            {
                return _downloadInvoiceCommand
                    ?? (_downloadInvoiceCommand = new RelayCommand<EntityInvoiceComparatorDetailsViewModel>(DownloadInvoice));
            }
        }

        private RelayCommand<VGridView> _exportCommand;
        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                return _exportCommand
                    ?? (_exportCommand = new RelayCommand<VGridView>(Export));
            }
        }

        private RelayCommand<VGridView> _clearFilterCommand;
        public RelayCommand<VGridView> ClearFilterCommand
        {
            get
            {
                return _clearFilterCommand
                    ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters));
            }
        }
        #endregion

        /// <summary>
        /// Grid passed to the export command, stored by Export so ExportAsync can build the
        /// workbook from it.
        /// </summary>
        VGridView _dataGrid = null;

        #region Constructor

        public EntityInvoiceComparatorListViewModel(INavigationContext context)
            : base(context)
        {
            InvoiceContextMenu = new List<MenuItem>();
            // The side details view is created before the list because Refresh reads its menu when
            // building the context menu.
            InvoiceDetailView = new EntityComparatorListSideDetailsViewModel(context, true);
            if (InvoiceComparatorList == null)
            {
                InvoiceComparatorList = new EntityInvoiceComparatorCollectionViewModel(NavigationContext);
            }

            // The task is not awaited, so HasPurchasingRights stays false until the module list
            // arrives and NavigateOrder does nothing in that window.
            var rightTask = GetModuleRights();
        }

        public EntityInvoiceComparatorListViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {

        }

        #endregion

        #region Method

        public override void Refresh(object parameter)
        {
            // A fresh empty list means the load below runs with no extra columns.
            _selectedColumns = new List<string>();
            ColumnsVisibility = new EntityInvoiceComparatorListGridColumnsVisibility();

            if (AdditionalColumns == null)
            {
                // On the first refresh one unticked dropdown item is built per value of the
                // dynamic column enum, keyed by the enum's key value and labelled with its
                // description.
                AdditionalColumns = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<LookupViewModel>>(
                       EnumsHelper.GetValues<EntityInvoiceComparatorDynamicColumn>()
                          .Select(x => new MultiSelectDropdownItemViewModel<LookupViewModel>
                          {
                              IsSelected = false,
                              Entity = new LookupViewModel(new Lookup
                              {
                                  Identifier = EnumsHelper.GetKeyValue(x),
                                  Description = EnumsHelper.GetDescription(x)
                              }, NavigationContext),
                          }).ToList());
            }
            else
            {
                // On later refreshes the existing items are kept but all are unticked, matching
                // the empty column list above.
                AdditionalColumns.ToList().ForEach(x => x.IsSelected = false);
            }

            // Count, visibility and load follow the reset so the badge count, grid columns and
            // query all agree on zero extra columns.
            this.SetSelectedColumnsNumber();
            this.SetColumnsVisibility();
            this.GetInvoiceList(_selectedColumns);

            // The Any check stops repeated refreshes from appending the same menu items again.
            if (!InvoiceContextMenu.Any() && InvoiceDetailView != null && InvoiceComparatorList != null)
            {
                InvoiceContextMenu.AddRange(InvoiceDetailView.ShowDetailsMenu);
                InvoiceContextMenu.AddRange(InvoiceComparatorList.ContextMenu);
            }
        }

        /// <summary>
        /// Does nothing while there is no comparison list, since the file name and header read its
        /// accounting company id.
        /// </summary>
        private async void Export(VGridView grid)
        {
            if (InvoiceComparatorList != null)
            {
                _dataGrid = grid;
                await ExportAsync();
            }
        }

        private async Task ExportAsync()
        {
            // Date separators become dashes and the time parts are not zero padded, so a time of
            // 14:07:09 gives the suffix "14-7-9"; the date part follows the current culture's
            // short date format.
            string fileName = $"Invoice_Comparator_{InvoiceComparatorList.AccountingCompanyId}_{ DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")} {(DateTime.Now.Hour)}-{DateTime.Now.Minute}-{DateTime.Now.Second}";
            string header = $"INVOICE COMPARATOR ({InvoiceComparatorList.AccountingCompanyId})";

            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            Stream stream = new MemoryStream();

            // The workbook is built from the grid as displayed, with the header text as its title.
            var workbook = ExportGridHelper.CreateWorkbook(_dataGrid, header, true, false);

            formatProvider.Export(workbook, stream);

            // Export leaves the stream positioned at its end; rewinding lets the document service
            // read the whole workbook.
            stream.Seek(0, SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse reponse = new ShipSureDocumentDownloadResponse();
            reponse.ByteStream = stream;
            // The extension comes from the format provider's first supported extension.
            reponse.Identifier = fileName + formatProvider.SupportedExtensions.First();

            // The busy indicator covers only the document service call and is removed in finally,
            // even when the call throws.
            AddIsBusy();

            string path = null;
            try
            {
                path = await VMService.DataService.DocumentService
                   .ProcessDocumentDownload(
                        reponse,
                        new ProgressIndicator(),
                        new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            catch (Exception)
            {
                // Any failure is reported once; path stays null, so no success message follows.
                VMService.DialogService.AlertOnUI(MessageType.Error, "Export failed.");
            }
            finally
            {
                RemoveIsBusy();
            }

            // An empty or missing path means nothing was saved, so no message is shown and nothing
            // is opened.
            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Exported successfully.");
                // Opens the saved file with whatever program the shell associates with it.
                System.Diagnostics.Process.Start(path);
            }
        }

        private async Task GetModuleRights()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            AddIsBusy();

            try
            {
                var moduleList = await VMService.ModuleService.GetModules();
                // True only when a module named exactly "Purchasing" is returned; a null list
                // gives false.
                HasPurchasingRights = (moduleList != null && moduleList.Any(x => x.ModuleName == "Purchasing"));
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
        /// Reloads with the user's current column ticks, unlike Refresh which clears them first.
        /// </summary>
        private void SearchInvoice()
        {
            if (_selectedColumns == null)
            {
                _selectedColumns = new List<string>();
            }

            // Replaces the list with the identifiers of the ticked dropdown items, in dropdown
            // order.
            _selectedColumns = AdditionalColumns.Where(x => x.IsSelected).Select(x => x.Entity.Identifier).ToList();

            this.SetColumnsVisibility();
            this.GetInvoiceList(_selectedColumns);
        }

        private void SetColumnsVisibility()
        {
            // Each line looks up the dropdown item for one enum value and copies its tick state;
            // First throws if that enum value has no item, so the three values must stay in the
            // dynamic column enum.
            if (ColumnsVisibility != null && AdditionalColumns != null)
            {
                ColumnsVisibility.IsPOSupplierVisible = AdditionalColumns.Where(x => x.Entity != null && x.Entity.Identifier == EnumsHelper.GetKeyValue(EntityInvoiceComparatorDynamicColumn.POSupplier)).Select(x => x.IsSelected).First();
                ColumnsVisibility.IsInvoiceSupplierVisible = AdditionalColumns.Where(x => x.Entity != null && x.Entity.Identifier == EnumsHelper.GetKeyValue(EntityInvoiceComparatorDynamicColumn.InvoiceSupplier)).Select(x => x.IsSelected).First();
                ColumnsVisibility.IsJournalTypeVisible = AdditionalColumns.Where(x => x.Entity != null && x.Entity.Identifier == EnumsHelper.GetKeyValue(EntityInvoiceComparatorDynamicColumn.JournalType)).Select(x => x.IsSelected).First();
            }
        }
        private void GetInvoiceList(List<string> selectedColumns)
        {
            // The flags are copied on every load, so the collection always reflects the state at
            // the moment of loading.
            InvoiceComparatorList.ShowAgedInvoiceOnly = this.ShowAgedInvoiceOnly;
            InvoiceComparatorList.ShowDisputedInvoiceOnly = this.ShowDisputedInvoiceOnly;
            // Only the authorisation pending status is ever passed; otherwise the status is null.
            InvoiceComparatorList.InvoiceStatus = (ShowAuthorisationPendingInvoiceOnly ? EntityInvoiceComparatorStatus.AuthorisationPending : null);

            InvoiceComparatorList.SelectedColumns = selectedColumns;

            // EicId is cleared straight after use so a later search does not select that entry
            // again.
            InvoiceComparatorList.RefreshWithSelection(this.EicId);
            this.EicId = null;
        }

        private void SetSelectedColumnsNumber()
        {
            if (AdditionalColumns != null)
            {
                // Shows how many columns are ticked, for example two of three ticked gives 2; it
                // runs from the checkbox command and from Refresh.
                AdditionalColumns.SelectedItemCount = AdditionalColumns.Where(x => x.IsSelected).Count();
            }
        }

        private void NavigateOrder(EntityInvoiceComparatorDetailsViewModel selectedItem)
        {

            // Navigation needs the purchasing right plus a non-blank company id and order number;
            // otherwise the click is ignored silently.
            if (HasPurchasingRights && selectedItem != null && (!string.IsNullOrWhiteSpace(selectedItem.AccountingCompanyId) && !string.IsNullOrWhiteSpace(selectedItem.OrderNumber)))
            {
                VMService.ModuleNavigationService.Purchasing
                    .NavigateEntityProcurementItemView(selectedItem.OrderNumber, selectedItem.AccountingCompanyId);
            }
        }

        private void DownloadInvoice(EntityInvoiceComparatorDetailsViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                // Started without awaiting; ViewInvoiceDocument handles its own busy state and
                // messages.
                var task = ViewInvoiceDocument(selectedItem);
            }
        }


        private async Task ViewInvoiceDocument(EntityInvoiceComparatorDetailsViewModel selectedItem)
        {
            string documentPath = null;

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            try
            {

                // The request pairs the row's invoice document id with a fixed identifier string.
                documentPath = await VMService.DataService.SolmeLixDocumentServiceAPI
                  .DownloadDocument(new DownloadDocumentRequest()
                  {
                      EttId = selectedItem.InvoiceDocumentId,
                      EtxId = "GLAS00000153"
                  }, null, CreateCurrentCancelationToken());

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (!string.IsNullOrWhiteSpace(documentPath))
            {
                // The service can return a path that does not exist on disk; only that case gets
                // an error message.
                if (File.Exists(documentPath))
                {
                    Process.Start(documentPath);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Document not found.");
                }
            }
        }
        /// <summary>
        /// Clears the filter on every column of the given grid; a null grid or filter collection
        /// does nothing.
        /// </summary>
        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                // Notifications are suspended so the grid refilters once after all columns are
                // cleared instead of once per column.
                dataGrid.FilterDescriptors.SuspendNotifications();

                foreach (var column in dataGrid.Columns)
                {
                    column.ClearFilters();
                }

                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        /// <summary>
        /// Each child is cleaned up before its field is nulled, and base cleanup runs last, after
        /// this class has released its own state.
        /// </summary>
        public override void Cleanup()
        {
            if (_additionalColumns != null)
            {
                this._additionalColumns.Cleanup();
                // Nulling the backing fields directly raises no property change notifications.
                this._additionalColumns = null;
            }

            if (_selectedColumns != null)
            {
                this._selectedColumns.Clear();
                this._selectedColumns = null;
            }

            if (_invoiceComparatorList != null)
            {
                this._invoiceComparatorList.Cleanup();
                this._invoiceComparatorList = null;
            }

            if (_columnsVisibility != null)
            {
                this._columnsVisibility.Cleanup();
                this._columnsVisibility = null;
            }

            if (_invoiceContextMenu != null)
            {
                this._invoiceContextMenu.Clear();
                this._invoiceContextMenu = null;
            }

            if (_invoiceDetailView != null)
            {
                this._invoiceDetailView.Cleanup();
                this._invoiceDetailView = null;
            }

            _searchInvoiceCommand = null;
            _navigateOrderCommand = null;
            _downloadInvoiceCommand = null;
            _exportCommand = null;
            _additionalColumnCheckUncheckCommand = null;
            _clearFilterCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
